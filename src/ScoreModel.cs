/*
 * Holds the current game's score, adds points for each formed word and notifies registered
 * handlers on every change. Each write also copies the value into the static LastScore, so the
 * last score is still readable after this instance is gone.
 */
using UnityEngine;
using NUnit.Framework;


/// <summary>
/// keps track of the ingame score
/// </summary>
public class ScoreModel
{
    public delegate void ScoreChangeHandler(int newScore);
    private event ScoreChangeHandler _on_ScoreChange;


    private int _score;
    public static int LastScore {get; private set;}


    public ScoreModel()
    {
        _score = 0;
    }

    public void RegisterForChange(ScoreChangeHandler delg)
    {
        _on_ScoreChange += delg;
    }


    public void UnregisterForScoreChange(ScoreChangeHandler delg)
    {
        _on_ScoreChange -= delg;
    }


    public int Score
    {
        get
        {
            return _score;
        }

        private set
        {
            _score = value;
            // Handlers see the new score before LastScore is updated.
            if(_on_ScoreChange != null)
            {
                _on_ScoreChange(_score);
            }

            LastScore = _score;
        }
    }

    
    // returns the amount the score will be increased by
    public static int GetPotentialScore(string wordFormed)
    {
        Assert.That(!string.IsNullOrEmpty(wordFormed), " zero length word");

        int wordLength = wordFormed.Length;
        // Points grow with the square of the word length: a 3-letter word gives 9 and a 5-letter
        // word gives 25.
        int amountToIncrease = wordLength * wordLength;

        return amountToIncrease;
    }
    

    public void IncreaseScore(string wordFormed)
    {
        Score += GetPotentialScore(wordFormed);
    }
}
