using UnityEngine;
using UnityEngine.UI;

// Puts the translation of key on the Text beside it, now and whenever the language changes.
public class TextLocalize : MonoBehaviour
{
	[SerializeField] string _key;

	public string key
	{
		get { return _key; }
		set
		{
			_key = value;
			Apply();
		}
	}

	void OnEnable()
	{
		TextLocalization.OnLocalize += Apply;
		Apply();
	}

	void OnDisable()
	{
		TextLocalization.OnLocalize -= Apply;
	}

	void Apply()
	{
		string text = TextLocalization.Get(_key);
		Text label = GetComponent<Text>();
		if (text != null && label != null)
			label.text = text;
	}
}
