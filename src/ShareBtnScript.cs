using UnityEngine;

public class ShareBtnScript : MonoBehaviour 
{
	private bool buttonClicked;
	public bool GetButtonClicked{get{return buttonClicked;}}
	private GameManagerScript gameManagerScript;
	// Use this for initialization
	void Start () 
	{
		gameManagerScript = GetComponentInParent<GameManagerScript>();
	}
	
	void OnMouseDown()
	{
		// The button shows only on the game-over screen.
		if(gameManagerScript.isRestart)
		{
			buttonClicked = true;
		}
	}
}
