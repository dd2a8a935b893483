/*
 * Moves a falling meteor each frame while it is marked running, and sizes two child bubbles that
 * show the slow-time and double-points bonuses read from the game manager. It awards score either
 * when the meteor passes below the camera or when a super meteor destroys it. The trigger callback
 * measures the player's distance, which raises the reward from 10 to 30 to 128 points, spawns the
 * matching word object, and on contact hands the meteor to the player script. Score is added
 * straight to the game manager's myScore field. Start must run before Update, the trigger callback
 * or Restart, because it caches the animator, both managers and both children.
 */
using UnityEngine;
using System;

public class MeteorScript : MonoBehaviour 
{
	public GameObject player;
	public GameObject points;
	public GameObject superwords;

	/// <summary>
	/// Set by the distance checks in OnTriggerStay2D and read when scoring, where isBonus128 wins
	/// over isBonus30; only Restart clears them.
	/// </summary>
	private bool isBonus30, isBonus128;

	private Animator anim;
	/// <summary>
	/// Once true, movement, bubble updates, trigger checks and bottom-edge scoring all stop until
	/// Restart clears it.
	/// </summary>
	private bool isDestroy;

	/// <summary>
	/// Word objects for the 30 and 128 bonuses, kept so the smaller word can be removed when the
	/// larger one appears, and so perfect can be removed on contact.
	/// </summary>
	private GameObject soClose, perfect;

	private GameManagerScript gameManagerScript;
	private MeteorManagerScript meteorManagerScript;
	private Vector3 startPos;
	/// <summary>
	/// normalSpeed is the last value given to GetSetSpeed, slowSpeed is a quarter of it, and
	/// curSpeed is whichever of the two Update picked for the current bonus state.
	/// </summary>
	private Vector2 normalSpeed, curSpeed, slowSpeed;
	/// <summary>
	/// Copied each frame from the game manager while the meteor is alive, so bottom-edge scoring
	/// uses the state from the frame before isDestroy was set.
	/// </summary>
	private bool isDoublePoints;

	/// <summary>
	/// Resolved from child 0 and child 1 in Start, so the slow-time bubble must be the first child
	/// and the double-points bubble the second.
	/// </summary>
	private Animator meteorBonusTimeSlowAnimator;
	private GameObject meteorBonusTimeSlowObject;
	private Animator meteorBonusDoublePointsAnimator;
	private GameObject meteorBonusDoublePointsObject;
	private bool isTimeSlow;

	/// <summary>
	/// Update does nothing while this is false; Start and DestroyMeteorObject set it false, and
	/// only GetSetIsRun can set it true.
	/// </summary>
	private bool isRun;

	/// <summary>
	/// Setting a speed resets both current and normal speed and derives the slow speed, so (4, -2)
	/// gives slowSpeed (1, -0.5); during a slow bonus curSpeed stays normal until the next running
	/// Update selects slowSpeed again.
	/// </summary>
	public Vector2 GetSetSpeed
	{
		get
		{
			return curSpeed;
		}
		set
		{
			curSpeed = normalSpeed = value;
			slowSpeed = normalSpeed / 4f;
		}
	}

	public bool GetSetIsRun
	{
		get
		{
			return isRun;
		}
		set
		{
			isRun = value;
		}
	}

	// Use this for initialization
	void Start () 
	{
		anim = GetComponent<Animator> ();
		// Objects named "GameManager" and "MeteorManager" must exist in the scene, or these
		// lookups fail when the meteor starts.
		gameManagerScript = GameObject.Find ("GameManager").GetComponent <GameManagerScript> ();
		meteorManagerScript = GameObject.Find ("MeteorManager").GetComponent<MeteorManagerScript> ();
		meteorBonusTimeSlowAnimator = transform.GetChild (0).GetComponent <Animator>();
		meteorBonusTimeSlowObject = transform.GetChild (0).gameObject;
		meteorBonusDoublePointsAnimator = transform.GetChild (1).GetComponent <Animator>();
		meteorBonusDoublePointsObject = transform.GetChild (1).gameObject;
		isRun = false;
	}

