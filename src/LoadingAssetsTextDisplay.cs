/*
 * Cycles a text box through localized messages while the component is enabled. Start picks the
 * array for the stored language code and begins at a random index. It then schedules DisplayText
 * every seven seconds, and OnDisable cancels that schedule.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingAssetsTextDisplay : MonoBehaviour
{
	[SerializeField]
	public Text textBox;

	[SerializeField]
	public string[] textsEnglish;

	[SerializeField]
	public string[] textsFrench;

	[SerializeField]
	public string[] textsItalian;

	[SerializeField]
	public string[] textsSpanish;

	[SerializeField]
	public string[] textsPortuguese;

	[SerializeField]
	public string[] textsGerman;

	[SerializeField]
	public string[] textsIndonesian;

	private int iter;

	private string[] textsToDisplay;


	private void Start()
	{
		ChooseLanguage();
		iter = 0;
		// The integer overload of Random.Range excludes the upper bound, so with 5 texts the first
		// message shown is index 0 to 4.
		iter = Random.Range(0, textsToDisplay.Length);
		InvokeRepeating("DisplayText", 0.1f, 7.0f);
	}

	private void OnDisable()
	{
		CancelInvoke("DisplayText");
	}

	private void DisplayText()
	{
		// Wraps past the last entry, so with 3 texts and a start of 1 the order shown is 1, 2, 0,
		// 1, and so on.
		if (iter >= textsToDisplay.Length)
		{
			iter = 0;
		}

		if (textBox != null)
		{
			textBox.text = textsToDisplay[iter];
		}

		iter++;
	}

	private void ChooseLanguage()
	{
		// Codes 0 to 6 each select one language array, and any other value falls back to English.
		if (RALVENIXGameConstants.currentLanguage == 1)
		{
			textsToDisplay = textsFrench;
		}
		else if (RALVENIXGameConstants.currentLanguage == 0)
		{
			textsToDisplay = textsEnglish;
		}
		else if (RALVENIXGameConstants.currentLanguage == 5)
		{
			textsToDisplay = textsGerman;
		}
		else if (RALVENIXGameConstants.currentLanguage == 2)
		{
			textsToDisplay = textsItalian;
		}
		else if (RALVENIXGameConstants.currentLanguage == 3)
		{
			textsToDisplay = textsSpanish;
		}
		else if (RALVENIXGameConstants.currentLanguage == 4)
		{
			textsToDisplay = textsPortuguese;
		}
		else if (RALVENIXGameConstants.currentLanguage == 6)
		{
			textsToDisplay = textsIndonesian;
		}
		else
		{
			textsToDisplay = textsEnglish;
		}
	}

}
