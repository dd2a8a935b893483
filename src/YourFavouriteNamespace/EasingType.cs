/*
 * Easing curve kinds, numbered from Step at 0 to Quintic at 6.
 */
using UnityEngine;


namespace YourFavouriteNamespace
{
	public enum EasingType {
		
		Step = 0,
		Linear = 1,
		Sine = 2,
		Quadratic = 3,
		Cubic = 4,
		Quartic = 5,
		Quintic = 6
	}

}
