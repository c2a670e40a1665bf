/*
 * Runs a day-long countdown for the word of the day and writes it to HomeSceneManager's text
 * fields. The first instance survives scene loads and starts updateTime from the saved hours,
 * minutes and seconds, or from 23 : 59 : 60 when none are saved; later instances destroy
 * themselves. OnApplicationPause saves the remaining time and the wall clock on pause, and on
 * resume subtracts the time away from the saved values before restarting the coroutine. When the
 * countdown runs out, WordDayCompleted is true for two seconds and the countdown starts over.
 */
using UnityEngine;
using System;
using System.Collections;

public class Timer : MonoBehaviour {

	int seconds;

	int minutes;

	int hours;

	bool stop;


	/// <summary>
	/// Static guard so Start launches the countdown at most once per run.
	/// </summary>
	public static bool onceCorutine;

	IEnumerator coroutineToStop;

    /// <summary>
    /// Defaults for a full day, used when PlayerPrefs holds no saved countdown.
    /// </summary>
    int PrevSec = 60 ;
    int PrevMin = 59;
    int PrevHR = 23 ;

    /// <summary>
    /// Seconds since midnight at pause and at resume; their difference is the time the app was
    /// away.
    /// </summary>
    int currentTimeforWord;
    int ResumeTimeforWord;
    int diffOfTimeInSecs ;
    int LastDayRemainingTime;

    int HrsInWord;
    int MinInWord;
    int SecInWord;


    public static Timer instance;


	void Start () {

            if (instance == null)
            {
                // Keeps this Timer and its running coroutine alive across scene loads.
                DontDestroyOnLoad(this);
                instance = this;

                if (!onceCorutine)
                {

                    if (PlayerPrefs.HasKey("SecInWord"))
                    {
                        PrevSec = PlayerPrefs.GetInt("SecInWord");
                    }
                    if (PlayerPrefs.HasKey("MinInWord"))
                    {
                        PrevMin = PlayerPrefs.GetInt("MinInWord");
                    }
                    if (PlayerPrefs.HasKey("HrsInWord"))
                    {
                        PrevHR = PlayerPrefs.GetInt("HrsInWord");
                    }



                    // The IEnumerator is kept so OnApplicationPause can stop this exact coroutine
                    // before starting a new one.
                    coroutineToStop = updateTime(PrevSec, PrevMin, PrevHR);

                    StartCoroutine(coroutineToStop);
                    onceCorutine = true;
                }
            }

            else
            {
                Destroy(gameObject);
            }

        
	}


    void Update ()
	{
		// Refreshes the word label every frame from PlayerPrefs, showing "Alpha" when no
		// WordOfTheDay is saved.
		if (HomeSceneManager.instance.MainPanelWordToMake != null) {
			if (PlayerPrefs.HasKey ("WordOfTheDay"))
		    HomeSceneManager.instance.MainPanelWordToMake.text = PlayerPrefs.GetString ("WordOfTheDay");

                 

			else 
		    HomeSceneManager.instance.MainPanelWordToMake.text = "Alpha";
		}
	}
	


	/// <summary>
	/// Ticks one second per loop until the coroutine is stopped; seconds run from 60 down to 1
	/// rather than 59 to 0.
	/// </summary>
	public IEnumerator updateTime(int sec,int min, int hr)
	{

		seconds =sec;
		minutes = min;
		hours = hr;

            while (true)
            {
                yield return new WaitForSeconds(1);
                seconds -= 1;
                // Trace: from 1 : 0 : 1, one tick makes seconds 0, so seconds become 60 and
                // minutes -1, which the next block turns into 0 : 59 : 60.
                if (seconds == 0)
                {
                    minutes -= 1;
                    seconds = 60;
                }
                else if (seconds < 0)
                {
                    seconds = 60 + seconds;
                    minutes -= 1;
                }
                // Minutes run from 59 down to 0; below 0 they borrow an hour.
                if (minutes == -1)
                {
                    hours -= 1;
                    minutes = 59;
                }
                else if (minutes < 0)
                {
                    minutes = 60 + minutes;
                    hours -= 1;
                }
                // Negative hours mean the countdown has run out.
                if (hours < 0)
                {
                    HomeSceneManager.WordDayCompleted = true;

                    // WordDayCompleted stays true for these two seconds before the countdown
                    // restarts at 23 : 59 : 60.
                    yield return new WaitForSeconds(2f);
                    //LEVEL COMPLETED
                    seconds = 60;
                    minutes = 59;
                    hours = 23;

                    HomeSceneManager.WordDayCompleted = false;
                }
                if (HomeSceneManager.instance.MakeAWordtimer != null)
                {

                    // Values are shown raw, without zero padding, such as 5 : 3 : 60.
                    HomeSceneManager.instance.MakeAWordtimer.text = "" + hours + " : " + minutes + " : " + seconds;
                }
            }
	}




