/*
 * Holds the data for one letter tile: its grid position, a random letter, a coin count and its
 * display state. Setting State logs the transition and raises the state-change event with the tile
 * itself. Views use that event to recolor or move the tile.
 */
using System.Reflection;
using UnityEngine;
using NUnit.Framework;


public class TileModel
{
    public delegate void StateChangeHandler(TileModel tm);
    private event StateChangeHandler _on_StateChange;

    public enum States
    {
        Idle,
        Selected,
        MovingToTop,
        MovingToBoard,
        Shuffling,
        Disappearing,
        OnTop
    };


    private States _state;

    private static readonly Logger log = new Logger(MethodBase.GetCurrentMethod().DeclaringType);


    public TileModel(GridPos gridPos)
    {
        Pos = gridPos;

        Letter = LetterPicker.GetRandom();

        State = States.Idle;

        // The coin amount is picked after the letter because it is chosen from that letter.
        NumCoin = LetterPicker.GetRandomCoinAmount(Letter);
    }


    public TileModel(int x, int y) : this( new GridPos(x,y) )
    {
    }


    /// <summary>
    /// Copies go through the State setter, which logs the change but fires nothing, since the new
    /// object has no handlers yet; the other tile's handlers are not carried over.
    /// </summary>
    public TileModel(TileModel other)
    {
        Pos = other.Pos;
        Letter = other.Letter;
        State = other.State;
        NumCoin = other.NumCoin;
    }


    public void RegisterForStateChange(StateChangeHandler delg)
    {
        _on_StateChange += delg;
    }


    public void UnregisterForStateChange(StateChangeHandler delg)
    {
        _on_StateChange -= delg;
    }


    public char Letter 
    {
        get;
        set;
    }


    /// <summary>
    /// Current State of tile on screen
    /// </summary>
    public States State 
    { 
        get
        {
            return _state;
        }
        set
        {
            // Logging before the assignment lets the message show both the old and the new state;
            // the event fires even when the value is unchanged.
            log.DebugFormat("TileModel state {0} changing from {1} to {2}", Letter, _state, value);
            _state = value;
            if(_on_StateChange != null)
                _on_StateChange(this);
        }
    }


    public GridPos Pos 
    { 
        get; 
        set;
    }


    public int NumCoin 
    { 
        get; 
        set;
    }

    
}
