/*
 * Shows a timer model as minutes:seconds in a child label. The label is redrawn only when the
 * whole-second value changes. At five seconds or fewer, a sound plays on each such change.
 */
using UnityEngine;


public class TimerView : MonoBehaviour
{
	public const int PlayTimerSoundThreshold = 5;
	
	private TimerModel _timerModel;
    private UILabel timeLabel;
	private UIPlaySound uiPlaySound;
	
	private int timeAsInt;
    private string timeString = string.Empty;


	void Awake()
    {
        timeLabel = this.GetComponentInChildren<UILabel>();
		uiPlaySound = GetComponent<UIPlaySound>();
	}

	
	void Start()
    {
    }


    public void SetTimerModel(TimerModel tm)
    {
        _timerModel = tm;
        _timerModel.RegisterForTimerChange(new TimerModel.TimerChangeHandler(onTimerChange));
        setTimeString(tm.SecondsLeft);
        timeLabel.text = timeString;
    }


    void onTimerChange(float secondsLeft)
    {
        // timeAsInt starts at 0, so the first event redraws unless its time also truncates to 0:
        // 59.98 seconds gives 59.
        var previousTimeAsInt = timeAsInt;
        timeAsInt = (int) secondsLeft;
     
        if(previousTimeAsInt != timeAsInt)
        {
            setTimeString(secondsLeft);
            
            if(timeLabel != null)
            {
                timeLabel.text = timeString;
            }
			
			// 5.9 seconds truncates to 5, so the sound plays on the change to 5 and again at 4, 3,
			// 2, 1 and 0.
			if (timeAsInt <= PlayTimerSoundThreshold)
			{
				uiPlaySound.Play();
			}
        }
    }

    
    public static string GetTimeString(float secondsLeft)
    {
        // The cast applies before the division: 125.7 becomes 125, which gives 2 minutes and 5
        // seconds, shown as 2:05.
        int minutesLeft = (int) secondsLeft / 60;
        int secondsLeftMod = (int) secondsLeft % 60;

        return string.Format("{0}:{1}", minutesLeft, secondsLeftMod.ToString("D2"));
    }

    
    void setTimeString(float secondsLeft)
    {
        timeString = TimerView.GetTimeString(secondsLeft);
    }
}
