/*
 * Displays one tile. SetTileModel places the tile from its model's grid position, shows or hides
 * the coin marker, clones the letter's sprite as a child and subscribes to the model's state
 * changes. Each state change recolors the cloned sprite; moving and shuffling states also tween
 * the tile to the model's current Pos, so Pos must be updated before State is set. OnDisable and
 * OnDestroy both use the model, so they expect SetTileModel to have been called first.
 */
using UnityEngine;
using NUnit.Framework;



public class TileView : MonoBehaviour
{
    private const float _startingX = -2.1f;
    private const float _startingY = -2.1f;

    public GameObject TileBackground;
    public GameObject Text;
    public GameObject Coin;

    private TileModel _tileModel;
    private SpriteRenderer _backgroundTileSprite;


    public TileModel Model
    {
        get
        {
            return _tileModel;
        }
    }


    static public Vector3 GetRelativeBoardPos(GridPos gp)
    {
        // Cells sit 1.05 units apart starting from the corner at (-2.1, -2.1), so grid (2, 3) maps
        // to (0.0, 1.05, 0).
        const float _offsetInBetween = 1.05f;
        return new Vector3( _startingX + (gp.x*_offsetInBetween),  _startingY + (gp.y*_offsetInBetween), 0);
    }

    void Awake()
    {
    }


    private void OnEnable()
    {
        // Disabling drops the handler, so coming back subscribes again.
        if (_tileModel != null)
            _tileModel.RegisterForStateChange(new TileModel.StateChangeHandler(OnStateChange));
    }


    private void OnDisable()
    {
        UnsubscribeEvent();
    }


    private void OnDestroy()
    {
        UnsubscribeEvent();
    }


    private void UnsubscribeEvent()
    {
        // A new delegate made from the same method and target compares equal to the one registered
        // earlier, so this removes it.
        _tileModel.UnregisterForStateChange(new TileModel.StateChangeHandler(OnStateChange));
    }


    public void SetTileModel(TileModel tileModel)
    {
        _tileModel = tileModel;
        this.transform.localPosition = GetRelativeBoardPos(_tileModel.Pos);

        if (tileModel.NumCoin > 0)
        {
            Coin.SetActive(true);
        }
        else
        {
            Coin.SetActive(false);
        }

        // we pass the actual letter tile rather than a prefab
        // this is because it's sprite has already been set
        // this also means we can change it later
        // however it's a shared resource so don't modify it!
        GameObject letterChoice = Instantiate(TileSpriteManager.GetTileSprite(tileModel.Letter).gameObject) as GameObject;
        // The clone takes on the source object's active state, so it is switched on explicitly
        // here.
        letterChoice.SetActive(true);
        // Parenting first and then zeroing the local position centres the letter on the tile.
        letterChoice.transform.parent = this.transform;
        letterChoice.transform.localPosition = Vector3.zero;

        // Later recoloring applies to this clone, not to the shared source sprite.
        _backgroundTileSprite = letterChoice.GetComponent<SpriteRenderer>();

        // Subscription comes after the sprite is found, because the handler colors that sprite.
        _tileModel.RegisterForStateChange(new TileModel.StateChangeHandler(OnStateChange));
    }


    void OnStateChange(TileModel tm)
    {
        Assert.That(tm == _tileModel, "received state change for a different tile model");

        MakeColorMatchState();

        // Idle and Selected only change color; the two moving states and Shuffling also animate.
        if(    tm.State == TileModel.States.MovingToBoard
            || tm.State == TileModel.States.MovingToTop 
            || tm.State == TileModel.States.Shuffling)
        {
            TweenToPos();        
        }
    }


    private void TweenToPos()
    {
        Vector3 newPos = GetRelativeBoardPos(_tileModel.Pos);
        // The move is in local space over 0.35 seconds, so the target is relative to the tile's
        // parent.
        iTween.MoveTo(this.gameObject, iTween.Hash("x", newPos.x, "y", newPos.y, "islocal", true, "easeType", iTween.EaseType.easeInOutCirc, "time", 0.35f));    
    }


    void MakeColorMatchState()
    {
        Color newColor = Color.white;

        // Disappearing and OnTop match no case, so they fall back to white and keep whatever
        // sorting order the tile already had.
        switch(_tileModel.State)
        {
            case TileModel.States.Idle:
                newColor = Color.white;
                // Idle returns the tile to sorting order 0, while both moving states raise it to 1
                // so it draws above resting tiles; Selected and Shuffling leave the order
                // unchanged.
                _backgroundTileSprite.sortingOrder = 0;
                break;
            case TileModel.States.Selected:
                newColor = Color.yellow;
                break;
            case TileModel.States.MovingToTop:
                newColor = new Color32(255, 153, 0, 255);
                _backgroundTileSprite.sortingOrder = 1;
                break;
            case TileModel.States.MovingToBoard:
                newColor = new Color32(255, 153, 0, 255);
                _backgroundTileSprite.sortingOrder = 1;
                break;
            case TileModel.States.Shuffling:
                newColor = Color.green;
                break;
        }

        this._backgroundTileSprite.color = newColor;
    }


}
