using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class WebRequestHandler: MonoBehaviour {

	public static WebRequestHandler instance;

	void Awake () {
		//	Check if instance already exists
		if (instance == null){
			
			//	if not, set instance to this
			DontDestroyOnLoad(gameObject);
			instance = this;
		}
		//	If instance already exists and it's not this:
		else if (instance != this){
			//	Then destroy this. This enforces our singleton pattern, meaning there can only ever be one instance of a WebRequestHandler.
			Destroy(gameObject);
		}
		// This runs even after Destroy on a duplicate; the duplicate is still destroyed at the end
		// of the frame.
		DontDestroyOnLoad(this);
    }

	/// <summary>
	/// The try only covers starting the coroutine. Network failures after that are just logged in
	/// UploadRawData.
	/// </summary>
	public void PutRawData (string url, byte[] data) 
	{
		try
		{
        	StartCoroutine(UploadRawData(url, data));
		}
		catch
		{}
    }


	protected IEnumerator UploadRawData(string url, byte[] data) {
		UnityWebRequest www = UnityWebRequest.Put(url, data);
		www.timeout = 20;  // 20 seconds
        yield return www.Send();

        // check for errors
        if (www.error != null)
        {
            Debug.Log("Couldn't upload byte data to server. ERROR: " + www.error);
        }
        else
        {
            Debug.Log("Byte data upload successful!");
        }
    }

}
