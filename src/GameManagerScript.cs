/*
 * Holds the central game state: it moves between title, tutorial, play and game-over, draws the
 * score or the game-over text with IMGUI, and times the double-points and time-slow bonuses. Other
 * scripts drive it through its properties and methods: the buttons set GetSetIsStartGame and
 * GetSetIsTutorial, RestartTheGame flags the end and also stops the meteor manager, and bonuses
 * call DestroyAllObjects, DoublePoints and TimeSlow. GetCameraSize is filled in Start and is the
 * play area that spawners and pickups measure against, so Start must run before they read it.
 */
using UnityEngine;

public class GameManagerScript : MonoBehaviour {

	public GameObject myCamera;
	public GameObject meteorManager;
	public GameObject tutorialManager;
	public int myScore;
	public bool isRestart;
	
	private float pauseTime;
	
	private int maxScore;
	private Animator anim;
	
	private GUIStyle myScoreStyle;
	private GUIStyle restartTextStyle;
	/// <summary>
	/// Maps the 864 by 480 layout used in OnGUI onto the real screen, and is built once in Start.
	/// </summary>
	public Matrix4x4 TRSMatrix;
	private int screen_width, screen_height;
	private float native_width = 864;
	private float native_height = 480;
	
	private Vector2 cameraSize;
	private bool isDoublePoints;
	/// <summary>
	/// Bonus lengths in seconds; the matching timers count up in Update and reset to zero when the
	/// bonus ends.
	/// </summary>
	private float timeDoublePoints = 5;
	private float timerDoublePoints;
	
	private bool isTimeSlow;
	private float timeTimeSlow = 5;
	private float timerTimeSlow;
	
	private GoButtonScript restartClickScript;
	private ShareBtnScript shareBtnScript;
	
	private int frames;
	private bool isDestroyAllMeteor;
	private bool isStartGame;
	private bool isTutorial;
	
	private FingerScript fingerScript;
	private bool isTutorialStart;
	
	private GameObject shareBtn;
	
	public Vector2 GetCameraSize{get{return cameraSize;}}
	public float GetTimerTimeSlow{get{return timerTimeSlow;}}
	public float GetTimeTimeSlow{get{return timeTimeSlow;}}
	public float GetTimeDoublePoints{get{return timeDoublePoints;}}
	public float GetTimerDoublePoints{get{return timerDoublePoints;}}
	public bool GetIsTimeSlow{get{return isTimeSlow;}}
	public bool GetIsDoublePoints{get{return isDoublePoints;}}
	public bool GetIsDestroyAllObject{get{return isDestroyAllMeteor;}}
	public bool GetSetIsStartGame
	{
		get{return isStartGame;}
		set
		{
			// The assigned value is ignored: any set starts the game and hides the title and menu
			// buttons, whose colliders would otherwise catch taps meant for the ship.
			isStartGame = true;
			GameObject.Find("GoButton").renderer.enabled = false;
			GameObject.Find("GoButton").collider2D.enabled = false;
			GameObject.Find("HelpButton").renderer.enabled = false;
			GameObject.Find("HelpButton").collider2D.enabled = false;
			GameObject.Find("GameTitle").renderer.enabled = false;
		}
	}
	public bool GetSetIsTutorial
	{
		get{return isTutorial;}
		set
		{
			isTutorial = value;
			// Hiding only turns off renderers; the buttons' colliders stay enabled during the
			// tutorial.
			if(isTutorial)
			{
				GameObject.Find("GoButton").renderer.enabled = false;
				GameObject.Find("HelpButton").renderer.enabled = false;
				GameObject.Find("GameTitle").renderer.enabled = false;
				tutorialManager.GetComponent<TutorialManagerScript>().SetWindow(1);
				Debug.Log("IS Tutorial" + isTutorial);
			}
			else
			{
				GameObject.Find("GoButton").renderer.enabled = true;
				GameObject.Find("HelpButton").renderer.enabled = true;
				GameObject.Find("GameTitle").renderer.enabled = true;
				Debug.Log("IS Tutorial" + isTutorial);
			}
		}
	}
	
