/*
 * Hides its own GameObject two seconds after each time it is enabled.
 */
using UnityEngine;

public class AutoOff : MonoBehaviour {

		void OnEnable()
		{
			Invoke ("Deactivate", 2);
		}

		void Deactivate()
		{
				gameObject.SetActive (false);
		}

}
