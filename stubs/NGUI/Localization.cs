// Stand-in for the NGUI plug-in: the localisation component. It holds its languages (text assets,
// one a language, named after it) and which of them is current; no strings are looked up.
using UnityEngine;

public class Localization : MonoBehaviour
{
	static Localization mInstance;

	/// <summary>The Localization that awoke while there was none; null once it is destroyed.</summary>
	public static Localization instance { get { return mInstance; } }

	public TextAsset[] languages;

	string mLanguage;

	void Awake()
	{
		if (mInstance == null) mInstance = this;
	}

	/// <summary>The first language until another is set; set only to the name of one of the languages.</summary>
	public string currentLanguage
	{
		get
		{
			if (mLanguage == null && languages != null)
			{
				foreach (TextAsset asset in languages)
				{
					if (asset != null) return mLanguage = asset.name;
				}
			}
			return mLanguage;
		}
		set
		{
			if (languages == null) return;
			foreach (TextAsset asset in languages)
			{
				if (asset != null && asset.name == value) mLanguage = value;
			}
		}
	}
}
