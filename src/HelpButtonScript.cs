using UnityEngine;

public class HelpButtonScript : MonoBehaviour {
	
	public GameManagerScript gameManagerScript;

	// Use this for initialization
	void Start () {
		gameManagerScript = GameObject.Find("GameManager").GetComponent<GameManagerScript>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnMouseDown()
	{
		// The tutorial opens only from the start screen.
		if(!gameManagerScript.GetSetIsStartGame && !gameManagerScript.GetSetIsTutorial)
		{
			gameManagerScript.GetSetIsTutorial = true;
		}

	}
}
