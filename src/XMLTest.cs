/*
 * On Start, parses the assigned TextAsset with XMLParser and logs the value at one fixed path.
 */
using UnityEngine;
using UnityEngine.UI;

public class XMLTest : MonoBehaviour
{
	public TextAsset t;

	private void Start()
	{
		XMLParser parser = new XMLParser();
		Debug.Log(parser.Parse(this.t.text).GetValue("dresses>0>e1>0>sx>0>_text"));
	}

	private void Update()
	{
	}
}
