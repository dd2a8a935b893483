using UnityEngine;

/// <summary>
/// The tutorial's finger: moves like the tutorial craft, and shows the plain finger (1) or the tap (2).
/// </summary>
public class FingerScript : TutorialPlayerScript {
	
	private int animId;
	
	public int GetSetAnimId
	{
		get{return animId;}
		set
		{
			animId = value;
			GetComponent<Animator>().SetBool("Tap", animId == 2);
		}
	}
}
