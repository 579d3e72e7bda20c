/*
 * Opens a web page when a link in this object's TextPic is clicked. OnEnable subscribes
 * OnHrefClick to its onHrefClick event, OnDisable removes it, and the handler looks up the clicked
 * name in the inspector list.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class HyperLinkDetails{
	public string hyperlinkName;
	public string hyperlinkURL;

}

public class HrefManager : MonoBehaviour {

	public List<HyperLinkDetails> hyperLinkDetails = new List<HyperLinkDetails>();
	
	// Use this for initialization
	void OnEnable ()
	{
		gameObject.GetComponent<UnityEngine.UI.Extensions.TextPic>().onHrefClick.AddListener(new UnityEngine.Events.UnityAction<string>(OnHrefClick));
	}
	
	void OnDisable()
	{
		// Delegates compare by target and method, so this removes the listener added in OnEnable.
		gameObject.GetComponent<UnityEngine.UI.Extensions.TextPic>().onHrefClick.RemoveListener(new UnityEngine.Events.UnityAction<string>(OnHrefClick));
	}

	void OnHrefClick(string hrefName)
	{
		Debug.Log("Click on the " + hrefName);
		for(int i=0;i<hyperLinkDetails.Count;i++)
		{
			// The match is exact and case-sensitive. The first entry with this name wins, and an
			// unknown name opens nothing.
			if(hyperLinkDetails[i].hyperlinkName == hrefName)
			{
				Application.OpenURL(hyperLinkDetails[i].hyperlinkURL);
				break;
			}
		}

	}

}
