/*
 * Runs a two-page tutorial built from four window objects: windows 0 and 1 make page 1, windows 2
 * and 3 make page 2, and each pair waits offscreen to the right at x 10 and 13.5. Start spawns the
 * windows and two hidden arrow buttons. The first Update gives the windows types 1 to 4 and calls
 * NextStep on each, once. SetWindow slides the requested pair in to x -3.5 and 3.5 and sends the
 * other pair away. ExitTutorial slides the current pair out left and sets a flag, and Update then
 * waits for the movement to end before clearing the game manager's tutorial flag and putting all
 * four windows back.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialManagerScript : MonoBehaviour {

	public GameObject gameManager;
	public GameObject player;
	public GameObject tutorialWindow;
	public GameObject arrowBtn;

	/// <summary>
	/// Starts at -1; this class only stores it and hands it out through GetSetStep.
	/// </summary>
	int step;
	FingerScript fingerScript;
	GameObject finger;
	GameManagerScript gameManagerScript;
	PlayerScript playerScript;
	GameObject leftArrowBtn;
	GameObject rightArrowBtn;
	/// <summary>
	/// Page 1 or 2, set by SetWindow; ExitTutorial reads it to choose which pair to send away.
	/// </summary>
	int currPage;
	/// <summary>
	/// Guards the one-time window setup in Update, which relies on Start having already filled
	/// tutorialWindows.
	/// </summary>
	bool init;
	bool isExitTutorial;


	/// <summary>
	/// Even indices are the left window of a pair and odd indices the right one.
	/// </summary>
	List<GameObject> tutorialWindows = new List<GameObject>(); 


	public int GetSetStep{
		set{ step = value; }
		get{ return step; }
	}
	
	public int GetSetCurrPage{
		set{ currPage = value; }
		get{ return currPage; }
	}


	void Start()
	{
		init = false;
		step = -1;
		currPage = 1;
		gameManagerScript = gameManager.GetComponent<GameManagerScript> ();
		playerScript = player.GetComponent<PlayerScript> ();

		for(int i = 0; i < 4; i++)
		{
			tutorialWindows.Add((GameObject) Instantiate(tutorialWindow, new Vector3(10, 0, 0), Quaternion.identity));
			// Instantiate already places every window at x 10, so this only moves the odd ones to
			// 13.5, which puts each pair's windows 3.5 apart offscreen.
			if(i%2 == 0)
			{
				tutorialWindows[i].transform.position = new Vector3(10, 0, 0);
			}
			else
			{
				tutorialWindows[i].transform.position = new Vector3(13.5f, 0, 0);
			}
		}
		


		// The two arrows sit at x -5 and 5, y -3, and stay invisible until SetWindow shows them.
		leftArrowBtn = (GameObject) Instantiate (arrowBtn, new Vector3 (-5, -3, 0), Quaternion.identity);

		rightArrowBtn = (GameObject) Instantiate (arrowBtn, new Vector3 (5, -3, 0), Quaternion.identity);

		leftArrowBtn.renderer.enabled = false;
		rightArrowBtn.renderer.enabled = false;

	}

	void Update()
	{
		if(!init)
		{
			tutorialWindows[0].GetComponent<TutorialWindowScript>().GetSetWindowType = 1;
			tutorialWindows[0].GetComponent<TutorialWindowScript>().NextStep();
			tutorialWindows[1].GetComponent<TutorialWindowScript>().GetSetWindowType = 2;
			tutorialWindows[1].GetComponent<TutorialWindowScript>().NextStep();

			tutorialWindows[2].GetComponent<TutorialWindowScript>().GetSetWindowType = 3;
			tutorialWindows[2].GetComponent<TutorialWindowScript>().NextStep();
			tutorialWindows[3].GetComponent<TutorialWindowScript>().GetSetWindowType = 4;
			tutorialWindows[3].GetComponent<TutorialWindowScript>().NextStep();

			init = true;
		}

		if(isExitTutorial)
		{
			// Only the left windows 0 and 2 are polled. Once neither is moving, the slide-out is
			// treated as done and the windows snap back to their start positions.
			if(!tutorialWindows[2].GetComponent<TutorialWindowScript>().GetSetIsMoving && !tutorialWindows[0].GetComponent<TutorialWindowScript>().GetSetIsMoving)
			{
				gameManagerScript.GetSetIsTutorial = false;
				isExitTutorial = false;
				
				for(int i = 0; i < 4; i++)
				{
					if(i%2 == 0)
					{
						tutorialWindows[i].transform.position = new Vector3(10, 0, 0);
					}
					else
					{
						tutorialWindows[i].transform.position = new Vector3(13.5f, 0, 0);
					}
				}
			}
		}

	}


	/// <summary>
	/// Handles window values 1 and 2 only; any other value still sets currPage and the arrow flags
	/// but moves nothing.
	/// </summary>
	public void SetWindow(int window)
	{
		leftArrowBtn.GetComponent<ArrowButtonScript>().GetSetLeftBtn = true;
		rightArrowBtn.GetComponent<ArrowButtonScript>().GetSetLeftBtn = false;
		currPage = window;
		switch(window)
		{
		case 1:	//left

			leftArrowBtn.renderer.enabled = true;
			rightArrowBtn.renderer.enabled = true;
			// A negative x scale mirrors the shared arrow sprite so that it points left.
			leftArrowBtn.transform.localScale = new Vector3(-1, 1, 1);
			Debug.Log("LEFT");
			// If page 2 is showing, it slides back right to its waiting spots, so it clears the
			// view as page 1 comes in.
			if(tutorialWindows[2].GetComponent<TutorialWindowScript>().GetSetIsShow == true)
			{
				Debug.Log("Leave first Page");

				tutorialWindows[2].GetComponent<TutorialWindowScript>().Move(new Vector3(10, 0, 0), 1.5f, true);
				tutorialWindows[3].GetComponent<TutorialWindowScript>().Move(new Vector3(13.5f, 0, 0), 1.5f, true);

				tutorialWindows[2].GetComponent<TutorialWindowScript>().GetSetIsShow = false;
				tutorialWindows[3].GetComponent<TutorialWindowScript>().GetSetIsShow = false;
			}
			
			
			// Each incoming window is tinted to alpha 0.3 before it slides in.
			tutorialWindows[0].renderer.material.color = new Color(1, 1 , 1, 0.3f);
			tutorialWindows[0].GetComponent<TutorialWindowScript>().Move(new Vector3(-3.5f, 0, 0), 1.5f, false);
			tutorialWindows[0].GetComponent<TutorialWindowScript>().GetSetIsShow = true;

			tutorialWindows[1].renderer.material.color = new Color(1, 1 , 1, 0.3f);
			tutorialWindows[1].GetComponent<TutorialWindowScript>().Move(new Vector3(3.5f, 0, 0), 1.5f, false);
			tutorialWindows[1].GetComponent<TutorialWindowScript>().GetSetIsShow = true;
			break;

		case 2: //right

			leftArrowBtn.renderer.enabled = true;
			rightArrowBtn.renderer.enabled = true;
			leftArrowBtn.transform.localScale = new Vector3(-1, 1, 1);
			Debug.Log("RIGHT");
			// If page 1 is showing, it leaves to the left at x -13 and -10, the same spots
			// ExitTutorial uses.
			if(tutorialWindows[0].GetComponent<TutorialWindowScript>().GetSetIsShow == true)
			{
				Debug.Log("Leave second Page");
				tutorialWindows[0].GetComponent<TutorialWindowScript>().Move(new Vector3(-13, 0, 0), 1.5f, true);
				tutorialWindows[1].GetComponent<TutorialWindowScript>().Move(new Vector3(-10, 0, 0), 1.5f, true);
				
				tutorialWindows[0].GetComponent<TutorialWindowScript>().GetSetIsShow = false;
				tutorialWindows[1].GetComponent<TutorialWindowScript>().GetSetIsShow = false;
			}

			tutorialWindows[2].renderer.material.color = new Color(1, 1 , 1, 0.3f);
			tutorialWindows[2].GetComponent<TutorialWindowScript>().Move(new Vector3(-3.5f, 0, 0), 1.5f, false);
			tutorialWindows[2].GetComponent<TutorialWindowScript>().GetSetIsShow = true;
			
			tutorialWindows[3].renderer.material.color = new Color(1, 1 , 1, 0.3f);
			tutorialWindows[3].GetComponent<TutorialWindowScript>().Move(new Vector3(3.5f, 0, 0), 1.5f, false);
			tutorialWindows[3].GetComponent<TutorialWindowScript>().GetSetIsShow = true;
			break;
		}
	}


	public void ExitTutorial()
	{
		// Setting this flag only starts the exit; Update finishes it once the windows stop moving.
		// If currPage is neither 1 nor 2, no window moves.
		isExitTutorial = true;
		switch(currPage)
		{
		case 1:

			tutorialWindows[0].GetComponent<TutorialWindowScript>().Move(new Vector3(-13, 0, 0), 1.5f, true);
			tutorialWindows[1].GetComponent<TutorialWindowScript>().Move(new Vector3(-10, 0, 0), 1.5f, true);
			
			tutorialWindows[0].GetComponent<TutorialWindowScript>().GetSetIsShow = false;
			tutorialWindows[1].GetComponent<TutorialWindowScript>().GetSetIsShow = false;
			break;

		case 2: //right

			tutorialWindows[2].GetComponent<TutorialWindowScript>().Move(new Vector3(-13, 0, 0), 1.5f, true);
			tutorialWindows[3].GetComponent<TutorialWindowScript>().Move(new Vector3(-10, 0, 0), 1.5f, true);
			
			tutorialWindows[2].GetComponent<TutorialWindowScript>().GetSetIsShow = false;
			tutorialWindows[3].GetComponent<TutorialWindowScript>().GetSetIsShow = false;
			break;
		}

		rightArrowBtn.renderer.enabled = false;
		leftArrowBtn.renderer.enabled = false;
	}


	/// <summary>
	/// Uses the same test as the exit check in Update: it is true while window 0 or window 2 is
	/// still moving.
	/// </summary>
	public bool IsTranslating()
	{
		return tutorialWindows[2].GetComponent<TutorialWindowScript> ().GetSetIsMoving || 
			tutorialWindows [0].GetComponent<TutorialWindowScript> ().GetSetIsMoving;
	}

}