	// Use this for initialization
	void Start () {
		restartClickScript = GetComponentInChildren<GoButtonScript>();
		shareBtnScript = GetComponentInChildren<ShareBtnScript>();
		
		anim = GetComponent<Animator>();
		
		Application.targetFrameRate = 60;
		
		screen_width = Screen.width;
		screen_height = Screen.height;
		
		myScoreStyle = new GUIStyle();
		myScoreStyle.fontSize = 40;
		myScoreStyle.alignment = TextAnchor.LowerRight;
		myScoreStyle.clipping = TextClipping.Overflow;
		myScoreStyle.normal.textColor = Color.white;
		myScoreStyle.font = (Font) Resources.Load("zeroes one");
		
		restartTextStyle = new GUIStyle();
		restartTextStyle.fontSize = 40;
		restartTextStyle.alignment = TextAnchor.LowerRight;
		restartTextStyle.clipping = TextClipping.Overflow;
		restartTextStyle.normal.textColor = Color.white;
		restartTextStyle.alignment = TextAnchor.MiddleCenter;
		restartTextStyle.font = (Font) Resources.Load("zeroes one");
		
		//TRSMatrix will contain the translation, rotation, scaling data
		float width_ratio = screen_width/native_width;
		float height_ratio = screen_height/native_height;
		float ratio;
		// Picks one uniform scale that fits the whole native area and centres it, with bars on the
		// longer side. For 1920 by 1080 the aspect 1.78 is below 1.8, so ratio = 1920/864 ≈ 2.22,
		// the used height is about 1067 and the y offset is about 6.7 pixels.
		if((float)screen_width/screen_height > native_width/native_height)
			ratio = height_ratio;
		else
			ratio = width_ratio;
		
		TRSMatrix = Matrix4x4.TRS(new Vector3((screen_width - native_width*ratio)/2, (screen_height - native_height*ratio)/2, 0.0f), 
			Quaternion.identity, new Vector3(ratio,ratio,1));
		
		if(PlayerPrefs.HasKey("MaxScore"))
		{
			maxScore = PlayerPrefs.GetInt("MaxScore");
		}
		
		renderer.enabled = false;
		GameObject mainCamera = GameObject.Find("Main Camera");
		float cameraHeight = mainCamera.GetComponent<Camera>().orthographicSize;
		// Width is derived as a fixed 16:10 of the orthographic half-height, not from the screen;
		// size 5 gives (8, 5).
		float cameraWidth = cameraHeight * 16.0f/10.0f;
		cameraSize = new Vector2(cameraWidth, cameraHeight);

		
		isDoublePoints = false;
		isTimeSlow=false;
		isStartGame=false;
		isTutorial=false;
		isTutorialStart = false;
		
		shareBtn = GameObject.Find("ShareBtn");
		shareBtn.renderer.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(Input.GetKey(KeyCode.Escape))
		{
			Application.Quit(); //Exit
			// Returning skips the rest of the frame's logic once quitting is requested.
			return;
		}
		
		frames++;	
		
		
		Vector3 accel = Input.acceleration;
		// The camera shifts by a tenth of device tilt, so (0.5, -0.2) puts it at (0.05, -0.02);
		// readings of 3 or more on either axis leave it where it was.
		if(Mathf.Abs(accel.x) < 3 && Mathf.Abs(accel.y) < 3)
		{
			myCamera.transform.position = new Vector3(accel.x/10,accel.y/10, myCamera.transform.position.z);
		}
		
		/* RESTART */
		if(isRestart)
		{
			if(Input.GetMouseButtonUp(0) && restartClickScript.GetRestartButtonClicked)
			{
				// Reloading the current scene resets every script through its Start, which is how
				// a new game begins.
				Application.LoadLevel(Application.loadedLevel);
			}
			if(Input.GetMouseButtonUp(0) && shareBtnScript.GetButtonClicked)
			{
				Debug.Log("ShareBtn is clicked");
			}
		}
		
		if(isDoublePoints)
		{
			timerDoublePoints += Time.deltaTime;
			// deltaTime is added before comparing, so the bonus ends on the first frame its total
			// reaches 5 seconds.
			if(timerDoublePoints >= timeDoublePoints)
			{
				timerDoublePoints = 0;
				DoublePoints(false);
			}
		}
		
		if(isTimeSlow)
		{
			timerTimeSlow += Time.deltaTime;
			if(timerTimeSlow >= timeTimeSlow)
			{
				timerTimeSlow = 0;
				TimeSlow(false);
			}
		}
	}

	
	void OnGUI()
	{
		
		GUI.matrix = TRSMatrix;
		
		// OnGUI can run several times per frame, so the button changes and the PlayerPrefs write
		// below repeat on each call.
		if(!isRestart)
		{
			if(isStartGame)
			{
				GUI.color = new Color(1f,1f,1f);
				GUI.Label(new Rect(800,0,64,33), "Score: " + myScore.ToString(), myScoreStyle);
			}
		}
		else
		{
			if(shareBtnScript.GetButtonClicked)
			{
				GetComponentInChildren<GoButtonScript>().renderer.enabled = false;
				GetComponentInChildren<GoButtonScript>().gameObject.collider2D.enabled = false;
				
				GetComponentInChildren<ShareBtnScript>().renderer.enabled = false;
			}
			else
			{
				GetComponentInChildren<GoButtonScript>().collider2D.enabled = true;
				GetComponentInChildren<ShareBtnScript>().gameObject.renderer.enabled = true;
				GetComponentInChildren<GoButtonScript>().renderer.enabled = true;
				GetComponentInChildren<HelpButtonScript>().renderer.enabled = false;
				GetComponentInChildren<HelpButtonScript>().gameObject.collider2D.enabled = false;
				GameObject.Find("GoButton").transform.position = new Vector3(0,-1.2f,-1);
				// maxScore keeps the value loaded in Start, so a new record is shown and saved
				// again on every call while it stands.
				if(maxScore < myScore)
				{
					GUI.Label(new Rect(400,150,64,33), "GameOver\nYour Score: " + myScore.ToString() +  "\nMax Score: Your!!! Our congratulation\nPress tap to restart the game:)", restartTextStyle);
					PlayerPrefs.SetInt("MaxScore", myScore);
				}
				else
				{
					GUI.Label(new Rect(400,150,64,33), "GameOver\nYour Score: " + myScore.ToString() + "\nMax Score: " + maxScore + "\nPress tap to restart the game:)", restartTextStyle);
				}
				
			}
		}
	}
	
	public void RestartTheGame()
	{
		
		// This also stops the meteor manager's Update from spawning, because that Update returns
		// early while its own isRestart is set.
		isRestart = true;
		meteorManager.GetComponent<MeteorManagerScript>().isRestart = true;
		shareBtn.renderer.enabled = true;
	}
	
	public void DestroyAllObjects()
	{
		meteorManager.GetComponent<MeteorManagerScript>().DestroyAllMeteors();
		isDestroyAllMeteor = true;
	}
	
	public void DoublePoints(bool activate)
	{
		isDoublePoints = activate;
	}
	
	public void TimeSlow(bool activate)
	{
		isTimeSlow = activate;
	}
}
