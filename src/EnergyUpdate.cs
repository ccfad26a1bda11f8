/*
 * Drives the energy HUD. A coroutine restarts every second to light one bar per energy point, and
 * a repeating call each second shows the countdown to the next refill from
 * EnergyHandler.difference. ReduceEnergy animates spending the level's energy cost bar by bar. The
 * energy value itself lives in EnergyHandler; this class only reads and decrements it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class EnergyUpdate : MonoBehaviour {

	public GameObject[] bars;
	public Sprite full, empty; 
	public Text energyTimer;
	public Button energyButton;
	private int timeLeft = 360;
	// Use this for initialization 

	void Start () {
				StartCoroutine (UpdateEnergyBar());
				InvokeRepeating ("UpdateEnergyTimerText", 0f, 1.0f);

		}


	void UpdateEnergyTimerText()
	{
		// Example: with a timer value of 360 and 75 seconds elapsed, timeLeft is 285, shown as "04
		// : 45".
		timeLeft = GameData.energy_timer_value-(int)EnergyHandler.difference.TotalSeconds;
		// At full energy (10) the timer shows dashes and the button is disabled.
		if (EnergyHandler.EnergyCount < 10) {
				energyTimer.text = ((timeLeft / 60)>=10 ?string.Empty:"0") + (timeLeft / 60).ToString () + " : " +( (timeLeft % 60)>=10 ?string.Empty:"0")+ (timeLeft % 60).ToString ();
				energyButton.interactable = true;

		} else {
				energyTimer.text = "-- : --";
				energyButton.interactable = false;
		}
    }


	int energy;
	int position;

	IEnumerator UpdateEnergyBar()
	{
		// bars needs at least as many entries as the energy count, which can reach 10; bars that
		// are already active are skipped, so only newly gained points animate.
		for(int i =0;i<EnergyHandler.EnergyCount;i++)
		{
			if(!bars[i].activeSelf)
			{
				bars[i].SetActive(true);
				bars[i].GetComponent<Animator>().Play("EnergyBlipIn");
				yield return new WaitForSeconds(0.1f);
			}
			
		}

		yield return new WaitForSeconds(1f);
		// Instead of looping, the coroutine starts a fresh copy of itself on each cycle.
		StartCoroutine(UpdateEnergyBar());
		
	}


	public void ReduceEnergy()
	{
		StartCoroutine(EnergyReducer());
	}

	public IEnumerator EnergyReducer()

	{
		Debug.Log ("energy cost" + LevelData.getLevelEnergyCost());

		for(int i =0; i<LevelData.getLevelEnergyCost();i++){
			if(EnergyHandler.EnergyCount>0)
			{
				// The pre-decrement lowers the stored energy first and uses the new count as the
				// bar index, so at 7 energy bar 6 plays the blip.
				bars[--EnergyHandler.EnergyCount].GetComponent<Animator>().Play("EnergyBlip");
			}

			// The index is captured before the wait so that the bar hidden 0.5 seconds later is
			// the one that just blipped.
			int temp = EnergyHandler.EnergyCount;
			
			yield return new WaitForSeconds(0.5f);
			bars[temp].SetActive(false);

			
		}

		Debug.Log("remaining" + EnergyHandler.EnergyCount);

		print (LevelData.getLevelEnergyCost());
	}


	}
