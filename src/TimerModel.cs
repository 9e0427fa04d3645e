/*
 * Counts down the seconds of play from a starting 60, clamps at zero and tells registered handlers
 * whenever the remaining time actually changes. Time can be added as a number of seconds or from a
 * formed word, at one second per letter. Init resets the value without raising the event.
 */
using UnityEngine;
using NUnit.Framework;


public class TimerModel
{
    public delegate void TimerChangeHandler(float secondsLeft);
    private event TimerChangeHandler _on_TimerChange;

    private float _secondsLeft;


    public TimerModel ()
    {
        Init(60);
    }
    

    public void RegisterForTimerChange(TimerChangeHandler delg)
    {
        _on_TimerChange += delg;
    }


    public void UnregisterForTimerChange(TimerChangeHandler delg)
    {
        _on_TimerChange -= delg;
    }


    public float SecondsLeft
    {
        get
        {
            return _secondsLeft;
        }
    }


    public void Init(float initialTime)
    {
        _secondsLeft = initialTime;
    }


    public void DecrementTime(float timeElapsed)
    {
        float oldTimeLeft = _secondsLeft;
        _secondsLeft -= timeElapsed;

        // With 1 second left, a decrement of 2 leaves 0; later decrements also leave 0.
        if (_secondsLeft < 0)
        {
            _secondsLeft = 0;
        }

        // Comparing old and new values means a zero elapsed time, or a timer already at zero,
        // raises no event.
        if(oldTimeLeft != _secondsLeft)
        {
            if(_on_TimerChange != null)
            _on_TimerChange(_secondsLeft);
        }
    }


    // returns the amount the time will be increased by
    public static float GetTimeIncrease(string wordFormed)
    {
        Assert.That(!string.IsNullOrEmpty(wordFormed), " zero length word");

        int wordLength = wordFormed.Length;
        // A 4-letter word adds 4 seconds.
        float amountToIncrease = wordLength;

        return amountToIncrease;
    }


    public void IncreaseTime(string wordFormed)
    {
        float timeToAdd = GetTimeIncrease(wordFormed);
        float oldTimeLeft = _secondsLeft;

        _secondsLeft += timeToAdd;

        if(oldTimeLeft != _secondsLeft)
        {
            if(_on_TimerChange != null)
            _on_TimerChange(_secondsLeft);
        }

    }


    public void IncreaseTime(float numSeconds)
    {
        float oldTimeLeft = _secondsLeft;

        // No lower limit is applied here, unlike DecrementTime.
        _secondsLeft += numSeconds;

        if(oldTimeLeft != _secondsLeft)
        {
            if(_on_TimerChange != null)
            _on_TimerChange(_secondsLeft);
        }
    }
}
