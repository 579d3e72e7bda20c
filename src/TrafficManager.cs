/*
 * Animates traffic: each "Wheel"-tagged object spins at 360 degrees per second, and chosen child
 * vehicles get their hoMove component enabled after a 4 second delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TrafficManager : MonoBehaviour
{
    GameObject[] wheels;
	// Use this for initialization
	void Start () 
    {
        wheels = GameObject.FindGameObjectsWithTag("Wheel");

        for (int i = 0; i < transform.childCount; i++) 
        {
            // Only children 1, 3, 5, 7, 9 and any index above 9 start moving; the other children
            // stay still.
            if (i == 0 || i == 2 || i == 4 || i == 6 || i == 8)
            {
                continue;
            }

            StartCoroutine(StartVehicle(i, 4.0f));
        }
	}

    void Update()
    {
        foreach (GameObject item in wheels)
        {
            item.transform.Rotate(new Vector3(360 * Time.deltaTime, 0, 0));
        }
    }

    IEnumerator StartVehicle(int vehicleID, float time)
    {
        yield return new WaitForSeconds(time);

        transform.GetChild(vehicleID).GetComponent<hoMove>().enabled = true;
    }
}
