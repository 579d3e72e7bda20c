using UnityEngine;

public class SpawnScript : MonoBehaviour {
    public GameObject[] playercars;
    // Use this for initialization
    void Start () {
        playercars = GameObject.FindGameObjectsWithTag("car");
    }
    /// <summary>
    /// Resets the car only when the tag search in Start has filled the array.
    /// </summary>
    public void respawnfunc()
    {
        if(playercars!= null)
        {
            RCC_CarControllerV3.Instance.my_rest_funcc();
        }

    }
	// Update is called once per frame
	void Update () {
	
	}
}
