/*
 * Computes a 0–100 outfit score by comparing each worn item against tiered lists of favoured item
 * ids, in three modes: special events scored from JSON event data, multiplayer scored from
 * OnlineScoring arrays, and single player scored from OfflineScoring arrays. Each mode first loads
 * per-category base scores into myScores, from the event JSON or through getScoreFromXml. It then
 * walks InGameScript's item categories in order, pairing category i with myScores[i]. The tier
 * that holds the worn item sets what percentage of that base score is added, and the online and
 * offline results are scaled by a level multiplier before the cap at 100.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using Firebase.Analytics;


public class ScoreCalculator : MonoBehaviour {

	/// <summary>
	/// Set by every Awake with no duplicate check, so the last component to wake is the one held
	/// here.
	/// </summary>
	public static ScoreCalculator instance;

	/// <summary>
	/// Base scores per item category, index-aligned with InGameScript.instance.ItemCategory; each
	/// calculate method overwrites this list before scoring.
	/// </summary>
	public List<int> myScores;
	public List<MyGame.Category> myCats;
	/// <summary>
	/// Overwritten from game data by calculateOnlineScore and calculateofflineScore;
	/// calculateSpecialScore leaves it untouched.
	/// </summary>
	public float scoreMultiplier = 1f;

	void Awake ()
	{
		instance = this;
	}

	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// Scores the player's or the bot's outfit for the current special contest; IsBotScore picks
	/// whose dress indices are read from InGameScript. Tier lists come from
	/// specialEventData[contestId]["Scoring"][category in lower case]["10" down to "1"] as
	/// comma-separated item ids, which are compared with the worn id as strings.
	/// </summary>
	public float calculateSpecialScore(bool IsBotScore)
	{
		float score1 = 0;
		float score2 = 0;

		List<int> myScoreTemp = new List<int>();
		// When the contest has no Score entry, myScores becomes an empty list, and indexing it in
		// the category loop below throws if there is at least one item category.
		if (GameDatas.instance.specialEventData[GameDatas.instance.contestId.ToString()]["Score"] != null)
		{
			string scoreString = (string)GameDatas.instance.specialEventData[GameDatas.instance.contestId.ToString()]["Score"];
			// Scores are '|'-separated integers, e.g. "10|20|15" gives [10, 20, 15]; a token that
			// fails to parse is printed and skipped, so every later score moves up one index and
			// pairs with a different category.
			string[] scoreTokens = scoreString.Split('|');
			for (int i = 0; i < scoreTokens.Length; i++)
			{
				try
				{
					myScoreTemp.Add(int.Parse(scoreTokens[i]));
				}
				catch(Exception exce)
				{
					MonoBehaviour.print(exce.Message +" : "+ scoreTokens[i]);
				}
			}
		}
		myScores = myScoreTemp;

		


		for (int i = 0; i < InGameScript.instance.ItemCategory.Count; i++)
		{
			int myItemId;


			if (IsBotScore)
			{
				//Bot 

				myItemId = InGameScript.instance.botEvent.getDressIndex(InGameScript.instance.ItemCategory[i]);
			}
			else
			{
				//Myself
				myItemId = InGameScript.instance.myEvent.getDressIndex(InGameScript.instance.ItemCategory[i]);
			}
			// This read happens before the -1 check, so myScores needs at least as many entries as
			// there are categories, even for categories with no item worn.
			int SendmyScore = myScores[i];
			string myItemCategory = InGameScript.instance.ItemCategory[i].ToString().ToLower();
			// A dress index of -1 means no item is worn in this category, so the category adds
			// nothing.
			if (!myItemId.Equals(-1))
			{
				if (InGameScript.instance.ItemCategory[i].ToString().Equals("Hair"))
				{
					//Hair Score
					score1 += SendmyScore;
				}
				else
				{
					//Other than Hair
					string[] arrTokens  = ((string)GameDatas.instance.specialEventData[GameDatas.instance.contestId.ToString()]["Scoring"][myItemCategory]["10"]).Split(',');
					string[] temparr = new string[arrTokens.Length];
					
					for (int j = 0; j < arrTokens.Length; j++)
					{
						temparr[j] = arrTokens[j];
					}
					
					for (int j = 0; j < temparr.Length; j++)
					{
						if (temparr[j] == myItemId.ToString())
						{
							score2 += SendmyScore;
						}
					}
					// Tiers "9" to "2" each grant the tier number times ten percent of the base
					// score, computed in integer arithmetic before it is added to the float total:
					// a base of 15 in tier 9 gives 15*90/100 = 1350/100 = 13, not 13.5. The first
					// match jumps to end, so lower tiers are not searched.
					arrTokens  = ((string)GameDatas.instance.specialEventData[GameDatas.instance.contestId.ToString()]["Scoring"][myItemCategory]["9"]).Split(',');
					temparr = new string[arrTokens.Length];
					
					for (int j = 0; j < arrTokens.Length; j++)
					{
						temparr[j] = arrTokens[j];
					}
					
					for (int j = 0; j < temparr.Length; j++)
					{
						if (temparr[j] == myItemId.ToString())
						{
							score2 += ((SendmyScore*90)/100);
							goto end;
						}
					}
					arrTokens  = ((string)GameDatas.instance.specialEventData[GameDatas.instance.contestId.ToString()]["Scoring"][myItemCategory]["8"]).Split(',');
					temparr = new string[arrTokens.Length];
					
					for (int j = 0; j < arrTokens.Length; j++)
					{
						temparr[j] = arrTokens[j];
					}
					
					for (int j = 0; j < temparr.Length; j++)
					{
						if (temparr[j] == myItemId.ToString())
						{
							score2 += ((SendmyScore*80)/100);
							goto end;
						}
					}
					arrTokens  = ((string)GameDatas.instance.specialEventData[GameDatas.instance.contestId.ToString()]["Scoring"][myItemCategory]["7"]).Split(',');
					temparr = new string[arrTokens.Length];
					
					for (int j = 0; j < arrTokens.Length; j++)
					{
						temparr[j] = arrTokens[j];
					}
					
					for (int j = 0; j < temparr.Length; j++)
					{
						if (temparr[j] == myItemId.ToString())
						{
							score2 += ((SendmyScore*70)/100);
							goto end;
						}
					}
					arrTokens  = ((string)GameDatas.instance.specialEventData[GameDatas.instance.contestId.ToString()]["Scoring"][myItemCategory]["6"]).Split(',');
					temparr = new string[arrTokens.Length];
					
					for (int j = 0; j < arrTokens.Length; j++)
					{
						temparr[j] = arrTokens[j];
					}
					
					for (int j = 0; j < temparr.Length; j++)
					{
						if (temparr[j] == myItemId.ToString())
						{
							score2 += ((SendmyScore*60)/100);
							goto end;
						}
					}
					arrTokens  = ((string)GameDatas.instance.specialEventData[GameDatas.instance.contestId.ToString()]["Scoring"][myItemCategory]["5"]).Split(',');
					temparr = new string[arrTokens.Length];
					
					for (int j = 0; j < arrTokens.Length; j++)
					{
						temparr[j] = arrTokens[j];
					}
					for (int j = 0; j < temparr.Length; j++)
					{
						if (temparr[j] == myItemId.ToString())
						{
							score2 += ((SendmyScore*50)/100);
							goto end;
						}
					}
					arrTokens  = ((string)GameDatas.instance.specialEventData[GameDatas.instance.contestId.ToString()]["Scoring"][myItemCategory]["4"]).Split(',');
					temparr = new string[arrTokens.Length];
					
					for (int j = 0; j < arrTokens.Length; j++)
					{
						temparr[j] = arrTokens[j];
					}
					for (int j = 0; j < temparr.Length; j++)
					{
						if (temparr[j] == myItemId.ToString())
						{
							score2 += ((SendmyScore*40)/100);
							goto end;
						}
					}
					arrTokens  = ((string)GameDatas.instance.specialEventData[GameDatas.instance.contestId.ToString()]["Scoring"][myItemCategory]["3"]).Split(',');
					temparr = new string[arrTokens.Length];
					
					for (int j = 0; j < arrTokens.Length; j++)
					{
						temparr[j] = arrTokens[j];
					}
					
					for (int j = 0; j < temparr.Length; j++)
					{
						if (temparr[j] == myItemId.ToString())
						{
							score2 += ((SendmyScore*30)/100);
							goto end;
						}
					}
					arrTokens  = ((string)GameDatas.instance.specialEventData[GameDatas.instance.contestId.ToString()]["Scoring"][myItemCategory]["2"]).Split(',');
					temparr = new string[arrTokens.Length];
					
					for (int j = 0; j < arrTokens.Length; j++)
					{
						temparr[j] = arrTokens[j];
					}
					
					for (int j = 0; j < temparr.Length; j++)
					{
						if (temparr[j] == myItemId.ToString())
						{
							score2 += ((SendmyScore*20)/100);
							goto end;
						}
					}
					// Tier "1" grants 10 percent; if its list has entries but none match the worn
					// id, control falls through to the floor check below.
					arrTokens  = ((string)GameDatas.instance.specialEventData[GameDatas.instance.contestId.ToString()]["Scoring"][myItemCategory]["1"]).Split(',');
					temparr = new string[arrTokens.Length];
					
					for (int j = 0; j < arrTokens.Length; j++)
					{
						temparr[j] = arrTokens[j];
					}
					
					if (temparr.Length > 0)
					{
						for (int j = 0; j < temparr.Length; j++)
						{
							if (temparr[j] == myItemId.ToString())
							{
								score2 += ((SendmyScore*10)/100);
								goto end;
							}
						}
					}
					else
					{
						// With an empty tier-1 list, the share depends on the first 8 flags of
						// otherCategoryItemApplied: 30 percent if any flag is set, else 10
						// percent. The continue then moves straight to the next category.
						bool anyCatApplied = false;
						for (int j = 0; j < 8; j++)
						{
							if (InGameScript.instance.otherCategoryItemApplied[j])
							{
								anyCatApplied = true;
								break;
							}
						}
						if (anyCatApplied)
							score2 += ((SendmyScore*30)/100);
						else
							score2 += ((SendmyScore*10)/100);
						continue;
					}
					
					// score2 is the running total over all categories, so this 10 percent floor
					// applies only while no earlier category has added anything; e.g. a base of 25
					// with no tier match adds 250/100 = 2.
					if (score2 <= 0)
					{
						score2 += ((SendmyScore*10)/100);
					}
				}
			}
			end:;
		}

		// The special score is not scaled by scoreMultiplier; only the cap at 100 applies.
		float returnScore = score2 * 1;

		if (returnScore >= 100)
		{
			returnScore = 100;
		}
		return returnScore;
	}

	/// <summary>
	/// Scores the player's or the bot's outfit for a multiplayer round. The level multiplier comes
	/// from multiplayerScoreMultiplier keyed by MultiplayerIndex. Tier arrays come from
	/// OnlineScoring.instance.ScoreArray[MultiplayerOfflineScoreMapId-1][category][tier], where
	/// tier index 9 grants the full score and each lower index ten percent less, down to index 0 at
	/// 10 percent.
	/// </summary>
	public float calculateOnlineScore(bool IsBotScore)
	{
		float score1 = 0;
		float score2 = 0;
		scoreMultiplier = GameDatas.instance.multiplayerScoreMultiplier[GameDatas.instance.MultiplayerIndex.ToString()]["score_multiplier_per_level"].AsFloat;

		// Which XML node supplies the base scores depends on onlineContest inside getScoreFromXml,
		// not on this method's mode.
		myScores = getScoreFromXml();

		for (int i = 0; i < InGameScript.instance.ItemCategory.Count; i++)
		{
			int myItemId;

			if (IsBotScore)
			{
				//Bot 
				myItemId = InGameScript.instance.botEvent.getDressIndex(InGameScript.instance.ItemCategory[i]);
			}
			else
			{
				//Myself
				myItemId = InGameScript.instance.myEvent.getDressIndex(InGameScript.instance.ItemCategory[i]);
			}
			int SendmyScore = myScores[i];
			if (!myItemId.Equals(-1))
			{
				if (InGameScript.instance.ItemCategory[i].ToString().Equals("Hair"))
				{
					//Hair Score
					score1 += SendmyScore;
				}
				else
				{
					//Other than Hair
					int[] myScoringArray = OnlineScoring.instance.ScoreArray[GameDatas.instance.MultiplayerOfflineScoreMapId-1][i][9];

					// Ids are compared as integers here; a match in any tier adds that tier's
					// share and jumps to end, so each category is counted at most once.
					for (int j = 0; j < myScoringArray.Length; j++)
					{
						if (myScoringArray[j] == myItemId)
						{
							score2 += SendmyScore;
							goto end;
						}
					}
					
					myScoringArray = OnlineScoring.instance.ScoreArray[GameDatas.instance.MultiplayerOfflineScoreMapId-1][i][8];
					for (int j = 0; j < myScoringArray.Length; j++)
					{
						if (myScoringArray[j] == myItemId)
						{
							score2 += ((SendmyScore * 90) / 100);
							goto end;
						}
					}
					
					myScoringArray = OnlineScoring.instance.ScoreArray[GameDatas.instance.MultiplayerOfflineScoreMapId-1][i][7];
					for (int j = 0; j < myScoringArray.Length; j++)
					{
						if (myScoringArray[j] == myItemId)
						{
							score2 += ((SendmyScore * 80) / 100);
							goto end;
						}
					}
					
					myScoringArray = OnlineScoring.instance.ScoreArray[GameDatas.instance.MultiplayerOfflineScoreMapId-1][i][6];
					for (int j = 0; j < myScoringArray.Length; j++)
					{
						if (myScoringArray[j] == myItemId)
						{
							score2 += ((SendmyScore * 70) / 100);
							goto end;
						}
					}
					
					myScoringArray = OnlineScoring.instance.ScoreArray[GameDatas.instance.MultiplayerOfflineScoreMapId-1][i][5];
					for (int j = 0; j < myScoringArray.Length; j++)
					{
						if (myScoringArray[j] == myItemId)
						{
							score2 += ((SendmyScore * 60) / 100);
							goto end;
						}
					}
					myScoringArray = OnlineScoring.instance.ScoreArray[GameDatas.instance.MultiplayerOfflineScoreMapId-1][i][4];
					for (int j = 0; j < myScoringArray.Length; j++)
					{
						if (myScoringArray[j] == myItemId)
						{
							score2 += ((SendmyScore * 50) / 100);
							goto end;
						}
					}
					myScoringArray = OnlineScoring.instance.ScoreArray[GameDatas.instance.MultiplayerOfflineScoreMapId-1][i][3];
					for (int j = 0; j < myScoringArray.Length; j++)
					{
						if (myScoringArray[j] == myItemId)
						{
							score2 += ((SendmyScore * 40) / 100);
							goto end;
						}
					}
					myScoringArray = OnlineScoring.instance.ScoreArray[GameDatas.instance.MultiplayerOfflineScoreMapId-1][i][2];
					for (int j = 0; j < myScoringArray.Length; j++)
					{
						if (myScoringArray[j] == myItemId)
						{
							score2 += ((SendmyScore * 30) / 100);
							goto end;
						}
					}
					myScoringArray = OnlineScoring.instance.ScoreArray[GameDatas.instance.MultiplayerOfflineScoreMapId-1][i][1];
					for (int j = 0; j < myScoringArray.Length; j++)
					{
						if (myScoringArray[j] == myItemId)
						{
							score2 += ((SendmyScore * 20) / 100);
							goto end;
						}
					}
					myScoringArray = OnlineScoring.instance.ScoreArray[GameDatas.instance.MultiplayerOfflineScoreMapId-1][i][0];
					// An empty index-0 array takes the otherCategoryItemApplied branch below; a
					// non-empty one with no match falls through to the 10 percent floor.
					if (myScoringArray.Length > 0)
					{
						for (int j = 0; j < myScoringArray.Length; j++)
						{
							if (myScoringArray[j] == myItemId)
							{
								score2 += ((SendmyScore * 10) / 100);
								goto end;
							}
						}
					}
					else
					{
						bool anyCatApplied = false;
						for (int j = 0; j < 8; j++)
						{
							if (InGameScript.instance.otherCategoryItemApplied[j])
							{
								anyCatApplied = true;
								break;
							}
						}
						if (anyCatApplied)
							score2 += ((SendmyScore*30)/100);
						else
							score2 += ((SendmyScore * 10) / 100);
						continue;
					}

					if (score2 <= 0)
					{
						score2 += ((SendmyScore * 10) / 100);
					}
					
				}
			}
			end:;

		}

		// A multiplier of 0 is treated as 1 so it does not wipe out the score; e.g. score2 = 80
		// with a multiplier of 1.5 gives 120, which the cap below cuts to 100.
		if(scoreMultiplier == 0)
		{
			scoreMultiplier = 1;
		}
		float returnScore = score2 * scoreMultiplier;
		if (returnScore >= 100)
		{
			returnScore = 100;
		}
		return returnScore;
	}

	/// <summary>
	/// Scores only the player's own outfit for single-player play, using the
	/// OfflineScoring.instance.ScoreArray[SinglePlayerEventID] tiers, indexed by the event id as it
	/// stands, without the -1 used online.
	/// </summary>
	public float calculateofflineScore()
	{
		// The multiplier is looked up under contestId + 1, so contestId 0 reads key "1".
		scoreMultiplier = GameDatas.instance.scoreMultiplier[(GameDatas.instance.contestId+1).ToString()]["score_multiplier_per_level"].AsFloat;

		float score1 = 0;
		float score2 = 0;

		myScores  = getScoreFromXml();

		for (int i = 0; i < InGameScript.instance.ItemCategory.Count; i++)
		{
			int myItemId;

		 
			//Myself
			myItemId = InGameScript.instance.myEvent.getDressIndex(InGameScript.instance.ItemCategory[i]);
		 
			int SendmyScore = myScores[i];
			if (!myItemId.Equals(-1))
			{
				if (InGameScript.instance.ItemCategory[i].ToString().Equals("Hair"))
				{
					//Hair Score
					score1 += SendmyScore;
				}
				else
				{
					//Other than Hair
					int[] myScoringArray = OfflineScoring.instance.ScoreArray[GameDatas.instance.SinglePlayerEventID][i][9];

					for (int j = 0; j < myScoringArray.Length; j++)
					{
						if (myScoringArray[j] == myItemId)
						{
							score2 += SendmyScore;
							goto end;
						}
					}

					myScoringArray = OfflineScoring.instance.ScoreArray[GameDatas.instance.SinglePlayerEventID][i][8];
					for (int j = 0; j < myScoringArray.Length; j++)
					{
						if (myScoringArray[j] == myItemId)
						{
							score2 += ((SendmyScore * 90) / 100);
							goto end;
						}
					}

					myScoringArray = OfflineScoring.instance.ScoreArray[GameDatas.instance.SinglePlayerEventID][i][7];
					for (int j = 0; j < myScoringArray.Length; j++)
					{
						if (myScoringArray[j] == myItemId)
						{
							score2 += ((SendmyScore * 80) / 100);
							goto end;
						}
					}

					myScoringArray = OfflineScoring.instance.ScoreArray[GameDatas.instance.SinglePlayerEventID][i][6];
					for (int j = 0; j < myScoringArray.Length; j++)
					{
						if (myScoringArray[j] == myItemId)
						{
							score2 += ((SendmyScore * 70) / 100);
							goto end;
						}
					}

					myScoringArray = OfflineScoring.instance.ScoreArray[GameDatas.instance.SinglePlayerEventID][i][5];
					for (int j = 0; j < myScoringArray.Length; j++)
					{
						if (myScoringArray[j] == myItemId)
						{
							score2 += ((SendmyScore * 60) / 100);
							goto end;
						}
					}
					myScoringArray = OfflineScoring.instance.ScoreArray[GameDatas.instance.SinglePlayerEventID][i][4];
					for (int j = 0; j < myScoringArray.Length; j++)
					{
						if (myScoringArray[j] == myItemId)
						{
							score2 += ((SendmyScore * 50) / 100);
							goto end;
						}
					}
					myScoringArray = OfflineScoring.instance.ScoreArray[GameDatas.instance.SinglePlayerEventID][i][3];
					for (int j = 0; j < myScoringArray.Length; j++)
					{
						if (myScoringArray[j] == myItemId)
						{
							score2 += ((SendmyScore * 40) / 100);
							goto end;
						}
					}
					myScoringArray = OfflineScoring.instance.ScoreArray[GameDatas.instance.SinglePlayerEventID][i][2];
					for (int j = 0; j < myScoringArray.Length; j++)
					{
						if (myScoringArray[j] == myItemId)
						{
							score2 += ((SendmyScore * 30) / 100);
							goto end;
						}
					}
					myScoringArray = OfflineScoring.instance.ScoreArray[GameDatas.instance.SinglePlayerEventID][i][1];
					for (int j = 0; j < myScoringArray.Length; j++)
					{
						if (myScoringArray[j] == myItemId)
						{
							score2 += ((SendmyScore * 20) / 100);
							goto end;
						}
					}
					myScoringArray = OfflineScoring.instance.ScoreArray[GameDatas.instance.SinglePlayerEventID][i][0];
					if (myScoringArray.Length > 0)
					{
						for (int j = 0; j < myScoringArray.Length; j++)
						{
							if (myScoringArray[j] == myItemId)
							{
								score2 += ((SendmyScore * 10) / 100);
								goto end;
							}
						}
					}
					else
					{
						bool anyCatApplied = false;
						for (int j = 0; j < 8; j++)
						{
							if (InGameScript.instance.otherCategoryItemApplied[j])
							{
								anyCatApplied = true;
								break;
							}
						}
						if (anyCatApplied)
							score2 += ((SendmyScore*30)/100);
						else
							score2 += ((SendmyScore * 10) / 100);
						continue;
					}

					if (score2 <= 0)
					{
						score2 += ((SendmyScore * 10) / 100);
					}

				}
			}
			end:;

		}

        // The same zero guard and 100 cap as calculateOnlineScore.
        if(scoreMultiplier == 0)
        {
            scoreMultiplier = 1;
        }
		float returnScore = score2 * scoreMultiplier;
		if (returnScore >= 100)
		{
			returnScore = 100;
		}
		return returnScore;
	}

	/// <summary>
	/// Builds the base score list from the XML nodes of the active mode: OnlineXML matched against
	/// MultiplayerOfflineScoreMapId-1 when onlineContest is true, otherwise xmls matched against
	/// SinglePlayerEventID. A node's first child holds its integer id and its tenth child, Item(9),
	/// holds the '|'-separated scores.
	/// </summary>
	private List<int> getScoreFromXml()
	{
		List<int> returnScore = new List<int>();

		XmlNodeList xmls = GameDatas.instance.xmls;
		if (GameDatas.instance.onlineContest)
		{
			xmls = GameDatas.instance.OnlineXML;
			for (int i = 0; i < xmls.Count; i++)
			{
				// The id parse is outside the try, so a non-integer id throws out of this method.
				// Every matching node appends its scores, so duplicate ids produce a longer list.
				string tempId = xmls[i].ChildNodes.Item(0).InnerText.Trim();
				if (GameDatas.instance.MultiplayerOfflineScoreMapId-1 == int.Parse(tempId))
				{
					string scoreString = xmls[i].ChildNodes.Item(9).InnerText.Trim();
					string[] scoreTokens = scoreString.Split('|');
					for (int scoreIndex = 0; scoreIndex < scoreTokens.Length; scoreIndex++)
					{
						try
						{
							returnScore.Add(int.Parse(scoreTokens[scoreIndex]));
						}
						catch (Exception exce)
						{
							MonoBehaviour.print(exce.Message + " : " + scoreTokens[scoreIndex]);
						}
					}
				}
			}
		}
		else
		{
			xmls = GameDatas.instance.xmls;
			for (int i = 0; i < xmls.Count; i++)
			{
				string tempId = xmls[i].ChildNodes.Item(0).InnerText.Trim();
				if (GameDatas.instance.SinglePlayerEventID == int.Parse(tempId))
				{
					string scoreString = xmls[i].ChildNodes.Item(9).InnerText.Trim();
					string[] scoreTokens = scoreString.Split('|');
					for (int scoreIndex = 0; scoreIndex < scoreTokens.Length; scoreIndex++)
					{
						try
						{
							returnScore.Add(int.Parse(scoreTokens[scoreIndex]));
						}
						catch (Exception exce)
						{
							MonoBehaviour.print(exce.Message + " : " + scoreTokens[scoreIndex]);
						}
					}
				}
			}
		}

		// Returns an empty list when no node matches, which makes the callers' myScores[i] lookups
		// throw.
		return returnScore;
	}
}
