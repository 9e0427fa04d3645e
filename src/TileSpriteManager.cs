/*
 * Gives static lookup from a capital letter to its sprite in the scene, using the single instance
 * that Awake records.
 */
using System.Collections.Generic;
using UnityEngine;
using NUnit.Framework;


public class TileSpriteManager : MonoBehaviour
{
    public List<SpriteRenderer> LetterTiles;
    private static TileSpriteManager instance;


	public void Awake()
    {
        instance = this;
	}



    public static SpriteRenderer GetTileSprite(char ch)
    {
        // LetterTiles must list sprites in A-to-Z order, since the index is the letter's offset
        // from 'A': 'C' maps to index 2.
        Assert.That( ch >= 'A' && ch <='Z', "GetTileSprite invalid char " + ch);

        Assert.That( instance != null, "TileSpriteManager instance is null");

        // loook up table for sprites, getting the right sprite
        return instance.LetterTiles[ch - 'A'];
    }

}
