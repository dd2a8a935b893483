/*
 * Plays a looping animated tutorial inside a window that slides and fades. NextStep runs the next
 * step of the script picked by windowType, Update drives the window's slide and timed pauses, and
 * OnGUI draws that window's caption. A step advances when NextStep calls itself, when a Wait
 * expires in Update, or when an outside call arrives, such as TutorialPlayerScript finishing a
 * move. Scripts 1 to 3 end by resetting curStep to 0 and calling NextStep, so they replay from
 * step 1. Start must run before NextStep, because it looks up the child objects.
 */
using UnityEngine;

public class TutorialWindowScript : MonoBehaviour {
	
	/// <summary>
	/// Picks the script: 1 is tap-to-move, 2 is dash, 3 is bonus and 4 is credits. With the 0 set
	/// in Start, NextStep only counts steps.
	/// </summary>
	private int windowType;
	
	private GameObject fingerObject;
	private FingerScript fingerScript;
	private GameObject tutorialPlayerObject;
	private GameObject tutorialBonus;
	private GameObject tutorialMeteor;
	
	private GameObject newBlue;
	private GameObject newGreen;
	private GameObject newPurple;
	private GameObject newRama;
	private GameObject Torbetec;
	private GameObject Im;
	private GameObject Zenvenia;

	
	private bool isMoving;
	private float moveTimer;
	private float moveTime;
	
	private Vector3 startPos;
	private Vector3 destPos;
	
	
	
	private int curStep;
	private bool isPause;
	private float pauseTime;
	private float pauseTimer;
	
	private bool isShow;
	
	private bool credits;
	
	private GUIStyle textStyle;
	
	/// <summary>
	/// Copy of windowType taken when NextStep last ran. Changing windowType alters the caption only
	/// at the next step.
	/// </summary>
	private int curWindow;
	
	private int screen_width;
	private int screen_height;
	private Matrix4x4 TRSMatrix;
	
	private bool isHide;
	
	/// <summary>
	/// The layout size that OnGUI's rectangles are written in. Start scales it to fit the screen.
	/// </summary>
	private float native_width = 864f;
	private float native_height = 480f;
	
	// Use this for initialization
	void Start () {
		fingerObject = transform.FindChild ("Finger").gameObject;
		fingerScript = fingerObject.GetComponent<FingerScript> ();
		tutorialPlayerObject = transform.FindChild ("TutorialPlayer").gameObject;
		
		Im = transform.FindChild ("im").gameObject;
		Im.renderer.enabled = false;
		Torbetec = transform.FindChild ("Torbetec").gameObject;
		Torbetec.renderer.enabled = false;
		Zenvenia = transform.FindChild ("Zenvenia").gameObject;
		Zenvenia.renderer.enabled = false;
		
		//Setiing up new bonuses
		
		tutorialBonus = transform.FindChild ("TutorialBonus").gameObject;
		newRama = transform.FindChild ("NewRama").gameObject;
		tutorialBonus.renderer.enabled = false;
		
		//Setting up new objects
		
		newBlue = transform.FindChild ("NewBlue").gameObject;
		newGreen = transform.FindChild ("NewGreen").gameObject;
		newPurple = transform.FindChild ("NewPurlp").gameObject;
		
		newBlue.renderer.enabled = false;
		newGreen.renderer.enabled = false;
		newPurple.renderer.enabled = false;
		
		isMoving = false;
		
		moveTime = 1.5f;
		moveTimer = 0f;
		startPos = transform.position;
		
		windowType = 0;
		
		curStep = 0;
		
		textStyle = new GUIStyle ();
		textStyle.fontSize = 16;
		textStyle.alignment = TextAnchor.UpperRight;
		textStyle.clipping = TextClipping.Overflow;
		textStyle.normal.textColor = Color.white;
		textStyle.alignment = TextAnchor.MiddleCenter;
		textStyle.font = (Font)Resources.Load ("zeroes one");
		
		screen_width = Screen.width;
		screen_height = Screen.height;
		float scaleX = screen_width / native_width;
		float scaleY = screen_height / native_height;
		// If the screen is wider than 864:480 (1.8), the height scale is used so the layout fits.
		// For 1920x1080 (ratio 1.78) scaleX is 2.222, so the height becomes 1066.7 and is offset
		// by 6.7 on y. The screen size is read once here.
		float scale = (float)screen_width / screen_height > native_width / native_height ? scaleY : scaleX;
		TRSMatrix = Matrix4x4.TRS (new Vector3 ((screen_width - native_width * scale) / 2f, (screen_height - native_height * scale) / 2f, 0), Quaternion.identity, new Vector3 (scale, scale, 1));
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if (isMoving) {
			
			moveTimer += Time.deltaTime;	
			
			if (moveTimer >= moveTime) {
				isMoving = false;
				moveTimer = 0;
				// Snaps exactly onto destPos once the time has run out.
				transform.position = destPos;
				
				
			} else {
				float t = moveTimer/moveTime;
				transform.position = new Vector3(destPos.x * t + startPos.x * (1- t), destPos.y * t + startPos.y * (1- t), 0);
				if(isHide){
					// Alpha follows t: falling when hiding, rising when showing.
					renderer.material.color = new Color(1, 1, 1, 1-t);
				}else{
					renderer.material.color = new Color(1, 1, 1, t);
				}
			}

		}
		
		if (isPause) {
			
			// Checked before adding time, so the pause lasts slightly longer than pauseTime.
			// NextStep is then called from Update.
			if(pauseTimer > pauseTime){
				isPause = false;
				pauseTimer = 0;
				NextStep();
			}else{
				pauseTimer += Time.deltaTime;
				
			}
			
		}
		
	}
	