	void Update() 
	{
		if (!isRun) return;
		// The meteor has passed once its y is more than one unit below -GetCameraSize.y; this
		// block runs every frame while it stays there, but isDestroy limits the score to once.
		if (transform.position.y < -gameManagerScript.GetCameraSize.y - 1) 
		{
			anim.SetBool ("isDestroy", true);
			meteorBonusTimeSlowAnimator.SetBool ("TimeSlow", false);
			meteorBonusDoublePointsAnimator.SetBool ("DoublePoints", false);
			meteorBonusTimeSlowObject.renderer.enabled = false;
			meteorBonusDoublePointsObject.renderer.enabled = false;
			// During a restart the meteor is marked destroyed without awarding any score.
			if (gameManagerScript.isRestart) 
			{
				isDestroy = true;
			}
			if (!isDestroy && !gameManagerScript.isRestart) 
			{
				isDestroy = true;

				Debug.Log ("Create Object");

				// The reward is 128 before 30 before 10, doubled with an extra x2 marker when
				// isDoublePoints is set; for example isBonus30 with double points spawns plus30
				// and x2 and adds 60.
				GameObject obj = (GameObject) Instantiate (points, transform.position, Quaternion.identity);
				GameObject objDouble = null;
				if (isDoublePoints) {
					objDouble = (GameObject)Instantiate (points, transform.position, Quaternion.identity);
				}
				if (isBonus128) {
					obj.GetComponent<PointsScript> ().SetPointType (PointsScript.PointsType.plus128);
					if (!isDoublePoints) {
						gameManagerScript.myScore += 128;
					} else {
						objDouble.GetComponent<PointsScript> ().SetPointType (PointsScript.PointsType.x2);
						gameManagerScript.myScore += 128 * 2;
					}
				} else if (isBonus30) {
					obj.GetComponent<PointsScript> ().SetPointType (PointsScript.PointsType.plus30);
					if (!isDoublePoints) {
						gameManagerScript.myScore += 30;
					} else {
						gameManagerScript.myScore += 30 * 2;
						objDouble.GetComponent<PointsScript> ().SetPointType (PointsScript.PointsType.x2);
					}
				} else {
					obj.GetComponent<PointsScript> ().SetPointType (PointsScript.PointsType.plus10);
					if (!isDoublePoints) {
						gameManagerScript.myScore += 10;
					} else {
						objDouble.GetComponent<PointsScript> ().SetPointType (PointsScript.PointsType.x2);
						gameManagerScript.myScore += 10 * 2;
					}
				}
			}

			// Pins the meteor just above the threshold and clears its horizontal speed; with
			// isDestroy set, Going no longer moves it.
			transform.position = new Vector3(transform.position.x, -gameManagerScript.GetCameraSize.y + 0.63f, transform.position.z);
			curSpeed.x = 0f;
		}

		// Picks one of four states (both bonuses, slow only, double only, none), setting speed,
		// the double-points flag and the visibility, size and offset of each bubble.
		if (!isDestroy)
		{
			if (gameManagerScript.GetIsTimeSlow)
			{
				if (gameManagerScript.GetIsDoublePoints) // slow and double
				{
					meteorBonusTimeSlowObject.renderer.enabled = true;
					// The ratio is timer over duration and the bubble scale is one minus it,
					// halved when both bubbles are shown; timer 3 of 10 gives 0.7, or 0.35 when
					// shared, with the two bubbles offset diagonally.
					float sizeBubble = gameManagerScript.GetTimerTimeSlow / gameManagerScript.GetTimeTimeSlow;
					meteorBonusTimeSlowAnimator.SetBool("TimeSlow", true);
					curSpeed = slowSpeed;
					meteorBonusTimeSlowObject.transform.localScale = new Vector3((1f - sizeBubble) * 0.5f,
					                                                           (1f - sizeBubble) * 0.5f, 
					                                                           meteorBonusTimeSlowObject.transform.localScale.z);
					meteorBonusTimeSlowObject.transform.localPosition = new Vector3 (0.2f,
					                                                                -0.2f,
					                                                                -2f);

					meteorBonusDoublePointsObject.renderer.enabled = true;
					sizeBubble = gameManagerScript.GetTimerDoublePoints / gameManagerScript.GetTimeDoublePoints;
					meteorBonusDoublePointsAnimator.SetBool("DoublePoints", true);
					isDoublePoints = true;
					meteorBonusDoublePointsObject.transform.localScale = new Vector3((1f - sizeBubble) * 0.5f,
					                                                           (1f - sizeBubble) * 0.5f, 
					                                                           meteorBonusDoublePointsObject.transform.localScale.z);
					meteorBonusDoublePointsObject.transform.localPosition = new Vector3 (-0.2f,
					                                                                0.2f,
					                                                                -2f);
				}
				else //only slow
				{
					// With only the slow bonus, one centred bubble uses the full unhalved scale,
					// and the double-points bubble and flag are cleared.
					meteorBonusTimeSlowObject.renderer.enabled = true;
					meteorBonusTimeSlowObject.transform.localPosition = new Vector3 (0f,
					                                                                0f,
					                                                                -2f);
					float sizeBubble = gameManagerScript.GetTimerTimeSlow / gameManagerScript.GetTimeTimeSlow;
					meteorBonusTimeSlowAnimator.SetBool("TimeSlow", true);
					meteorBonusDoublePointsAnimator.SetBool("DoublePoints", false);
					meteorBonusDoublePointsObject.renderer.enabled = false;
					isDoublePoints = false;
					curSpeed = slowSpeed;
					meteorBonusTimeSlowObject.transform.localScale = new Vector3(1f - sizeBubble,
					                                                           1f - sizeBubble, 
					                                                           meteorBonusTimeSlowObject.transform.localScale.z);
				}
			}
			else if (gameManagerScript.GetIsDoublePoints)
			{
				if (gameManagerScript.GetIsTimeSlow) 
				{
					meteorBonusTimeSlowObject.renderer.enabled = true;
					float sizeBubble = gameManagerScript.GetTimerTimeSlow / gameManagerScript.GetTimeTimeSlow;
					meteorBonusTimeSlowAnimator.SetBool("TimeSlow", true);
					curSpeed = slowSpeed;
					meteorBonusTimeSlowObject.transform.localScale = new Vector3((1f - sizeBubble) * 0.5f,
					                                                            (1f - sizeBubble) * 0.5f, 
					                                                            meteorBonusTimeSlowObject.transform.localScale.z);
					meteorBonusTimeSlowObject.transform.localPosition = new Vector3 (0.2f,
					                                                                 -0.2f,
					                                                                 -2f);
					
					meteorBonusDoublePointsObject.renderer.enabled = true;
					sizeBubble = gameManagerScript.GetTimerDoublePoints / gameManagerScript.GetTimeDoublePoints;
					meteorBonusDoublePointsAnimator.SetBool("DoublePoints", true);
					isDoublePoints = true;
					meteorBonusDoublePointsObject.transform.localScale = new Vector3((1f - sizeBubble) * 0.5f,
					                                                                 (1f - sizeBubble) * 0.5f, 
					                                                                 meteorBonusDoublePointsObject.transform.localScale.z);
					meteorBonusDoublePointsAnimator.transform.localPosition = new Vector3 (-0.2f,
					                                                                 0.2f,
					                                                                 -2f);
				}
				else
				{
					// With only double points, the meteor keeps normal speed and the single
					// centred bubble uses the full scale.
					meteorBonusDoublePointsObject.transform.localPosition = new Vector3 (0f,
					                                                                 0f,
					                                                                 -2f);
					meteorBonusDoublePointsObject.renderer.enabled = true;
					float sizeBubble = gameManagerScript.GetTimerDoublePoints / gameManagerScript.GetTimeDoublePoints;
					meteorBonusDoublePointsAnimator.SetBool("DoublePoints", true);
					meteorBonusTimeSlowAnimator.SetBool("TimeSlow", false);
					isDoublePoints = true;
					curSpeed = normalSpeed;
					meteorBonusDoublePointsObject.transform.localScale = new Vector3(1f - sizeBubble,
						                                                                 1f - sizeBubble, 
						                                                                 meteorBonusDoublePointsObject.transform.localScale.z);
				}
			}
			else
			{
				// With no bonus, both bubbles are hidden and restored to scale 1 at the centre,
				// ready for the next bonus.
				meteorBonusDoublePointsObject.transform.localPosition = new Vector3 (0f,
				                                                                     0f,
				                                                                     -2f);
				meteorBonusTimeSlowObject.transform.localPosition = new Vector3 (0f,
				                                                                 0f,
				                                                                 -2f);
				meteorBonusDoublePointsObject.renderer.enabled = false;
				meteorBonusTimeSlowObject.renderer.enabled = false;

				curSpeed = normalSpeed;
				isDoublePoints = false;
				meteorBonusDoublePointsObject.transform.localScale = new Vector3(1f,
				                                                                 1f, 
				                                                                 1f);
				meteorBonusTimeSlowObject.transform.localScale = new Vector3(1f,
				                                                             1f, 
				                                                             1f);
			}
		}

		if (!isDestroy) 
		{
			// Going adds curSpeed times the frame time to the position, so the speed is in units
			// per second.
			Going (curSpeed);
		}
	}

