/*
 * A selectable list entry whose text setter writes into its label and ignores the value when no
 * label is assigned.
 */
using UnityEngine;
using JALDATIX.UI.Lists;

namespace ST.UI.Lists
{
	[AddComponentMenu("ST/UI/Lists/Item")]
	public class ListItem : SelectItem
	{
		public UILabel label;

		public string text
		{
			set
			{
				if(label==null)
					return;
				label.text=value;
			}
		}
	}
}
