/*
 * Lays out scrolling lists of buttons inside a UI content container by hand. Each path sizes the
 * container from an item count times a fixed row height. It then places items in a grid of
 * columnCount columns by writing each RectTransform's offsetMin and offsetMax from the container's
 * rect. loadHeaders instantiates one button per item for several modes, alignButton rebuilds the
 * style-event list in sorted order, and expandContainer with loadStyleDiaryLevel grows the
 * container and reparents pooled buttons for a page of indices. The rowRectTransform and
 * containerRectTransform fields carry sizes between calls, so loadStyleDiaryLevel depends on an
 * earlier call having set them.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ScrollerClass : MonoBehaviour
{
	public static ScrollerClass instance;

	public int itemCount = 100;

	public int columnCount = 1;

	private float tempPosition;

	private Vector2 newOffsetMin;

	private Vector2 newOffsetMax;

	public RectTransform rowRectTransform;

	// Reference to the Content's RectTransform component
	public RectTransform containerRectTransform;

	public string mode;

	public GameObject loadMorePrefab;

	public GameObject loadPrevPrefab;

	private void Awake()
	{
		instance = this;

		string[] array = new string[150];
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = string.Empty;
		}
	}

	public void alignButtons(GameObject contentHolder, GameObject eventHeaderPrefab, int totalItem, string mode)
	{
		// A coroutine runs synchronously until its first yield, and loadHeaders yields only at its
		// end, so the list is fully built here. In styleEvent mode, alignButton then destroys
		// those children and rebuilds them in sorted order.
		StartCoroutine(loadHeaders(contentHolder, eventHeaderPrefab, totalItem, mode));
		if (mode == "styleEvent")
		{
			alignButton(contentHolder, eventHeaderPrefab);
		}
	}

	public void expandContainer(GameObject contentHolder, GameObject eventHeaderPrefab, int startIndex, int endIndex)
	{
		rowRectTransform = eventHeaderPrefab.GetComponent<RectTransform>();
		containerRectTransform = contentHolder.GetComponent<RectTransform>();
		float width = containerRectTransform.rect.width / columnCount;
		float ratio = width / rowRectTransform.rect.width;
		float height = rowRectTransform.rect.height * ratio;
		int itemCountLoop = (endIndex - startIndex);

		// The fixed row height replaces the prefab-derived one: startIndex 0 and endIndex 15 give
		// 680 × 15 + 20 = 10220, so the offsets become −5110 and +5110.
		height = 680f;

		float scrollHeight = ((height * itemCountLoop) + 20f);
		// Symmetric offsets of half the scroll height add scrollHeight to the container's span
		// between its vertical anchors.
		containerRectTransform.offsetMin = new Vector2(containerRectTransform.offsetMin.x, -scrollHeight / 2);
		containerRectTransform.offsetMax = new Vector2(containerRectTransform.offsetMax.x, scrollHeight / 2);
		// x is taken from the offsetMin just written, and y places the list at a fixed starting
		// scroll position.
		containerRectTransform.anchoredPosition = new Vector2(containerRectTransform.offsetMin.x, -739.0f);
	}

	public void handleStyleDiaryPage(GameObject contentHolder, GameObject eventHeaderPrefab, int startIndex, int endIndex)
	{
		StartCoroutine(loadStyleDiaryLevel(contentHolder, eventHeaderPrefab, startIndex, endIndex));
	}

	IEnumerator loadStyleDiaryLevel(GameObject contentHolder, GameObject eventHeaderPrefab, int startIndex, int endIndex)
	{
		mode = mode;
		// Uses containerRectTransform, rowRectTransform and columnCount as left by an earlier
		// expandContainer, loadHeaders or alignButton call.
		float width = containerRectTransform.rect.width / columnCount;
		float ratio = width / rowRectTransform.rect.width;
		float height = rowRectTransform.rect.height * ratio;

		height = 680f;

		int rowCount = 0;
		for (int i = startIndex; i < endIndex; i++)
		{
			// rowCount starts from zero for each page, so the first item of the page is counted as
			// row 1.
			if (i % columnCount == 0)
			{
				rowCount++;
			}

			if (GameDatas.instance.onlineContest)
			{
				// Buttons come from a 15-slot pool indexed by i % 15, so indices 3, 18 and 33
				// share slot 3. Each use reactivates, reparents and reinitializes the slot for the
				// new index.
				OnlineEventsListsManager.instance.PrefabPool[(i % 15)].SetActive(true);
				GameObject butt = OnlineEventsListsManager.instance.PrefabPool[(i % 15)].gameObject;
				// Assigning parent directly keeps the world position; the offsets written below
				// then set the final placement.
				butt.transform.parent = contentHolder.transform;
				StyleEventUtility style_button = butt.GetComponent<StyleEventUtility>();
				style_button.initObject(GameDatas.instance.xmls[i].ChildNodes, i);

				Button button = butt.GetComponentInChildren<Button>();

				// The child Button is renamed to the item index, so the index can be read back
				// from its name.
				button.name = i.ToString();

				RectTransform rectTransform = butt.GetComponent<RectTransform>();


				// Column by column
				float x = -containerRectTransform.rect.width / 2 + width * (i % columnCount);
				// Row by row
				float y = containerRectTransform.rect.height / 2 - height * rowCount;

				// Shifts by the page start, so items keep their absolute slot. With one column,
				// startIndex 15 and i = 15, rowCount is 1 and y_temp = H/2 − 680 − 15 × 680 = H/2
				// − 16 × 680, the same slot item 15 gets when counting from zero.
				float y_temp = y - (startIndex * 680);

				rectTransform.offsetMin = new Vector2(x, y_temp);

				// offsetMax is offsetMin plus one cell, so each button covers a width × height
				// rectangle.
				x = rectTransform.offsetMin.x + width;
				y = rectTransform.offsetMin.y + height;
				rectTransform.offsetMax = new Vector2(x, y);


				Vector2 sizeDelta = rectTransform.sizeDelta;

				float orgX = rectTransform.sizeDelta.x;
				float orgY = rectTransform.sizeDelta.y;
				float res = rectTransform.sizeDelta.x / rectTransform.sizeDelta.y;
			
			}
			else
			{
				// The offline path uses the offline manager's pool and initializes by index only,
				// without XML child nodes.
				OfflineEventsListsManager.instance.PrefabPool[(i % 15)].SetActive(true);
				GameObject butt = OfflineEventsListsManager.instance.PrefabPool[(i % 15)].gameObject;
				butt.transform.parent = contentHolder.transform;
				EventButtonUtility button_handler = butt.GetComponent<EventButtonUtility>();
				button_handler.initObject(i);

				Button button = butt.GetComponentInChildren<Button>();

				button.name = i.ToString();

				RectTransform rectTransform = butt.GetComponent<RectTransform>();


				// Column by column
				float x = -containerRectTransform.rect.width / 2 + width * (i % columnCount);
				// Row by row
				float y = containerRectTransform.rect.height / 2 - height * rowCount;

				float y_temp = y - (startIndex * 680);

				rectTransform.offsetMin = new Vector2(x, y_temp);

				x = rectTransform.offsetMin.x + width;
				y = rectTransform.offsetMin.y + height;
				rectTransform.offsetMax = new Vector2(x, y);


				Vector2 sizeDelta = rectTransform.sizeDelta;

				float orgX = rectTransform.sizeDelta.x;
				float orgY = rectTransform.sizeDelta.y;
				float res = rectTransform.sizeDelta.x / rectTransform.sizeDelta.y;
			
			}
		}
		yield return true;
	}

	public void alignButton(GameObject contentHolder, GameObject eventHeaderPrefab)
	{
		// Sorted by the value string, not numerically, so for example "10" comes before "9".
		List<KeyValuePair<int, string>> sortedList = GameDatas.instance.playedEventSort.OrderBy(kv => kv.Value).ToList();
		foreach(Transform child in contentHolder.transform)
		{
			// Destroy is deferred to the end of the frame, so the old children still exist while
			// the new ones are added.
			GameObject.Destroy(child.gameObject);
		}
		int rowCount = 0;
		MainMenuScript.instance.eventsList = new List<GameObject>();
		foreach (KeyValuePair<int, string> keyValuePair in sortedList)
		{
			itemCount = sortedList.Count;
			rowRectTransform = eventHeaderPrefab.GetComponent<RectTransform>();
			containerRectTransform = contentHolder.GetComponent<RectTransform>();
			float width = containerRectTransform.rect.width / columnCount;
			float ratio = width / rowRectTransform.rect.width;
			float height = rowRectTransform.rect.height * ratio;

			height = 670f;

			// The count rounds up only when itemCount is odd, which matches ceiling division for
			// two columns: 7 items in 2 columns give 3 + 1 = 4 rows.
			int rowCount1 = itemCount / columnCount;
			if (itemCount % 2 == 1)
			{
				rowCount1++;
			}
			float scrollHeight = height * ((rowCount1 - 1));

			// Phones get one row less of scroll height than there are rows; other devices use 680
			// per row for every row, so 4 rows give 2720.
			if (DeviceSize.isPhone())
			{
				scrollHeight = height * ((rowCount1 - 1));
			}
			else
			{
				height = 680f;
				scrollHeight = height * (rowCount1);
			}

			containerRectTransform.offsetMin = new Vector2(containerRectTransform.offsetMin.x, -scrollHeight / 2);
			containerRectTransform.offsetMax = new Vector2(containerRectTransform.offsetMax.x, scrollHeight / 2);
			containerRectTransform.anchoredPosition = new Vector2(containerRectTransform.offsetMin.x, -670f);
			// Items are placed by their position in the sorted list; a new row starts at each
			// item that takes the first column.
			int position = sortedList.IndexOf(keyValuePair);
			if (position % columnCount == 0)
			{
				rowCount++;
			}

			GameObject butt = Instantiate(eventHeaderPrefab, contentHolder.transform);
			// Child node 13 is parsed with Convert.ToInt32, which throws on non-numeric text. Only
			// positive ids get initialized and added to eventsList, but a button is placed either
			// way.
			string values1 = GameDatas.instance.xmls[keyValuePair.Key].ChildNodes.Item(13).InnerText.Trim();
			int eventId1 = System.Convert.ToInt32(values1);

			if (eventId1 > 0)
			{
				StyleEventUtility style_button = butt.GetComponent<StyleEventUtility>();
				MainMenuScript.instance.eventsList.Add(butt);
				style_button.initObject(GameDatas.instance.xmls[keyValuePair.Key].ChildNodes, keyValuePair.Key);

			}


			Button button = butt.GetComponentInChildren<Button>();

			// Named by the dictionary key, which is the index into xmls, not by the sorted
			// position.
			button.name = keyValuePair.Key.ToString();

			RectTransform rectTransform = butt.GetComponent<RectTransform>();

			// Column by column
			float x = -containerRectTransform.rect.width / 2 + width * (position % columnCount);
			// Row by row
			float y = containerRectTransform.rect.height / 2 - height * rowCount;
			// With a container height of 3000 and 670-high rows, the second row's bottom edge sits
			// at 1500 − 1340 = 160.
			rectTransform.offsetMin = new Vector2(x, y);

			x = rectTransform.offsetMin.x + width;
			y = rectTransform.offsetMin.y + height;
			rectTransform.offsetMax = new Vector2(x, y);


			Vector2 sizeDelta = rectTransform.sizeDelta;

			float orgX = rectTransform.sizeDelta.x;
			float orgY = rectTransform.sizeDelta.y;
			float res = rectTransform.sizeDelta.x / rectTransform.sizeDelta.y;
		}
	}

	IEnumerator loadHeaders(GameObject contentHolder, GameObject eventHeaderPrefab, int totalItem, string mode)
	{
		// Stores the mode on the instance, while the rest of this method reads the parameter.
		this.mode = mode;
		foreach (Transform child in contentHolder.transform)
		{
			GameObject.Destroy(child.gameObject);
		}

		itemCount = totalItem;
		rowRectTransform = eventHeaderPrefab.GetComponent<RectTransform>();
		containerRectTransform = contentHolder.GetComponent<RectTransform>();
		float width = containerRectTransform.rect.width / columnCount;
		float ratio = width / rowRectTransform.rect.width;
		float height = rowRectTransform.rect.height * ratio;
		// The prefab-derived height is always replaced by a per-mode constant, and non-phone
		// devices and styleDiary replace it again with 680 below.
		if (mode == "winnerList")
		{
			height = 480f;
		}
		else if (mode == "styleEvent")
		{
			height = 670f;
		}
		else if (mode == "voting")
		{
			height = 739f;
		}
		else if (mode == "winner")
		{
			height = 450f;
		}
		else
		{
			height = 670f;
		}

		int rowCount = itemCount / columnCount;
		if (itemCount % 2 == 1)
		{
			rowCount++;
		}
		float scrollHeight = height * ((rowCount - 1));

		// Non-phones and styleDiary get 680-high rows and one full row of scroll height per row.
		// On phones in other modes the container is one row shorter, so voting with 10 items in 2
		// columns gives 5 rows and 739 × 4 = 2956.
		if (!DeviceSize.isPhone() || mode == "styleDiary")
		{
			height = 680f;
			scrollHeight = height * (rowCount);
		}
		else
		{
			scrollHeight = height * ((rowCount - 1));
		}

		containerRectTransform.offsetMin = new Vector2(containerRectTransform.offsetMin.x, -scrollHeight / 2);
		containerRectTransform.offsetMax = new Vector2(containerRectTransform.offsetMax.x, scrollHeight / 2);

		if(mode=="styleDiary"){
			containerRectTransform.anchoredPosition = new Vector2(containerRectTransform.offsetMin.x, -739.0f);
		}
		else if (mode == "styleEvent")
		{
			containerRectTransform.anchoredPosition = new Vector2(containerRectTransform.offsetMin.x, -739.0f);
		}
		else if (mode == "winner")
		{
			containerRectTransform.anchoredPosition = new Vector2(containerRectTransform.offsetMin.x, -350.0f);
		}
		else
		{
			containerRectTransform.anchoredPosition = new Vector2(containerRectTransform.offsetMin.x, -500.0f);
		}

		int rowCountTemp = 0;
		// Replaced on every call, so it holds only the positive-id buttons from the latest build.
		MainMenuScript.instance.eventsList = new List<GameObject>();
		for (int i = 0; i < itemCount; i++)
		{
			if (i % columnCount == 0)
			{
				rowCountTemp++;
			}

			GameObject butt = Instantiate(eventHeaderPrefab, contentHolder.transform);

			if (mode == "styleDiary")
			{
				EventButtonUtility button_handler = butt.GetComponent<EventButtonUtility>();
				button_handler.initObject(i);
			}
			else if (mode == "styleEvent")
			{
				// styleEvent reads the id from child node 13 and voting reads it from node 2;
				// non-positive ids leave the button uninitialized but still placed.
				string values = GameDatas.instance.xmls[i].ChildNodes.Item(13).InnerText.Trim();
				int eventId = System.Convert.ToInt32(values);

				if (eventId > 0)
				{
					StyleEventUtility style_button = butt.GetComponent<StyleEventUtility>();
					MainMenuScript.instance.eventsList.Add(butt);

					style_button.initObject(GameDatas.instance.xmls[i].ChildNodes, i);

				}
			}
			else if (mode == "voting")
			{
				string values = GameDatas.instance.xmls[i].ChildNodes.Item(2).InnerText.Trim();
				int eventId = System.Convert.ToInt32(values);

				if (eventId > 0)
				{
					VoteButtonUtility style_button = butt.GetComponent<VoteButtonUtility>();
					MainMenuScript.instance.eventsList.Add(butt);

					style_button.initVoteEvents(GameDatas.instance.xmls[i].ChildNodes);

				}
			}
			else if (mode == "winner")
			{
				WinnerButtonUtility style_button = butt.GetComponent<WinnerButtonUtility>();

				style_button.initPastEvents(GameDatas.instance.xmls[i].ChildNodes);
			}
			else if (mode == "winnerList")
			{
				ResultButtonUtility result_button = butt.GetComponent<ResultButtonUtility>();
				// winnerList indexes resultXML rather than xmls, so totalItem must not exceed that
				// list's length.
				result_button.initWinner(GameDatas.instance.resultXML[i].ChildNodes);
			}

			Button button = butt.GetComponentInChildren<Button>();

			button.name = i.ToString();

			RectTransform rectTransform = butt.GetComponent<RectTransform>();

			// Column by column
			float x = -containerRectTransform.rect.width / 2 + width * (i % columnCount);
			// Row by row
			float y = containerRectTransform.rect.height / 2 - height * rowCountTemp;
			// rowCountTemp is 1 for the first row, so relative to the anchors the first row spans
			// from H/2 − height up to H/2.
			rectTransform.offsetMin = new Vector2(x, y);

			x = rectTransform.offsetMin.x + width;
			y = rectTransform.offsetMin.y + height;
			rectTransform.offsetMax = new Vector2(x, y);

			Vector2 sizeDelta = rectTransform.sizeDelta;

			float orgX = rectTransform.sizeDelta.x;
			float orgY = rectTransform.sizeDelta.y;
			float res = rectTransform.sizeDelta.x / rectTransform.sizeDelta.y;
		}
		// This is the only yield and it comes after all the work, so the whole layout finishes
		// inside the StartCoroutine call.
		yield return true;
	}
}
