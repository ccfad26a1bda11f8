using System.Text.Json;
using UnityEngine;

// Scoring table from Resources/OfflineScoring: ScoreArray[event][category slot][tier] lists the item ids
// of each tier, 9 full weight down to 0 (10 percent).
public class OfflineScoring
{
	static OfflineScoring _instance;
	public int[][][][] ScoreArray;

	public static OfflineScoring instance
	{
		get
		{
			if (_instance == null)
				_instance = new OfflineScoring();
			return _instance;
		}
	}

	OfflineScoring()
	{
		TextAsset table = (TextAsset)Resources.Load("OfflineScoring", typeof(TextAsset));
		ScoreArray = JsonSerializer.Deserialize<int[][][][]>(table.text);
	}
}
