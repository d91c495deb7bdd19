// Stand-in for the PlayMaker plug-in: the attributes (and their enums) that the actions under
// src/HutongGames put on their classes and fields. They only describe the actions to an editor.
using System;

namespace HutongGames.PlayMaker
{
	public enum ActionCategory
	{
		Application,
		Time,
	}

	public enum UIHint
	{
		Variable,
		TextArea,
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ActionCategoryAttribute : Attribute
	{
		public ActionCategoryAttribute(string category)
		{
		}

		public ActionCategoryAttribute(ActionCategory category)
		{
		}
	}

	public sealed class TooltipAttribute : Attribute
	{
		public TooltipAttribute(string text)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class UIHintAttribute : Attribute
	{
		public UIHintAttribute(UIHint hint)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RequiredFieldAttribute : Attribute
	{
	}
}
