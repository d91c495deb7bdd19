/*
 * Fills the popup list on this object with the names of the language assets Localization holds,
 * skipping null entries, and preselects the current language. Start then registers this object and
 * OnLanguageSelection by name as the popup's receiver, so a choice switches Localization's current
 * language when an instance exists.
 */
using UnityEngine;

/// <summary>
/// Sample script showing how easy it is to implement a standard language selection screen.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Language Selection")]
[RequireComponent(typeof(UIPopupList))]
public class LanguageSelection : MonoBehaviour
{
	UIPopupList mList;

	void Start ()
	{
		mList = GetComponent<UIPopupList>();
		UpdateList();
		mList.eventReceiver = gameObject;
		mList.functionName = "OnLanguageSelection";
	}

	void UpdateList ()
	{
		if (Localization.instance != null && Localization.instance.languages != null)
		{
			mList.items.Clear();

			for (int i = 0, imax = Localization.instance.languages.Length; i < imax; ++i)
			{
				TextAsset asset = Localization.instance.languages[i];

				if (asset != null)
				{
					mList.items.Add(asset.name);
				}
			}
			
			mList.selection = Localization.instance.currentLanguage;
		}
	}
	
	void OnLanguageSelection (string language)
	{
		if (Localization.instance != null)
		{
			Localization.instance.currentLanguage = language;
		}
	}
}
