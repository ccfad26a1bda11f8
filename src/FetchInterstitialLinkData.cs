/*
 * Runs once at Start, reading the shared JSON endpoint and replacing global constants with the
 * remote values. Each value is written only when its key exists and parses, so bad or missing
 * entries leave the current value. Daily reward strings are then saved under "DailyRewards". One
 * catch-all wraps the parsing, so a failure part way keeps the values already assigned and skips
 * the rest.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;



public class FetchInterstitialLinkData : MonoBehaviour {

	void Start(){
		StartCoroutine (FetchIntersData ());

	}
	
	IEnumerator FetchIntersData(){
		WWW req = new WWW(RALVENIXGameConstants.interstitialLink);		//fetch the json data for updation
		yield return req;
		if (req.error == null)
		{
			Hashtable reqData=(Hashtable)MiniJSON.jsonDecode(req.text);
			Hashtable result = reqData ["result"] as Hashtable;			
			if (result != null)
			{		
				try{
					Hashtable extras = result ["extras"] as Hashtable;
					
					float version = RALVENIXGameConstants.latest_version;
					if (extras ["latest_version"] != null) {
						// The invariant culture makes "1.5" parse as 1.5 even on devices that use
						// a comma as the decimal mark.
						if(float.TryParse(extras ["latest_version"].ToString().Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out version))
							RALVENIXGameConstants.latest_version = version;
					}

					int IngameCoin = RALVENIXGameConstants.IngameCoin;
					if (extras ["coin_balance"] != null) {
						if(int.TryParse(extras ["coin_balance"].ToString().Trim(),out IngameCoin))
							RALVENIXGameConstants.IngameCoin = IngameCoin;
					}
					// The remote-config coin value wins whenever it is positive: JSON 100 with
					// remote 250 gives 250, but remote 0 keeps 100.
					IngameCoin = RemoteConfigHelper.instance.FetchDefaultCoinValue();
					if(IngameCoin>0)
					{
						RALVENIXGameConstants.IngameCoin = IngameCoin;
					}

					int RemoteConfigCacheSeconds = RALVENIXGameConstants.RemoteConfigCacheSeconds;
					if (extras ["remote_config_cache_seconds"] != null) {
						if(int.TryParse(extras ["remote_config_cache_seconds"].ToString().Trim(),out RemoteConfigCacheSeconds))
							RALVENIXGameConstants.RemoteConfigCacheSeconds = RemoteConfigCacheSeconds;
					}


					int IngameInterstitial = RALVENIXGameConstants.IngameInterstitial;					

					Hashtable prize = result ["prizes"] as Hashtable; 
					if (prize != null) 
					{
						Hashtable dailyRewards = prize ["dailyrewards"] as Hashtable;
						// The array length comes from the local reward table, so a length of 7
						// reads day1 through day7.
						string[] tempArr = new string[RALVENIXGameConstants.dailyRewards.Length];
						for (int i=0;i<RALVENIXGameConstants.dailyRewards.Length;i++) {
							string tempValue = dailyRewards["day"+(i+1)].ToString();
							if (tempValue != null) 
							{
								tempArr[i]=tempValue;
							}
						}
						PlayerPrefsX.SetStringArray("DailyRewards",tempArr);
					}
                    
				}
				catch {
				}
			}
			
		}
	}



}
