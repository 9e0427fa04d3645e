using UnityEngine;

/// <summary>
/// The board's views: a GridView for the 5x5 tiles, and the top tile's view.
/// </summary>
public class BoardView : MonoBehaviour
{
	private GridView _gridView;
	private TileView _topTileView;

	public void SetBoardModel(BoardModel bm)
	{
		_gridView = gameObject.AddComponent<GridView> ();
		_gridView.SetGridModel (bm.gridModel);
		_topTileView = _gridView.InstantiateNewTileView (bm.TopTile);

		bm.RegisterForLettersSwitched (new BoardModel.LettersSwitchedHandler (OnLettersSwitched));
	}

	/// <summary>
	/// The view that went up becomes the top view, and the former top view takes its slot, so that the
	/// grid's views stay indexed by their models' Pos.
	/// </summary>
	private void OnLettersSwitched(TileModel tileToTop, TileModel tileToBoard)
	{
		TileView upView = _gridView.TileViews[tileToBoard.Pos.x, tileToBoard.Pos.y];
		_gridView.TileViews[tileToBoard.Pos.x, tileToBoard.Pos.y] = _topTileView;
		_topTileView = upView;
	}
}
