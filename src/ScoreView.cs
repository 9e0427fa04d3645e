/*
 * Shows a score model's value in a child label with thousands separators, and updates the label
 * through the model's change event.
 */
using UnityEngine;


public class ScoreView : MonoBehaviour
{
    private ScoreModel _scoreModel;
    private UILabel _scoreLabel;
    string scoreString = string.Empty;


	void Awake()
    {
        _scoreLabel = this.GetComponentInChildren<UILabel>();
        _scoreLabel.text = scoreString;
	}

	
	void Start()
    {
		
	}


    public void SetScoreModel(ScoreModel sm)
    {
        _scoreModel = sm;
        // Awake must already have run, because setScoreString writes to the label that Awake
        // found.
        _scoreModel.RegisterForChange(new ScoreModel.ScoreChangeHandler(onScoreChange));
        setScoreString(sm.Score);
    }


    void onScoreChange(int newScore)
    {
        setScoreString(newScore);
    }


    void setScoreString(int newScore)
    {
        // N0 drops decimals and groups digits, so 12345 shows as 12,345 under an English culture.
        scoreString = string.Format("{0:N0}", newScore);
        _scoreLabel.text = scoreString;
    }
}
