/*
 * One clickable slot in a UI_Collection: it publishes its collectionIndex on onClickEvent when
 * clicked and can show a sprite fitted inside spriteConstraints.
 */
using UnityEngine;

[AddComponentMenu("Scripts/UI_Collection_Item")]
public class UI_Collection_Item : EnhancedMonobehaviour
{
	public int									collectionIndex;
	
	public Subscription							onClickEvent			= new Subscription();
	
	public UISprite								sprite					= null;


	public Vector2								spriteConstraints		= new Vector2(1, 1);
	
	void										Awake					()
	{
		
	}

	void										Start					()
	{
		
	}
	
	void										Update					()
	{
		
	}
	
	public
	void										SetSprite				(UIAtlas atlas, string spriteName)
	{
		sprite.atlas							= atlas;
		sprite.spriteName						= spriteName;
		
		// Made pixel-perfect first, so the fitting starts from the sprite's native size.
		sprite.MakePixelPerfect					();

		ConstrainSprite							();
	}

	/// <summary>
	/// Scales the sprite so its width equals spriteConstraints.x, then shrinks it further if the
	/// height exceeds spriteConstraints.y, keeping the aspect ratio. For example, 200x100 with
	/// constraints 100x40 becomes 100x50, then 80x40.
	/// </summary>
	void										ConstrainSprite			()
	{
		var		scale							= sprite.cachedTransform.localScale;
		
		var		ratio							= scale.x / spriteConstraints.x;
		
		scale.x									/= ratio;
		scale.y									/= ratio;
		
		if (scale.y > spriteConstraints.y)
		{
			float ratio2						= scale.y / spriteConstraints.y;
			scale.x								/= ratio2;
			scale.y								/= ratio2;
		}
		sprite.cachedTransform.localScale		= scale;
	}
	
	void										OnClick					()
	{
		onClickEvent							.Publish(collectionIndex);
	}
}
