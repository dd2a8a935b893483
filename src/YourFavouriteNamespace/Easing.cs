using UnityEngine;


namespace YourFavouriteNamespace
{
	/// <summary>
	/// Ease-in curves: t from 0 to 1 gives 0 to 1, slow at the start.
	/// </summary>
	public static class Easing {
		
		public static float EaseIn(float t, EasingType type)
		{
			switch(type)
			{
			case EasingType.Step:
				return t < 0.5f ? 0 : 1;
			case EasingType.Sine:
				return 1 - Mathf.Cos(t * Mathf.PI / 2);
			case EasingType.Quadratic:
				return Mathf.Pow(t, 2);
			case EasingType.Cubic:
				return Mathf.Pow(t, 3);
			case EasingType.Quartic:
				return Mathf.Pow(t, 4);
			case EasingType.Quintic:
				return Mathf.Pow(t, 5);
			default:
				return t;
			}
		}
	}

}
