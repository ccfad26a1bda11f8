/*
 * Keeps one scene-wide instance that swaps the single-player and multiplayer button sprites. In
 * one state it also moves their locked and unlocked panels to fixed anchored positions.
 */
using UnityEngine;
using UnityEngine.UI;

public class ModeSceneImageHandler : MonoBehaviour
{
	public static ModeSceneImageHandler instance;

	public Sprite[] singlePlayerImage;

	public Sprite[] MultiplayerImage;

	public Image singlePlayer;

	public Image multiPlayer;

	public GameObject singlePlayerLockedPanel;

	public GameObject singlePlayerUnlockedPanel;

	public GameObject multiPlayerLockedPanel;

	public GameObject multiPlayerUnlockedPanel;

	public GameObject singlePlayerText;

	public GameObject multiPlayerText;


	private void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
		else
		{
			// On a duplicate, only this component is destroyed and its GameObject stays in the
			// scene.
			Object.Destroy(this);
		}
	}

	public void FlipImage(bool isChanged)
	{
		if (isChanged)
		{
			// Index 1 of each sprite array is used for the changed state, and the four panels are
			// then placed at hard-set anchored positions.
			singlePlayer.sprite = singlePlayerImage[1];
			multiPlayer.sprite = MultiplayerImage[1];
			multiPlayerLockedPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(198f, -45f);
			multiPlayerUnlockedPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(221f, -63f);

			singlePlayerLockedPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(277.9f, -56f);
			singlePlayerUnlockedPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(-207f,-68f);
		}
		else
		{
			// Restores the index 0 sprites but leaves the panels wherever the other branch last
			// moved them.
			singlePlayer.sprite = singlePlayerImage[0];
			multiPlayer.sprite = MultiplayerImage[0];
		}
	}
}
