using System.Text.Json;
using UnityEngine;

// Scoring table from Resources/OnlineScoring: ScoreArray[event][category slot][tier] lists the item ids
// of each tier, 9 full weight down to 0 (10 percent).
public class OnlineScoring
{
	static OnlineScoring _instance;
	public int[][][][] ScoreArray;

	public static OnlineScoring instance
	{
		get
		{
			if (_instance == null)
				_instance = new OnlineScoring();
			return _instance;
		}
	}

	OnlineScoring()
	{
		TextAsset table = (TextAsset)Resources.Load("OnlineScoring", typeof(TextAsset));
		ScoreArray = JsonSerializer.Deserialize<int[][][][]>(table.text);
	}
}