	/// <summary>
	/// Restarts the meteor one unit above the top at an integer x from -5 to 4 (the int Range
	/// excludes its maximum). It gets a horizontal speed between -5 and 5 and a downward vertical
	/// speed between -1 and -5. Both bubble renderers are re-enabled, and the next running Update
	/// hides or shows them for the bonus state.
	/// </summary>
	void Restart () 
	{
		Debug.Log ("MeteorDestroy");

		transform.position = new Vector3(UnityEngine.Random.Range(-5, 5), gameManagerScript.GetCameraSize.y + 1f, 0f);
		
		isBonus30 = false;
		isBonus128 = false;

		anim.SetBool ("isDestroy", false);
		anim.SetBool ("destroyAnim", false);
		meteorBonusDoublePointsAnimator.SetBool ("DoublePoints", false);
		meteorBonusTimeSlowAnimator.SetBool ("TimeSlow", false);
		isTimeSlow = false;
		isDoublePoints = false;
		isDestroy = false;

		GetSetSpeed = new Vector2 (UnityEngine.Random.Range (-5f, 5f), UnityEngine.Random.Range (-1f, -5f));

		meteorBonusDoublePointsAnimator.transform.renderer.enabled = true;
		meteorBonusTimeSlowAnimator.transform.renderer.enabled = true;
	}

