/*
 * Forwards paging and error-panel actions to OfflineEventsListsManager. It also shows or hides the
 * paging buttons by comparing the current range with the number of loaded event nodes in
 * GameDatas.instance.xmls.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class HandleOfflinePage : MonoBehaviour
{
	public GameObject nextButton;
	public GameObject previousButton;
	public static HandleOfflinePage instance;
	void Awake()
	{
		instance=this;
	}

	void Start () {
	
	}

	public void showEvents(int direction)
	{
		OfflineEventsListsManager.instance.loadEventDetails(direction);
	}
	/// <summary>
	/// With 25 nodes, a range of 20..25 hides nextButton because EndVal is at least the count. A
	/// StartVal of 0 or less hides both previous buttons. The final SetActive(false) leaves
	/// previousButton hidden in every case, so only the manager's prevButton follows StartVal.
	/// </summary>
	public void HandleButtonVisibility(int StartVal,int EndVal)
	{
		if(EndVal >=GameDatas.instance.xmls.Count)
		{
			nextButton.SetActive(false);
		}
		else
		{
			nextButton.SetActive(true);
		}
		if(StartVal <=0)
		{
			OfflineEventsListsManager.instance.prevButton.SetActive(false);
			previousButton.SetActive(false);
		}
		else
		{
			OfflineEventsListsManager.instance.prevButton.SetActive(true);
			previousButton.SetActive(true);
		}
		previousButton.SetActive(false);
	}
	public void displayOopsPanel()
	{
		OfflineEventsListsManager.instance.oopsPanel.SetActive(true);
	}
	/// <summary>
	/// Hiding the panel also rebuilds the offline contest buttons through the manager.
	/// </summary>
	public void hideOopsPanel()
	{
		OfflineEventsListsManager.instance.oopsPanel.SetActive(false);
		OfflineEventsListsManager.instance.addButtonToOfflineContest();
	}
}
