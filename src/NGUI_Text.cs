/*
 * Base for label scripts; textValue reads empty and ignores writes while label is unset.
 */
using UnityEngine;

public abstract class NGUI_Text : EnhancedMonobehaviour {
	public UILabel label;
	
	protected string textValue {
		get {
			if ( label == null ) return string.Empty;
			return label.text;
		}
		
		set {
			if ( label == null ) return;
			label.text = value;
		}
	}
}
