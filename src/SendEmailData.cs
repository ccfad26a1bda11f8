/*
 * Posts a registration form for the signed-in Play Games player to submitUrl. The form carries the
 * player's id and name, GameData.registrationID, the account e-mails from OSHookBridge and fixed
 * platform fields, and a coroutine waits for the reply.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class SendEmailData : MonoBehaviour
{
	string myEmail;
	public string submitUrl = "https://s02.gameserver.example/submit";

	// Use this for initialization
	void Start () {
	}
	
	public void SendMyData()
	{
		WWWForm data = new WWWForm();

		data.AddField ("contestMode","register");
		data.AddField ("game_id","fashion_diva_android");
		data.AddField ("googleId",Prime31.PlayGameServices.getLocalPlayerInfo().playerId);
		data.AddField ("googleName",Prime31.PlayGameServices.getLocalPlayerInfo().name);
		data.AddField ("registration_id",GameData.registrationID);
		data.AddField ("emailAddress",OSHookBridge.getEmails());
		data.AddField ("osv","android");
		data.AddField ("v","1.0");
		WWW www = new WWW (submitUrl,data);

		StartCoroutine (StartUpdating (www));

	}

	void Update()
	{
	}

	IEnumerator StartUpdating(WWW www)
	{
		yield return www;


		// A null error marks the send as done in InventoryHandler.EmailSent. Failures are only
		// logged, and nothing here retries.
		if (www.error == null)
		{
			InventoryHandler.EmailSent = true;
			Debug.Log ("WWW OK! " + www.text);
		}
		else {
			Debug.Log ("WWW Error! "+ www.error);
		}
	}
}
