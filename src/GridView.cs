/*
 * Mirrors a GridModel with one TileView per cell, cloned from the "Tile" resource prefab and
 * parented under this object. SetGridModel builds the views and subscribes to the model's two
 * events. OnTilesReplaced then destroys and recreates the views for replaced tiles. OnShuffleDone
 * re-indexes the existing views by their models' new positions, the same step GridModel takes for
 * its tiles.
 */
using UnityEngine;
using System.Collections.Generic;

public class GridView : MonoBehaviour 
{
	private const string _tileResourceName = "Tile";

	private GameObject _tilePrefab;
	public TileView[,] TileViews;

	void Awake () 
	{
		// InstantiateNewTileView clones this prefab, so it must be loaded before SetGridModel
		// creates any views.
		_tilePrefab = Resources.Load (_tileResourceName) as GameObject;
		TileViews = new TileView[5,5];

	}

	public void SetGridModel(GridModel gm)
	{
		TileViews = new TileView[5,5];

		for (int x = 0; x < 5; ++x) 
		{
			for(int y = 0; y < 5; ++y)
			{
				TileViews[x,y] = InstantiateNewTileView(gm[x,y]);
			}
		}


		gm.RegisterForTilesReplaced (new GridModel.TilesReplacedHandler (OnTilesReplaced));
		gm.RegisterForShuffleDone (new GridModel.ShuffleDoneHandler (OnShuffleDone));
	}

	public TileView InstantiateNewTileView(TileModel tm)
	{
		GameObject go = Instantiate (_tilePrefab) as GameObject;
		TileView tileView = go.GetComponent<TileView> ();
		tileView.transform.parent = this.transform;
		tileView.SetTileModel (tm);
		return tileView;
	}

	public void OnShuffleDone()
	{
		TileView[,] correctedTiles = new TileView[5,5];
		
		// fix incorrect columns (x) 
		foreach(TileView tileView in TileViews)
		{
			int x = tileView.Model.Pos.x;
			int y = tileView.Model.Pos.y;
			correctedTiles[x,y] = tileView;
		}
		TileViews = correctedTiles;

		Validate();
	}

	/// <summary>
	/// The view to destroy is looked up by the old tile's Pos, so the view array must already match
	/// the model; the new view takes the same cell.
	/// </summary>
	public void OnTilesReplaced (List<TileModel> oldTiles, List<TileModel> newTiles)
	{ 
		for (int i = 0; i < oldTiles.Count; ++i) 
		{
			TileModel oldTile = oldTiles[i];
			Destroy(TileViews[oldTile.Pos.x, oldTile.Pos.y].gameObject);

			TileViews[oldTiles[i].Pos.x, oldTiles[i].Pos.y] = InstantiateNewTileView(newTiles[i]);
		}
	}

	public bool Validate()
	{
		bool gridValid = true;
		for(int x=0; x < 5; ++x)
		{
			for(int y=0; y < 5; ++y)
			{
				Assert.That(TileViews[x,y].Model.Pos.x == x, "Inconsistent x " + TileViews[x,y].Model.Pos.x + " " + x);
				Assert.That(TileViews[x,y].Model.Pos.y == y, "Inconsistent y " + TileViews[x,y].Model.Pos.y + " " + y);
				
				if(TileViews[x,y].Model.Pos.x != x || TileViews[x,y].Model.Pos.y != y)
					gridValid = false;
			}
		}
		return gridValid;
	}
}
