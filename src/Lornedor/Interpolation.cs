using UnityEngine;
using System;

namespace Lornedor
{
	/// <summary>
	/// An easing curve. Evaluate01 clamps its input to 0..1 and always gives 0 at 0 and 1 at 1, so a
	/// tween starts and ends on its points whatever the curve.
	/// </summary>
	[Serializable]
	public class Interpolation
	{
		public enum Type
		{
			Linear,
			EaseIn,
			EaseOut,
			EaseInOut,
		}

		public Type type = Type.Linear;

		public Interpolation()
		{
		}

		public Interpolation(Type type)
		{
			this.type = type;
		}

		/// <summary>
		/// The curves are quadratic: EaseIn gives 0.25 at 0.5, EaseOut 0.75, and EaseInOut is EaseIn
		/// for the first half and EaseOut for the second, so it gives 0.5 at 0.5.
		/// </summary>
		public float Evaluate01(float t)
		{
			t = Mathf.Clamp01(t);

			switch(type)
			{
			case Type.EaseIn:
				return t * t;

			case Type.EaseOut:
				return 1f - (1f - t) * (1f - t);

			case Type.EaseInOut:
				if(t < 0.5f)
					return 2f * t * t;

				return 1f - 2f * (1f - t) * (1f - t);
			}

			return t;
		}
	}
}