	public void Move (Vector3 destPos, float time, bool isHide) {
		
		// Works in world position, unlike TutorialPlayerScript's local position.
		startPos = transform.position;
		this.destPos = destPos;
		moveTime = time;
		isMoving = true;
		this.isHide = isHide;
		
	}
	
	
	public void Wait (float pauseTime) {
		
		isPause = true;
		this.pauseTime = pauseTime;
		
		
	}
	
	public int GetSetWindowType{	
		
		get{return windowType;}
		set{windowType = value;}
		
	}
	
	/// <summary>
	/// Getting drops z through Vector2. Setting stores z as 0.
	/// </summary>
	public Vector2 GetSetDestPos{
		
		get{return destPos;}
		set{destPos = value;}
		
	}
	
	public bool GetSetIsShow{
		
		get{return isShow;}
		set{isShow = value;}
		
	}
	
	/// <summary>
	/// Setting this false stops the slide where it is. OnGUI shows text only while it is false.
	/// </summary>
	public bool GetSetIsMoving{
		
		get{return isMoving;}
		set{isMoving = value;}
		
	}
	
	public void NextStep () {
		
		// Incremented before the switch, so the first call runs step 1.
		curStep++;
		curWindow = windowType;
		
		switch (windowType) {
			
			//move
		case 1:
			
			switch(curStep){
				
			case 1:
				
				tutorialPlayerObject.transform.localPosition = new Vector3(-1.7f, -0.84f, -2);
				// Nothing in this method moves past this step, so the next NextStep call has to
				// come from outside.
				fingerScript.Move(new Vector3(1.27f, 1f, -3),1.5f, true);
				break;
				
			case 2:
				
				//manual animation
				fingerScript.GetSetAnimId = 2;
				// Recursing runs step 3 in the same frame.
				NextStep();
				
				break;
				
			case 3:
				
				// Passing withNextStep true makes the player call NextStep when it arrives, which
				// gives step 4.
				tutorialPlayerObject.GetComponent<TutorialPlayerScript>().Move(new Vector3(1.26f, 1.03f, -2), 1.5f, true);
				break;
				
			case 4:
				
				// Update calls NextStep after 0.4 s, which gives step 5.
				Wait(.4f);
				break;
				
			case 5:
				
				// Resetting before recursing makes that call run step 1 again.
				curStep = 0;
				
				tutorialPlayerObject.transform.localPosition = new Vector3(-1.7f, -0.84f, -2);
				fingerObject.transform.localPosition = new Vector3(3.1f, 2.1f, -1);
				fingerScript.GetSetAnimId = 1;
				NextStep();
				break;
				
			}
			
			break;
			
			//dash or dodge
		case 2:
			
			switch(curStep){
				
			case 1:
				tutorialPlayerObject.transform.localPosition = new Vector3(-1.7f, 0f, -2);
				fingerObject.transform.localPosition = new Vector3(-0.3f, 1.2f, -1);
				fingerScript.Move(new Vector3(-1.2f, 0f, -1),1.5f, true);
				
				break;
			case 2:
				
				fingerScript.GetSetAnimId = 2;
				NextStep();
				
				break;
				
			
				
			case 3:
				
				fingerScript.Move(new Vector3(1.2f, 0f, -2),1.5f, true);
				// This player move does not advance the step.
				tutorialPlayerObject.GetComponent<TutorialPlayerScript>().Move(new Vector3(1.7f, 0f, -2), 1.5f, false);
				
				newBlue.renderer.enabled = true;
				newGreen.renderer.enabled = true;
				newPurple.renderer.enabled = true;
				
				break;
				
			case 4:
				
				fingerScript.GetSetAnimId = 1;
				fingerScript.Move(new Vector3(2f, 1.2f, -1),1.5f, true);
				break;
				
			case 5:
				
				curStep = 0;
				tutorialPlayerObject.transform.localPosition = new Vector3(-1.7f, 0f, -2);
				fingerObject.transform.localPosition = new Vector3(-0.3f, 1.2f, -1);
				
				fingerScript.GetSetAnimId = 1;
				newBlue.renderer.enabled = false;
				newGreen.renderer.enabled = false;
				newPurple.renderer.enabled = false;
				
				NextStep();
				
				break;
				
			}
			
			break;
			
			//Bonus
			
		case 3:
			
			switch(curStep){
				
			case 1:
				tutorialBonus.renderer.enabled = true;
				tutorialPlayerObject.transform.localPosition = new Vector3(0, 0f, -2);
				fingerScript.transform.localPosition = new Vector3(1.26f, 2.2f, -4);
				fingerScript.Move(new Vector3(0, 0, -4),1.5f, true);
				break;
			case 2:
				fingerScript.GetSetAnimId = 2;
				tutorialBonus.renderer.enabled = false;
				// Step 3 follows after 1.4 s.
				Wait(1.4f);
				break;
				

			case 3:
				
				curStep = 0;
				tutorialPlayerObject.transform.localPosition = new Vector3(0, 0f, -2);
				fingerScript.transform.localPosition = new Vector3(1.26f, 2.2f, -4);
				fingerScript.GetSetAnimId = 1;
				NextStep();
				
				break;
				
            }
			
			break;
			
			// Has no step switch: each call hides the player and finger and shows the credit
			// objects, and nothing advances further.
			case 4:
			tutorialPlayerObject.renderer.enabled = false;
			fingerObject.renderer.enabled = false;
			Im.renderer.enabled = true;
			Torbetec.renderer.enabled = true;
			Zenvenia.renderer.enabled = true;
			break;
			
		}
		
		
	}
	
	public void OnGUI () {
		
		GUI.matrix = TRSMatrix;
		
		// Text appears only while shown and not sliding.
		if (isShow && !isMoving) {
			
			switch (curWindow) {
				
			case 1:
				// The 30-wide rectangle is in 864x480 space. With Overflow clipping and
				// MiddleCenter, the text is drawn centred on it.
				GUI.Label(new Rect(185, 300, 30, 100), "Tap anywhere\nin the screen to\nmove the craft", textStyle);
				break;
				
			case 2:
				GUI.Label(new Rect(650, 300, 30, 100), "Swipe to make a dash.", textStyle);
				break;
				
			case 3:
				GUI.Label(new Rect(185, 300, 30, 100), "Tap the craft\nto use the bonus, or\nto make shield disappear.", textStyle);
				break;
				
			case 4:
				GUI.Label(new Rect(650, 170, 30, 100), "Credits:\nSollaLor team\nMusic by mr.harlow\n http://www.music.example/\nsongs/1000001\n\n We thank our parrents and\nclose ones for being there\nfor us,\nand\n you player\nfor playing our game.", textStyle);
				break;
				
			}
			
		}
		
	}
	
}
