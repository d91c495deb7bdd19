/*
 * Component with empty lifecycle methods; its press handler returns on press-down and does nothing
 * on release.
 */
using UnityEngine;

[AddComponentMenu("Scripts/UI_MarkerPad")]
public class UI_MarkerPad : EnhancedMonobehaviour
{
	
	
	
	
	
	
	
	
	
	
	void										Awake					()
	{
		
		
	}
	
	void										Start					()
	{
	}
	

	void										Update					()
	{
	}
	
	void 										OnPress					(bool thisDown)
	{
		
		if (thisDown)																	return;
		
	}
}
