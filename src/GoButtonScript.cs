/*
 * A tap starts the game from the title screen; after game over it instead sets a flag that the
 * parent GameManagerScript checks on mouse release to reload the scene.
 */
using UnityEngine;

public class GoButtonScript : MonoBehaviour 
{
	private bool RestartButtonClicked;
	public bool GetRestartButtonClicked{get{return RestartButtonClicked;}}
	private GameManagerScript gameManagerScript;
	// Use this for initialization
	void Start () 
	{
		gameManagerScript = GetComponentInParent<GameManagerScript>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnMouseDown()
	{
		if(!gameManagerScript.GetSetIsTutorial && !gameManagerScript.GetSetIsStartGame)
		{
			gameManagerScript.GetSetIsStartGame = true;
		}
		else if(gameManagerScript.isRestart)
		{
			RestartButtonClicked = true;
		}
	}
}
