// Stand-in for NiobiumStudios Daily Rewards: the world-clock answer read with JsonUtility, and the rewards screen whose canvas the scripts switch on and off.
using System;
using UnityEngine;

namespace NiobiumStudios
{
	[Serializable]
	public class WorldClock
	{
		public string currentDateTime;
	}

	public class DailyRewardsInterface : MonoBehaviour
	{
		public Component canvas;
	}
}
