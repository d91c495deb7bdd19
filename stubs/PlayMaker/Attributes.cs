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
		public readonly string category;

		public ActionCategoryAttribute(string category)
		{
			this.category = category;
		}

		public ActionCategoryAttribute(ActionCategory category)
		{
			this.category = category.ToString();
		}
	}

	public sealed class TooltipAttribute : Attribute
	{
		public readonly string text;

		public TooltipAttribute(string text)
		{
			this.text = text;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class UIHintAttribute : Attribute
	{
		public readonly UIHint hint;

		public UIHintAttribute(UIHint hint)
		{
			this.hint = hint;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RequiredFieldAttribute : Attribute
	{
	}
}
