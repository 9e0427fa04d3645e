/*
 * Draws three immediate-mode GUI buttons side by side along the bottom edge of the screen. Each
 * button is labelled with its powerup's cost from the in-game model and triggers that powerup when
 * clicked. Button size is fixed once in Awake. SetInGameModel must be called before the first
 * OnGUI, because every button reads the model while it is drawn.
 */
using UnityEngine;

/// <summary>
/// GUI buttons to activate powerups
/// </summary>
public class PowerupsView : MonoBehaviour
{
	private const float minimumHeightPercentage = 0.1f;
    private float buttonPixelHeight = 50;
    private float buttonPixelWidth;
    private InGameModel _inGameModel;


    void Awake()
    {
        // With the default 50 pixels on a 400-pixel-high screen the ratio is 0.125, so the height
        // is kept; on a 1080-pixel screen the ratio is about 0.046, so the height grows to 108
        // pixels.
        float heightPercentage = buttonPixelHeight / Screen.height; 
        if (heightPercentage < minimumHeightPercentage)
        {
            buttonPixelHeight = Screen.height * minimumHeightPercentage;
        }
        // Screen.width is an int, so the division truncates: a width of 1000 gives 333 per button.
        buttonPixelWidth = Screen.width / 3;
    }

    public void SetInGameModel(InGameModel ingame)
    {
        _inGameModel = ingame;
    }


    private void ShuffleButton()
    {
        if(GUI.Button(new Rect(0, Screen.height - buttonPixelHeight, buttonPixelWidth, buttonPixelHeight), "shuffle " + _inGameModel.GetPowerupCost(PowerupEnums.Shuffle)))
        {
            _inGameModel.DoShufflePowerup();
        }
    }

    private void IncreaseTimeButton()
    {
        if(GUI.Button(new Rect(buttonPixelWidth, Screen.height - buttonPixelHeight, buttonPixelWidth, buttonPixelHeight), "+time " + _inGameModel.GetPowerupCost(PowerupEnums.IncreaseTime)))
        {
            _inGameModel.DoTimeIncreasePowerup();
        }
    }

    private void BombButton()
    {
        if(GUI.Button(new Rect(buttonPixelWidth * 2 , Screen.height - buttonPixelHeight, buttonPixelWidth, buttonPixelHeight), "bomb " + _inGameModel.GetPowerupCost(PowerupEnums.Bomb)))
        {
            _inGameModel.DoBombPowerup();
        }
    }

    /// <summary>
    /// GUI.Button returns true only on the GUI event that completes a click, so each powerup runs
    /// once per click even though OnGUI can run several times a frame.
    /// </summary>
    void OnGUI () 
    {
        ShuffleButton();
        IncreaseTimeButton();
        BombButton();
    }
}
