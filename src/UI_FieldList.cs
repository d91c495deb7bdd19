using UnityEngine;														// Include needed header files

[AddComponentMenu("Scripts/UI_FieldList")]
public class UI_FieldList : MonoBehaviour
{

	public float 										sliderValue				= 0;
	public float										width					= 100;
	
	public GUIStyle										slider					= new GUIStyle();
	public GUIStyle										thumb					= new GUIStyle();
	
		// Use this for initialization
	void 												Awake					()
	{	
		
	}
	
	// Use this for initialization
	void 												Start					()
	{	
		
		
	}
	
	// Update is called once per frame
	void 											Update						()
	{	
		
	}
	
	
	
	void 											OnGUI						()
	{
		// Full-height slider along the right edge, width pixels wide. The top is 10 and the bottom
		// is 0.
		sliderValue		= GUI.VerticalSlider								(new Rect(Screen.width - width, 0, width, Screen.height), sliderValue, 10.0f, 0.0f, slider, thumb);
	}
}
