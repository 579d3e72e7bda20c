/*
 * Sends design-event names to GameAnalytics through an object that survives scene loads and that
 * other scripts reach via the static Instance field; empty names are printed and dropped.
 */
using UnityEngine;
using UnityEngine.Events;


[System.Serializable]
public class MyIntEvent : UnityEvent<int> { }

public class Analytics_Handler : MonoBehaviour {


    public static Analytics_Handler Instance;


    [Space(10)]
    public MyIntEvent m_MyEvents;

	void Awake () {
        Instance = this;
	}

	void Start () {

        DontDestroyOnLoad(this.gameObject);
    }

    public void Analytic_Type(string  value)
    {
        if (value == string.Empty)
        {
            print("Enter value to split....");
            return;
        }
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent(value);

    }
	
}
