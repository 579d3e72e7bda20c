/*
 * Sends analytics events on screen changes: values[0] on enable, values[1] on disable, and any
 * string through SendLog. Ok resumes time.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScreenHandler : MonoBehaviour {

    /// <summary>
    /// Must hold at least two entries, read by OnEnable and OnDisable.
    /// </summary>
    public List<string> values;
    public MyIntEvent My_Event;

    // Use this for initialization
    void Start () {
		
	}

	void Update () {

    }

    private void OnEnable()
    {
        Analytics_Handler.Instance.Analytic_Type(values[0]);
    }

    private void OnDisable()
    {
        Analytics_Handler.Instance.Analytic_Type(values[1]);
    }

    // Some Transition Functions
    public void SendLog(string value)
    {
        Analytics_Handler.Instance.Analytic_Type(value);
    }

    public void Ok()
    {
        Time.timeScale = 1;
    }

}
