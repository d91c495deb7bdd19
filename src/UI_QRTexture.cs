/*
 * Shows QRScanner's live camera feed on a UITexture and turns it by the feed's rotation angle,
 * relative to the rotation captured in Awake.
 */
using UnityEngine;

[AddComponentMenu("Scripts/UI_QRTexture")]
public class UI_QRTexture : MonoBehaviour
{
	public UITexture					texture;
	
	Quaternion							baseRotation;
	
	void 								Awake							()
	{
		baseRotation					= transform.rotation;
	}
	
	void 								Start							()
	{
	}
	
	void 								Update							()
	{
		// Nothing is updated while no scanner exists, so the last texture stays assigned.
		if (QRScanner.IsActive() == false)										return;
		if (texture == null)													return;
		
		texture.mainTexture				= QRScanner.Texture();
		
		// An angle of zero restores the original rotation.
		if (QRScanner.Rotation() == 0)		{ transform.rotation = baseRotation;	return; }
		
		
		transform.rotation				= baseRotation * Quaternion.AngleAxis(QRScanner.Rotation(), Vector3.back);
		
		
	}

	
}
