using UnityEngine;

public class ArrowButtonScript : MonoBehaviour {
	
	private bool leftBtn;
	private TutorialManagerScript tutorialManagerScript;
	
	public bool GetSetLeftBtn
	{
		get{return leftBtn;}
		set{leftBtn = value;}
	}
	
	// Use this for initialization
	void Start () {
		tutorialManagerScript = GameObject.Find("TutorialManager").GetComponent<TutorialManagerScript>();
	}
	
	void OnMouseDown()
	{
		// Hidden arrows, and arrows tapped while the pages slide, do nothing.
		if(!renderer.enabled || tutorialManagerScript.IsTranslating())
			return;
		
		// Left goes back a page and right goes on; past either end the tutorial closes.
		if(leftBtn && tutorialManagerScript.GetSetCurrPage == 2)
		{
			tutorialManagerScript.SetWindow(1);
		}
		else if(!leftBtn && tutorialManagerScript.GetSetCurrPage == 1)
		{
			tutorialManagerScript.SetWindow(2);
		}
		else
		{
			tutorialManagerScript.ExitTutorial();
		}
	}
}
