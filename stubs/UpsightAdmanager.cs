// Stand-in for the Upsight ad service's component on the object tagged UpsightManager: the service is
// not rebuilt, so each content request is recorded and logged.
using System.Collections.Generic;
using UnityEngine;

public class UpsightAdmanager : MonoBehaviour
{
	public List<string> contentRequests = new List<string>();

	public void SendContentRequest(string tag)
	{
		contentRequests.Add(tag);
		Debug.Log("Upsight content request: " + tag);
	}
}
