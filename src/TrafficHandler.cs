using UnityEngine;

public class TrafficHandler : MonoBehaviour {
    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Collisions with objects tagged _Car are matched here with no action taken.
    /// </summary>
    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "_Car")
        {
        }
    }
}
