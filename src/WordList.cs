/*
 * Loads the wordlist text resource once, on first use, into a set of its lines and answers whether
 * a word is among them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using NUnit.Framework;


public static class WordList
{
    private static HashSet<string> _words;


    static WordList()
    {
        TextAsset wordlist = Resources.Load<TextAsset>("wordlist");
        // Entries are whole lines split on newline only, and lookups match them exactly, including
        // case.
        _words = new HashSet<string>(wordlist.text.Split('\n'));
    }


    public static bool IsValid(string word)
    {
        return _words.Contains(word);
    }

}
