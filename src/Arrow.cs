/*
 * Turns this object every frame to face a target: the saved level's destination at start, then
 * whatever SetTarget is given.
 */
using UnityEngine;
using System.Collections.Generic;

public class Arrow : MonoBehaviour {



	public Transform objectToLookAt;
	public List<GameObject> Destinations;
	public static Arrow Instance;

	void Awake()
	{
		Instance = this;
	}

	// Use this for initialization
	void Start () {

		// LevelID counts from 1, so level 1 uses Destinations[0].
		objectToLookAt = Destinations[PlayerPrefs.GetInt("LevelID")-1].transform;

	}
	
	// Update is called once per frame
	void Update () {

		transform.LookAt(objectToLookAt);
		
	}


	public void SetTarget(GameObject target)
	{
		
		objectToLookAt = target.transform;

	}



}