    public void OnApplicationPause(bool pause)
    {

        // While WordDayCompleted is true, pause and resume do nothing, so no time is saved or
        // subtracted.
        if (!HomeSceneManager.WordDayCompleted)
        {

            if (pause)
            {

                if (coroutineToStop != null)
                {

                    // The countdown stops while paused; the time away is applied from the wall
                    // clock on resume instead.
                    StopCoroutine(coroutineToStop);
                }

                HrsInWord = hours;
                MinInWord = minutes;
                SecInWord = seconds;

                // Seconds since midnight, 0 to 86399; 14:30:05 gives 50400 + 1800 + 5 = 52205.
                currentTimeforWord = DateTime.Now.TimeOfDay.Hours * 60 * 60 + DateTime.Now.TimeOfDay.Minutes * 60 + DateTime.Now.TimeOfDay.Seconds;

                PlayerPrefs.SetInt("currentTimeforWord", currentTimeforWord);
                // Day of year marks the pause day for the same-day test on resume.
                PlayerPrefs.SetInt("CurrentDayForWord", DateTime.Now.DayOfYear);
                PlayerPrefs.SetInt("HrsInWord", HrsInWord);
                PlayerPrefs.SetInt("MinInWord", MinInWord);
                PlayerPrefs.SetInt("SecInWord", SecInWord);

            }
            else
            {
                // Stopped on resume as well, so only the coroutine started below runs.
                if (coroutineToStop != null)
                {
                    StopCoroutine(coroutineToStop);
                }

                // The clock time saved by the pause branch, even when the app was restarted since.
                if (PlayerPrefs.HasKey("currentTimeforWord"))
                {
                    currentTimeforWord = PlayerPrefs.GetInt("currentTimeforWord");
                }


                ResumeTimeforWord = DateTime.Now.TimeOfDay.Hours * 60 * 60 + DateTime.Now.TimeOfDay.Minutes * 60 + DateTime.Now.TimeOfDay.Seconds;


                // Only a resume on the day of the pause counts as the same day.
                if (PlayerPrefs.GetInt("CurrentDayForWord") == DateTime.Now.DayOfYear)
                {
                    diffOfTimeInSecs = ResumeTimeforWord - currentTimeforWord;
                    if (diffOfTimeInSecs < 60)
                    {
                        // Away 45 seconds with 30 saved leaves -15, which updateTime later borrows
                        // from minutes.
                        PlayerPrefs.SetInt("SecInWord", PlayerPrefs.GetInt("SecInWord") -diffOfTimeInSecs);

                    }
                    else if (diffOfTimeInSecs < 3600)
                    {
                        // Away 1000 seconds subtracts 16 minutes and 40 seconds.
                        int min = diffOfTimeInSecs / 60;
                        int sec = diffOfTimeInSecs % 60;
                        PlayerPrefs.SetInt("SecInWord", PlayerPrefs.GetInt("SecInWord") - sec);
                        PlayerPrefs.SetInt("MinInWord", PlayerPrefs.GetInt("MinInWord") - min);
                    }
                    else
                    {
                        // Away 4000 seconds: 66 total minutes, so 1 hour, 6 minutes and 40 seconds
                        // are subtracted.
                        int sec = diffOfTimeInSecs % 60;
                        int Totalmin = diffOfTimeInSecs / 60;
                        int hrs = Totalmin / 60;
                        int min = Totalmin % 60;

                        PlayerPrefs.SetInt("SecInWord", PlayerPrefs.GetInt("SecInWord") - sec);
                        PlayerPrefs.SetInt("MinInWord", PlayerPrefs.GetInt("MinInWord") - min);
                        PlayerPrefs.SetInt("HrsInWord", PlayerPrefs.GetInt("HrsInWord") - hrs);


                    }
                }
                else
                {

                    // Across midnight the time away is what was left of the pause day plus the
                    // time since midnight: a pause at 86000 and a resume at 1000 give 400 + 1000 =
                    // 1400 seconds.
                    LastDayRemainingTime = 86400 - currentTimeforWord;
                    diffOfTimeInSecs = ResumeTimeforWord + LastDayRemainingTime;
                    // Applied only when the pause was on the calendar day before; AddDays(-1) lets
                    // a resume on January 1 after a December 31 pause also count.
                    if(diffOfTimeInSecs < 86400 && DateTime.Now.AddDays(-1).DayOfYear == PlayerPrefs.GetInt("CurrentDayForWord"))
                    {
                        int sec = diffOfTimeInSecs % 60;
                        int Totalmin = diffOfTimeInSecs / 60;
                        int hrs = Totalmin / 60;
                        int min = Totalmin % 60;

                        PlayerPrefs.SetInt("SecInWord", PlayerPrefs.GetInt("SecInWord") - sec);
                        PlayerPrefs.SetInt("MinInWord", PlayerPrefs.GetInt("MinInWord") - min);
                        PlayerPrefs.SetInt("HrsInWord", PlayerPrefs.GetInt("HrsInWord") - hrs);
                    }
                    else
                    {
                        // A gap of a full day or more, or a resume two or more days on, resets the
                        // countdown and marks the word day as completed.
                        PlayerPrefs.SetInt("SecInWord", 60);
                        PlayerPrefs.SetInt("MinInWord", 59);
                        PlayerPrefs.SetInt("HrsInWord", 23);

                        HomeSceneManager.WordDayCompleted = true;

                       

                    }
                }

                // Restarts from the adjusted saved values; updateTime borrows for any negative
                // seconds or minutes as it ticks.
                coroutineToStop = updateTime(PlayerPrefs.GetInt("SecInWord"), PlayerPrefs.GetInt("MinInWord"), PlayerPrefs.GetInt("HrsInWord"));
                StartCoroutine(coroutineToStop);
            }

    



        }

       


       


        
    }





}
