using UnityEngine;
using System;

public class EnergyHandler : MonoBehaviour 
{
		private static int energyCount;
		public static int EnergyCount
		{
				get
				{
						// Energy reads as full, 10, when nothing is stored.
						energyCount = PlayerPrefs.GetInt("Energy", 10);
						return energyCount;
				}

				set
				{
						// Stored energy stays within 0 to 10; e.g. setting 12 stores 10.
						energyCount = Mathf.Clamp(value, 0, 10);
						PlayerPrefs.SetInt("Energy", energyCount);

						if (EnergyCount < 10)
						{
						}
				}
				}

		int temp;

		// Use this for initialization
		void Start ()
		{
				// With no saved timestamp, the countdown starts from now.
				lastEnergy = PlayerPrefsX.GetLong("LastEnergy", System.DateTime.Now.ToBinary());

				InvokeRepeating ("EnergyUpdate", 0f, 1f);

		}


		private System.DateTime currentDate;
		private System.DateTime oldDate;
		private long lastEnergy;
		private int totalSeconds;
		/// <summary>
		/// Time since the last timer reset, refreshed every second and read by EnergyUpdate for its
		/// countdown.
		/// </summary>
		public static TimeSpan difference;


		// Update is called once per frame
		void Update ()
		{
		}


		void EnergyUpdate ()
		{
				currentDate = System.DateTime.Now;


				System.DateTime oldDate = System.DateTime.FromBinary(lastEnergy);


				difference = currentDate.Subtract(oldDate);

				// Once energy_timer_value seconds pass, the saved timestamp is reset to now and one energy comes back, up to 10.
				if (difference.TotalSeconds >= GameData.energy_timer_value) {
						PlayerPrefsX.SetLong("LastEnergy", System.DateTime.Now.ToBinary());
						lastEnergy = PlayerPrefsX.GetLong("LastEnergy", System.DateTime.Now.ToBinary());
						PlayerPrefs.SetInt("Energy", energyCount);
						if (EnergyCount < 10) {
								EnergyCount++;
						}
				}
		}

}
