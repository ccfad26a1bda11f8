/*
 * Runs a per-second countdown for an online contest round, shown as mm:ss text and a clock fill
 * whose sprite changes by stage, and opens a timeout popup when it runs out. While
 * timePurchaseCount is not 1 the popup offers extra seconds for coins; when it is 1 it offers only
 * submit or leave. During the popup a shorter response countdown runs and ends the round through
 * ShowEndScreen when it passes zero. Both countdowns skip ticks while InGameScript reports a
 * submission, and time spent unfocused is subtracted on return. leaveState records which exit
 * LeaveGame takes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

public class TimeKeeper : MonoBehaviour {
	/// <summary>
	/// Singleton reference; Awake keeps the first component and removes any later one.
	/// </summary>
	public static TimeKeeper instance=null;
	public Text timer;
	public Text responseTimer;
	public int startTimeInSeconds;
	public GameObject timeOutPopup;
	public GameObject submitButton;
	public GameObject leavePopup;
	public GameObject purchaseSuccessPopup;
	public EventLeavingState leaveState;
	public Image clockTicker;
	public Sprite[] clockTickSprites;
	public GameObject timeObject,timeUpGOB,blinkTimer;
	public GameObject parentObject;
	public Text timeUpText,submitText,submitText2,missingOutfitText,orText;
	/// <summary>
	/// Counts timeouts reached: PlayTimer shows the buy offer unless this equals 1, and LeaveGame
	/// treats 2 as the final time-up popup.
	/// </summary>
	public int timePurchaseCount;
	/// <summary>
	/// Seconds left in the main countdown; it can go below zero, including after OnApplicationFocus
	/// subtracts time spent away.
	/// </summary>
	private int timeTick;
	private int responseTime=5;
	public static bool isTimerOn;
	private bool isTimeVisible=true;
	/// <summary>
	/// Captured when focus is lost so the absence can be measured on return.
	/// </summary>
	public DateTime deviceTime;
	void Awake()
	{
		if (instance == null) {
			instance = this;
		} else {
			// Destroys only this component, not its GameObject.
			Destroy (this);
		}

		// Overrides any inspector value on every Awake.
		startTimeInSeconds = RALVENIXGameConstants.multiplayerTimer;
	}
	public void StartTimer()
	{
		// Offline rounds hide the timer UI and never start the countdown.
		parentObject.SetActive (GameDatas.instance.onlineContest);
		timer.gameObject.SetActive (GameDatas.instance.onlineContest);
		leaveState=EventLeavingState.None;
		if (GameDatas.instance.onlineContest) {
			CallTimer (startTimeInSeconds);
		}
	}
	private void CallTimer(int timeToCall)
	{
		isTimerOn = true;
		timeTick = timeToCall;
		// First tick after 0.1 s, then one per second.
		InvokeRepeating ("PlayTimer", .1f, 1f);
	}
	private void StartResponseTimer()
	{
		if (InGameScript.instance.IsSubmitting)
			return;
		
		responseTime--;
		// Once the count drops below zero the repeat stops; if an object named "PurchasePanel"
		// exists, the end screen is not shown here.
		if (responseTime < 0) {
			CancelInvoke ("StartResponseTimer");
			RALVENIXGameConstants.showTimeUpLoseScreen = true;
			if (GameObject.Find ("PurchasePanel") == null) {
				ShowEndScreen ();
				return;
			}
		}
		// Integer division happens before Floor, so 75 seconds gives "01" and "15", shown as
		// 01:15.
		string minutes = Mathf.Floor (responseTime / 60).ToString ("00");
		string seconds =(responseTime%60).ToString("00");

		responseTimer.text = string.Format ("{0}:{1}",minutes,seconds);
	}
	public void ShowEndScreen()
	{
		if (!InGameScript.instance.myEvent.isCracked) {
			RALVENIXGameConstants.EventsParticipated++;
		}
		// Completes the event with a score of zero and adds a tenth of the current score to the
		// multiplayer total before returning to the score scene.
		InGameScript.instance.myEvent.levelComplete (0.0f);
		RALVENIXGameConstants.totalMultiplayerScore += (GameDatas.instance.myCurrentScore/10);
		RALVENIXGameConstants.MultiplayerLevelsPlayed++;
		InGameScript.instance.myEvent.setBackToDefault ();
		InGameScript.instance.botEvent.setBackToDefault ();
		GameMethods.changeScene ("ScoreScene", "MaineMenu", "Scene");
	}
	void OnApplicationFocus( bool hasFocus)
	{
		if (!hasFocus) {
			deviceTime	=	System.DateTime.Now;	
		} else {
			// Example: focus lost for 12.6 s rounds to 13, which comes off timeTick and is added
			// to timeSpent; responseTime is reduced too only while the timeout popup is showing.
			TimeSpan ts = System.DateTime.Now.Subtract (deviceTime);
			double totalTime =ts.TotalSeconds;
			timeTick-=Mathf.RoundToInt((float)totalTime);
			GameDatas.instance.timeSpent+=Mathf.RoundToInt((float)totalTime);
			if(timeOutPopup.activeSelf)
				responseTime-=Mathf.RoundToInt((float)totalTime);
		}
	}
	private void PlayTimer() {
		if (InGameScript.instance.IsSubmitting)
			return;
		
		timeTick--;
		GameDatas.instance.timeSpent++;
		// The test is below zero, so the display reaches 00:00 and expiry happens on the following
		// tick.
		if (timePurchaseCount != 1 && timeTick < 0) {
			GAHelper.LogFireBaseEvent ("buy_time_seen","event_name",InGameScript.instance.EventName);
			GAHelper.LogFireBaseEvent("buy_time_seen","position_no",int.Parse(GameDatas.instance.EventCount)+1);
			CancelInvoke ("PlayTimer");
			leaveState = EventLeavingState.Abandon;
			checkForSubmission ();
			timeUpText.text = "Get " + RALVENIXGameConstants.additionalMultiplayerSeconds + " seconds more for " + RALVENIXGameConstants.additionalMultiplayerTimeCost + " Coins!";
			submitText.gameObject.SetActive (false);
			timeOutPopup.SetActive (true);
			isTimerOn = false;
			// Moves the count to 1, so the next expiry takes the final time-up branch.
			timePurchaseCount++;
			responseTime=RALVENIXGameConstants.ResponseTimeForMultiplayer;
			InvokeRepeating ("StartResponseTimer", 0.1f, 1f);
		} else if(timePurchaseCount==1 && timeTick<0)
		{
			timePurchaseCount++;
			GAHelper.LogFireBaseEvent ("time_up_shown","event_name",InGameScript.instance.EventName);
			GAHelper.LogFireBaseEvent("time_up_shown","position_no",int.Parse(GameDatas.instance.EventCount)+1);
			CancelInvoke ("PlayTimer");
			leaveState = EventLeavingState.Abandon;
			submitText.gameObject.SetActive (true);
			checkForSubmission ();
			timeUpGOB.gameObject.SetActive(false);
			timeOutPopup.SetActive (true);
			// With timeUpGOB hidden, the submit button is placed at a fixed anchored position.
			submitButton.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0, -95);
			isTimerOn = false;
			responseTime=RALVENIXGameConstants.ResponseTimeForMultiplayer;
			InvokeRepeating ("StartResponseTimer", 0.1f, 1f);
		}else
		{
			string minutes = Mathf.Floor (timeTick / 60).ToString ("00");
			string seconds =(timeTick%60).ToString("00");

			timer.text = string.Format ("{0}:{1}",minutes,seconds);
			InGameScript.instance.tipPanelTimeDetails.text = "You have "+ string.Format ("{0}:{1}",minutes,seconds)+" seconds to complete this challenge";
			// Fill is the elapsed fraction of multiplayerTimer: with 120 and timeTick 30, (120 -
			// 30) / 120 = 0.75, which selects sprite index 2.
			clockTicker.fillAmount=((float)RALVENIXGameConstants.multiplayerTimer-(float)timeTick)/(float)RALVENIXGameConstants.multiplayerTimer;
			if(clockTicker.fillAmount<=0.4f)
				clockTicker.sprite=clockTickSprites[0];
			else if(clockTicker.fillAmount>0.4f && clockTicker.fillAmount<=0.6f)
				clockTicker.sprite=clockTickSprites[1];
			else if(clockTicker.fillAmount>0.6f && clockTicker.fillAmount<=0.75f)
				clockTicker.sprite=clockTickSprites[2];
			else
			{
				// Past 75% elapsed the blink timer is switched on and is not turned off here.
				clockTicker.sprite=clockTickSprites[3];
				if(!blinkTimer.gameObject.activeSelf)
					blinkTimer.gameObject.SetActive(true);
			}
		}
	}
	public void checkForSubmission()
	{
		// Submission is blocked while the creation is not submittable, a locked item is applied,
		// or either locked popup is open; otherwise submit is enabled and the "or" text appears
		// only while timePurchaseCount is 0 or less.
		InGameScript.instance.checkForMissingOutfit ();
		if(!InGameScript.instance.submitCreation || InGameScript.instance.lockedItemApplied || InGameScript.instance.lockedPopUpPanel.activeSelf || InGameScript.instance.lockedPopUpShoePanel.activeSelf)
		{
			submitButton.GetComponent<Button> ().interactable=false;
			submitText2.gameObject.SetActive (false);
			submitText.gameObject.SetActive (false);
			missingOutfitText.gameObject.SetActive (true);
			orText.gameObject.SetActive (false);
		}
		else
		{
			submitButton.GetComponent<Button> ().interactable=true;
			missingOutfitText.gameObject.SetActive (false);
			submitText.gameObject.SetActive (true);
			submitText2.gameObject.SetActive (true);
			if(timePurchaseCount>=1)
				orText.gameObject.SetActive (false);
			else
				orText.gameObject.SetActive (true);
		}
	}
	/// <summary>
	/// Restarts the countdown with the given seconds without charging coins.
	/// </summary>
	public void BuyTime(int timeToCall)
	{
		CallTimer (timeToCall);
	}
	public void BuyTime()
	{
		// Stops the response countdown first so it cannot end the round during the purchase; with
		// too few coins, the cost is passed to the main menu and the coin purchase popup opens
		// instead.
		CancelInvoke ("StartResponseTimer");
		if (RALVENIXGameConstants.coinBalance >= RALVENIXGameConstants.additionalMultiplayerTimeCost) {
			GAHelper.LogFireBaseEvent ("buy_time_bought","event_name",InGameScript.instance.EventName);
			GAHelper.LogFireBaseEvent ("buy_time_bought","coins_spent",RALVENIXGameConstants.additionalMultiplayerTimeCost);
			GAHelper.LogFireBaseEvent("buy_time_bought","position_no",int.Parse(GameDatas.instance.EventCount)+1);
			GAHelper.spendVirtualCurrency (RALVENIXGameConstants.additionalMultiplayerTimeCost, "buy_time");
			RALVENIXGameConstants.coinBalance -= RALVENIXGameConstants.additionalMultiplayerTimeCost;
			InGameScript.instance.totalCoinText.text = RALVENIXGameConstants.coinBalance.ToString ();
			timeOutPopup.SetActive (false);
			purchaseSuccessPopup.SetActive (true);
		}
		else
		{
			MainMenuScript.coinAmount=RALVENIXGameConstants.additionalMultiplayerTimeCost;
			GameMethods.unloadAdditive("PopUp");
			InGameScript.instance.showPurchaseCoinPopup ();
		}
	}
	public void removePurchaseSuccess()
	{
		purchaseSuccessPopup.SetActive (false);
		// The countdown resumes only when the success popup is dismissed, with the configured
		// extra seconds.
		RALVENIXGameConstants.purchasedTime = RALVENIXGameConstants.additionalMultiplayerSeconds;
		CallTimer (RALVENIXGameConstants.additionalMultiplayerSeconds);
	}
	public void DontBuyTime()
	{
		// Marks GoBack so LeaveGame returns to the main menu instead of scoring an abandon.
		leavePopup.SetActive (true);
		CancelInvoke ("StartResponseTimer");
		leaveState = EventLeavingState.GoBack;
	}

	public void LeaveGame()
	{
		// Abandon records 0 for the player and 1 for the bot and loads the score scene; GoBack
		// unloads the in-game scene and reopens the menu; every branch resets leaveState to None.
		switch (leaveState) {
		case EventLeavingState.Abandon:
			GameDatas.instance.myCurrentScore=0.0f;
			InGameScript.instance.myEvent.levelComplete (GameDatas.instance.myCurrentScore);
			GameDatas.instance.botScore=1.0f;
			GameMethods.changeScene ("ScoreScene", "MaineMenu", "Scene");
			leaveState = EventLeavingState.None;
			break;
		case EventLeavingState.GoBack:
			BackButtonScript.instance.removelockedItem ();
			SceneManager.UnloadScene ("Ingame");
			MainMenuScript.fromIngame = true;
			MainMenuScript.doOpenStyleEvent = true;
			// Quit analytics are logged only when leaving from the timeout popup, named by which
			// popup it was.
			if (instance.timeOutPopup.activeSelf) {
				if (timePurchaseCount == 2) {
					GAHelper.LogFireBaseEvent ("time_up_quit", "event_name", InGameScript.instance.EventName);
					GAHelper.LogFireBaseEvent ("time_up_quit", "position_no", int.Parse (GameDatas.instance.EventCount) + 1);
				}
				else {
					GAHelper.LogFireBaseEvent ("buy_time_quit", "event_name", InGameScript.instance.EventName);
					GAHelper.LogFireBaseEvent ("buy_time_quit", "position_no", int.Parse (GameDatas.instance.EventCount) + 1);
				}
			}
			RALVENIXGameConstants.DontTriggerEvent = true;
			GameMethods.changeScene ("MainMenu", "Intro", "Scene");
			leaveState = EventLeavingState.None;
			break;
		default:
			leaveState = EventLeavingState.None;
			break;
		}
	}
	public int GetTimeRemaining()
	{
		// May be negative after expiry or a long absence.
		return timeTick;
	}
	public void ToggleTime()
	{
		// Hides or shows only timeObject; the countdown keeps running either way.
		isTimeVisible=!isTimeVisible;
		timeObject.SetActive (isTimeVisible);
	}
}