	/// <summary>
	/// The distances are squared and compared with squared limits: 6.5 for a super meteor, 0.6 for
	/// contact, 1.48 for the 30 bonus and 0.98 for the 128 bonus. A player 1.1 units away gives
	/// 1.21, which earns the 30 bonus but not 128; because 0.98 is below 1.48, a meteor usually
	/// reaches the 30 range first.
	/// </summary>
	void OnTriggerStay2D(Collider2D other) 
	{
		if (isDestroy || gameManagerScript.isRestart) {
			return;
		}
		Vector3 meteorPos = transform.position;
		// SuperMeteor
		if (other.gameObject.tag == "SuperMeteor") 
		{
			Vector3 superPos = other.gameObject.transform.position;
			float distSuper = (superPos.x - meteorPos.x) * (superPos.x - meteorPos.x) + (superPos.y - meteorPos.y) * (superPos.y - meteorPos.y);
			Debug.Log ("By SuperMeteor" + distSuper);
			// Only an active super meteor destroys this meteor, and that path awards the byBonus
			// reward.
			if (distSuper < 6.5 && other.GetComponent <SuperMeteorScript> ().GetSetIsActive) 
			{
				Debug.Log ("Destroy by SuperMeteor");
				DestroyMeteor (true);
			}
		}

		//Bonus foe Player but not me
		Vector3 playerPos = player.transform.position;
		float distBonusPlayer = (playerPos.x - meteorPos.x) * (playerPos.x - meteorPos.x) + (playerPos.y - meteorPos.y) * (playerPos.y - meteorPos.y);
		// isDestroy is checked again because DestroyMeteor above may have set it in this same
		// call; on contact the perfect word is removed and the player script takes the meteor.
		if (distBonusPlayer < 0.6 && !isDestroy)
		{
			if (perfect != null)
				Destroy(perfect);
			player.GetComponent <PlayerScript> ().Destroy(gameObject);
		}
		// Each proximity bonus is granted once per life, since only Restart clears the flags.
		if (!isBonus30 && distBonusPlayer < 1.48)
		{
			isBonus30 = true;
			soClose = (GameObject)Instantiate (superwords, new Vector3 (0f, 0f, -2f), Quaternion.identity);
			soClose.GetComponent <superWordsScript> ().SetType(superWordsScript.superwordsType.soclose);
		}
		if (!isBonus128 && distBonusPlayer < 0.98)
		{
			// Removes the 30-bonus word, so only the perfect word remains on screen.
			Destroy (soClose);
			isBonus128 = true;
			perfect = (GameObject)Instantiate (superwords, new Vector3 (0f, 0f, -2f), Quaternion.identity);
			perfect.GetComponent <superWordsScript> ().SetType(superWordsScript.superwordsType.perfect);
		}
	}


