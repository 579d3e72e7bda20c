/*
 * Runs a level countdown in an "m:ss" Text. Starter writes the level's starting time from
 * "LevelID" and splits it into minute and second strings. startTimer then calls Counter once a
 * second, and MinutesSeconds subtracts one second from those strings and writes them back until
 * the text reads "0:00".
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TimeCounter : MonoBehaviour
{
    public Text timeText;
    string minutesString;
    string secondsString;

    public List<int> Time;

    public static TimeCounter Instance;

    void Awake()
    {
        Instance = this;
    }
    // Use this for initialization
    void Start()
    {
        Starter();
    }


    public void Starter()
    {
        // Level IDs outside 1–10 leave the text as it is; the text must contain a colon, or arr[1]
        // throws.
        SetLevelTime(PlayerPrefs.GetInt("LevelID"));

        char[] delimiter=new char[]{ ':'};
        string[] arr = timeText.text.Split(delimiter);
        minutesString = arr[0];
        secondsString = arr[1];
    }

    void Counter()
    {
        if (!timeText.text.Contains("0:00"))
        {
            MinutesSeconds(minutesString, secondsString);
        }
        else if (timeText.text.Contains("0:00"))
        {
            CancelInvoke("Counter");
        }
    }

    void MinutesSeconds(string minutes, string seconds)
    {
        // At ":00" the seconds wrap, so "2:00" becomes "1:59". Otherwise only the seconds change,
        // as in "1:05" to "1:04".
        if (seconds.Contains("00"))
        {
            seconds = "59";
            minutes = (int.Parse(minutes) - 1).ToString();
            minutesString = minutes;
            secondsString = seconds;
        }
        else
        {
            secondsString = (int.Parse(seconds) - 1).ToString();
        }
        // Pads a single digit, so "0:01" ends as "0:00", which stops Counter on its next call.
        if (secondsString.Length == 1)
        {
            secondsString = "0" + secondsString;
        }
        timeText.text = minutesString + ":" + secondsString;
    }

    void SetLevelTime(int levelID)
    {
        switch (levelID)
        {
            case 1:
                timeText.text = "0:10";
                break;
            case 2:
                timeText.text = "2:30";
                break;
            case 3:
                timeText.text = "4:00";
                break;
            case 4:
                timeText.text = "2:00";
                break;
            case 5:
                timeText.text = "4:00";
                break;
            case 6:
                timeText.text = "3:30";
                break;
            case 7:
                timeText.text = "6:00";
                break;
            case 8:
                timeText.text = "5:00";
                break;
            case 9:
                timeText.text = "8:30";
                break;
            case 10:
                timeText.text = "8:30";
                break;
        }

    }

    public void startTimer()
    {
        if (!timeText.text.Contains("0:00"))
        {
            // The first tick comes after one second, then one each second until Counter cancels
            // itself.
            InvokeRepeating("Counter", 1f, 1f);
        }
    }
}
