/*
 * Copies the session notes into a label, reading them every frame and writing to the label only
 * when the text has changed.
 */
using UnityEngine;

[AddComponentMenu("Scripts/UI_NotesDisplay")]
public class UI_NotesDisplay : MonoBehaviour
{
	
	public UILabel label;
	
	private string _text = string.Empty;
	
	void			Awake									()
	{
	}
	
	void			Start									()
	{
	}
	
	void			Update									()
	{
		this.text									= ST.Database.Session.Notes;
	}
	
	public string text 
	{ 
		set
		{
			if (_text == value)									return;
			_text										= value;
			if (label == null)									return;
			label.text									= _text;
		}
	}
}
