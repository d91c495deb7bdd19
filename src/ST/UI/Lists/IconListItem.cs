/*
 * A list entry that adds an icon sprite and a tinted background to the labelled ListItem: iconName
 * swaps the sprite and rescales it against constraints, and color tints the background.
 */
using UnityEngine;
using Lornedor;

namespace ST.UI.Lists
{
    [AddComponentMenu("ST/UI/Lists/Icon Item")]
    public class IconListItem : ListItem
    {
        public UISprite icon = null;
        public UIWidget background = null;
        public bool selected = false;
        private Color _color;

        public Vector2 constraints = new Vector2(60, 60);

        public string iconName
        {
            set
            {
                if (icon == null)
                    return;

                icon.spriteName = value;
                icon.MakePixelPerfect();
                // MakePixelPerfect resets the scale to the sprite's native size first. Constrain
                // then works on that scale with the constraints vector, 60 by 60 by default, and z
                // is kept at 1.
                Vector2 resizeDimensions = ((Vector2)icon.cachedTransform.localScale).Constrain(this.constraints);

                icon.cachedTransform.localScale = new Vector3(resizeDimensions.x, resizeDimensions.y, 1); 
            }
        }

        public Color color
        {
            get
            {
                return _color;
            }

            set
            {
                // Without a background the value is not stored, so the getter keeps returning the
                // previous color.
                if (background == null)
                    return;

                _color = value;
                background.color = _color;
            }
        }
    }
}
