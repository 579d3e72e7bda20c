using UnityEngine;

public class TrafficCars : MonoBehaviour {

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnCollisionEnter(Collision collision)
    {
        if(collision.gameObject.tag == "car")
        {
            // Path movement pauses for 6 s. Each hit schedules another resume.
            GetComponent<hoMove>().Pause();
            Invoke("Start_Again", 6);
        }
    }

    void Start_Again()
    {
        GetComponent<hoMove>().Resume();
    }
}
