/*
 * Spawns everything the player dodges. Once the game starts it builds a pool of 40 meteors and one
 * super meteor. On separate timers it then releases a pooled meteor each second, a new random
 * bonus every three seconds, and the super meteor every seven seconds while that one is idle.
 * Meteors return to the pool only through DeactivateMeteor, and DestroyAllMeteors, reached through
 * GameManagerScript, calls every meteor it created. A tutorial meteor is made separately and set
 * moving at tutorial step 4.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MeteorManagerScript : MonoBehaviour {
	
	public GameObject meteor;
	public GameObject meteorBonus;
	public GameObject player;
	public GameObject superMeteor;
	public GameObject bonus;
	public bool isRestart;
	public GameObject gameManager;
	
	private float timerCreateMeteor;
	private float timeCreateMeteor;
	private float timeForSuperMeteor = 7;
	private float timerForSuperMeteor;
	private bool isSuperMeteor;
	private GameManagerScript gameManagerScript;
	private float timeForBonus;
	private float timerForBonus;
	
	private GameObject superMeteorObject;
	
	private bool isTimeSlow;
	private bool isDoublePoints;
	
	private bool isInitObjects;
	
	private TutorialManagerScript tutorialManagerScript;
	private bool isInitTutorialMeteor;
	private GameObject tutorialMeteor;
	
	/// <summary>
	/// Clearing it from outside restarts the seven-second super meteor countdown.
	/// </summary>
	public bool SetIsSuperMeteor{set{isSuperMeteor=value;}}
	
	
	//Pool
	private List<GameObject> meteorActiveList = new List<GameObject>();
	/// <summary>
	/// Ready meteors wait here; the active list is never trimmed and holds every meteor created,
	/// including the tutorial one, so DestroyAllMeteors reaches them all.
	/// </summary>
	private Stack<GameObject> meteorInactiveList = new Stack<GameObject>();
	public List<GameObject> getMeteorList{get{return meteorActiveList;}}

	// Use this for initialization
	void Start () {
		
		gameManagerScript = gameManager.GetComponent<GameManagerScript>();
		
		timeForBonus = 3;
		
		timeCreateMeteor = 1;
		
		isTimeSlow=false;
		
		isInitObjects = false;
		
		tutorialManagerScript = GameObject.Find("TutorialManager").GetComponent<TutorialManagerScript>();
		
		isInitTutorialMeteor = false;
	}
	
	// Update is called once per frame
	void Update () {

		if(gameManagerScript.GetSetIsTutorial && !isInitTutorialMeteor)
		{
			isInitTutorialMeteor = true;
			tutorialMeteor = (GameObject)Instantiate(meteor, new Vector3(0, gameManagerScript.GetCameraSize.y + 1, 0), Quaternion.identity);
			tutorialMeteor.GetComponent<MeteorScript>().player = player;
			meteorActiveList.Add(tutorialMeteor);
		}
		
		// Runs every frame while the tutorial is at step 4, re-applying a straight downward speed
		// of 3.
		if(tutorialManagerScript.GetSetStep == 4)
		{
			tutorialMeteor.GetComponent<MeteorScript>().GetSetSpeed = new Vector2(0, -3f);
			tutorialMeteor.GetComponent<MeteorScript>().GetSetIsRun = true;
		}

		// Nothing below runs until the game starts, or after game over.
		if(isRestart || !gameManagerScript.GetSetIsStartGame)
			return;
		
		if(!isInitObjects)
		{
		//Init Meteors
		
			isInitObjects = true;
			
			for(int i = 0; i < 40; i++)
			{
				// Pooled meteors wait off to the side at x = 10 above the view until they are
				// popped.
				GameObject meteorCreated = (GameObject)Instantiate(meteor, new Vector3(10, gameManagerScript.GetCameraSize.y + 1, 0), Quaternion.identity);
				meteorInactiveList.Push(meteorCreated);
				meteorActiveList.Add(meteorCreated);
				meteorCreated.GetComponent<MeteorScript>().player = player;
			}
			
			superMeteorObject = (GameObject)Instantiate(superMeteor, new Vector3(Random.Range(-gameManagerScript.GetCameraSize.x + 1.7f, gameManagerScript.GetCameraSize.x - 1.7f), 10, 0), Quaternion.identity);
			superMeteorObject.GetComponent<SuperMeteorScript>().meteorManagerScript = gameObject;
		}
		
		if(!gameManagerScript.GetSetIsStartGame)
			return;
		
		float delta = Time.deltaTime;
		
		Debug.Log("DisactiveList count: " + meteorInactiveList.Count);
		
		timerCreateMeteor += delta;
		// The test is strictly greater than one second. With an empty pool the timer keeps
		// growing, so a meteor is released on the first frame one comes back.
		if(timerCreateMeteor > timeCreateMeteor && meteorInactiveList.Count > 0)
		{
			GameObject meteorCreated = meteorInactiveList.Pop();
			// Integer Range gives a whole x from -5 to 4; vertical speed lies between -1 and -5,
			// always downward.
			meteorCreated.transform.position = new Vector3(Random.Range(-5,5), gameManagerScript.GetCameraSize.y + 1, 0);
			meteorCreated.GetComponent<MeteorScript>().GetSetIsRun = true;
			meteorCreated.GetComponent<MeteorScript>().GetSetSpeed = new Vector2(Random.Range(-5.0f, 5.0f), Random.Range(-1.0f, -5.0f));
			
			timerCreateMeteor = 0;
		}
		
		if (timerForBonus> timeForBonus)
		{
			timerForBonus = 0;
			
			GameObject bonusCreated = (GameObject)Instantiate(bonus,new Vector3(Random.Range(-gameManagerScript.GetCameraSize.x + 1.7f, gameManagerScript.GetCameraSize.x - 1.7f), gameManagerScript.GetCameraSize.y + 2, 0), Quaternion.identity);
			System.Random rand = new System.Random();
			// Values 0 to 3 map in order onto Shield, DestroyAllObject, DoublePoints and TimeSlow.
			int randInt = rand.Next(0,4);
			bonusCreated.GetComponent<BonusScript>().SetType((BonusScript.BonusType)randInt);
			Debug.Log("Bonus Created type: " + (BonusScript.BonusType)randInt + ", randInt: "+ randInt);
			bonusCreated.GetComponent<BonusScript>().gameManager = gameManager;
		}
		else
		{
			// The frame that spawns a bonus adds no time, so the interval is slightly over three
			// seconds.
			timerForBonus+=delta;
		}
		
		if(!isSuperMeteor)
		{
			if(timerForSuperMeteor >= timeForSuperMeteor && !isSuperMeteor)
			{
				timerForSuperMeteor = 0;
				Debug.Log("SuperMeteor is Created!!!");
				
				superMeteorObject.transform.position = new Vector3(Random.Range(-gameManagerScript.GetCameraSize.x + 1.7f, gameManagerScript.GetCameraSize.x - 1.7f), gameManagerScript.GetCameraSize.y + 2, 0);
				
				isSuperMeteor = true;
				superMeteorObject.GetComponent<SuperMeteorScript>().GetSetIsActive = true;
			}
			else
				timerForSuperMeteor += delta;
		}
	}
	
	public void DestroyAllMeteors()
	{
		for(int i = 0; i < meteorActiveList.Count; i++)
		{
			meteorActiveList[i].GetComponent<MeteorScript>().DestroyMeteor(true);
		}
	}
	
	public void DeactivateMeteor(GameObject meteor)
	{
		meteorInactiveList.Push(meteor);
	}
}