	void Going(Vector2 speed)
	{
		transform.position = new Vector3 (transform.position.x + speed.x * Time.deltaTime,
		                                  transform.position.y + speed.y * Time.deltaTime, transform.position.z); 
	}

	
	/// <summary>
	/// With byBonus, awards 30, or 60 with an x2 marker, using the game manager's current
	/// double-points state instead of isDoublePoints. Setting isDestroy stops movement and any
	/// bottom-edge scoring, and the destroy animation starts with both bubble animations off.
	/// </summary>
	public void DestroyMeteor(bool byBonus)
	{
		if (byBonus) 
		{
			GameObject obj = (GameObject)Instantiate (points, transform.position, Quaternion.identity);
			obj.GetComponent <PointsScript> ().SetPointType (PointsScript.PointsType.plus30);
			GameObject objDouble = null;
			if (gameManagerScript.GetIsDoublePoints) 
			{
				objDouble = (GameObject)Instantiate (points, transform.position, Quaternion.identity);
				objDouble.GetComponent <PointsScript> ().SetPointType (PointsScript.PointsType.x2);
				gameManagerScript.myScore += 60;
			}
			else gameManagerScript.myScore += 30;
		}
		isDestroy = true;
		anim.SetBool ("destroyAnim", true);
		meteorBonusTimeSlowAnimator.SetBool ("TimeSlow", false);
		meteorBonusDoublePointsAnimator.SetBool ("DoublePoints", false);
	}
	
	/// <summary>
	/// Stops Update, resets every bonus and destroy flag through Restart, then overrides Restart's
	/// random x with 10 before handing the object back to the meteor manager; Restart must run
	/// first, or its position would replace this one.
	/// </summary>
	void DestroyMeteorObject()
	{
		isRun = false;
		Restart ();
		transform.position = new Vector3(10f, gameManagerScript.GetCameraSize.y + 1f, 0f);
		meteorManagerScript.DeactivateMeteor (gameObject);
	}
}
