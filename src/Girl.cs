/*
 * Holds one model's per-round data: its theme, component scores and a fixed 20-slot outfit whose
 * slots the constructor fills with new Item(-1, string.Empty), so no slot is null.
 */
using UnityEngine;

public class Girl {

	public int modelNumber;
	public string theme;
	public bool isComplete;
	public int intendedTheme;
	public float score;
	public float timeFraction;
	public float dressScore;
	public float accScore;
	public float shoesScore;
	public float jewelScore;
	public float hairScore;
	public float eyesScore;
	public float lipsScore;
	public float timeScore;
	public Item[] clothes = new Item[20];

	public Girl()
	{
		for (int i = 0; i < 20; i++) {
			clothes[i] = new Item(-1, string.Empty);
		}
	}
}
