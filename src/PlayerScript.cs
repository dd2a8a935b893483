/*
 * Moves a player ship from mouse drags and arrow keys, drives its sprite and engine-flame
 * animators, and handles meteor hits and one held bonus. Each Update decays the velocity, applies
 * it to the position, collects this frame's thrust through WillGoing, picks an animation from that
 * direction, then Going normalises the thrust and clamps the velocity to maxspeed. Releasing the
 * mouse after a fast drag toward the cursor starts a turbo that raises maxspeed, which then
 * shrinks with the velocity until it is back at the usual cap, while three child sprites trail
 * behind with fading alpha. Start must run before Update because it caches every animator and
 * child that the later methods use.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using YourFavouriteNamespace;


public class PlayerScript : MonoBehaviour {

	public GameManagerScript gameManagerScript;
	public GameObject tutorialManager;

	/// <summary>
	/// Thrust added per frame: Going scales the normalised input direction to this length, so
	/// holding input adds 0.4 to the velocity each frame.
	/// </summary>
	private float speed = 0.4f;
	/// <summary>
	/// Current velocity cap. Turbo raises it, and it is set back to usualMaxspeed when turbo ends.
	/// </summary>
	private float maxspeed = 3.0f;
	private float usualMaxspeed = 3.0f;
	/// <summary>
	/// Applied once per Update and not scaled by deltaTime, so the ship loses 2% of its speed each
	/// frame.
	/// </summary>
	private float inertia = 0.98f;
	private float turboC = 2.5f;
	private float turboMaxSpeed = 7.0f;

	private Vector2 curspeed = new Vector2(0.0f, 0.0f);
	/// <summary>
	/// Sum of this frame's thrust requests. It is reset early in each Update and used up by Going.
	/// </summary>
	private Vector2 curframespeedinc = new Vector2(0.0f, 0.0f);

	private bool isTurbo = false;
	private int maxTurboTime = 0; 
	private int curTurboTime = 0;
	/// <summary>
	/// Turbo speed at launch, always between 5.5 and 7. The trail fade treats it as full strength.
	/// </summary>
	private float turboCurStartSpeed;

	private Vector3 mousePosDelta = new Vector2(0.0f, 0.0f);

	private Animator anim;

	private bool isPressed = false;
	private float tapLength;

	private bool isDestroy = false;
	
	private BonusScript.BonusType currBonusType;
	/// <summary>
	/// Only one bonus is held at a time. SetBonusType ignores new bonuses until this flag is
	/// cleared.
	/// </summary>
	private bool isBonus = false;
	public bool GetSetIsBonus
	{
		get { return isBonus; }
	}

	private Animator downEngine1Animator;
	private Animator downEngine2Animator;
	private Animator downEngine3Animator;
	private Animator downEngine4Animator;

	private Animator leftEngineAnimator;
	private Animator rightEngineAnimator;

	private Animator playerBonusAnimator;

	private bool isShield = false;

	private GameObject newBlue;
	private GameObject newGreen;
	private GameObject newPurple;

	private TutorialManagerScript tutorialManagerScript;

	/// <summary>
	/// Recent positions during turbo, oldest first, kept at exactly seven. The trail sprites read
	/// entries 0, 2 and 4.
	/// </summary>
	private Queue<Vector3> lastPositions;
	private Vector3 lastMousePos;
	private Vector2 speedVector;
	
	/// <summary>
	/// Looks up animators and children by name. A missing name makes GameObject.Find or FindChild
	/// return null, which fails here. tutorialManager must also be assigned before play.
	/// </summary>
	void Start () {
		Debug.Log("Player start!");
		anim = GetComponent<Animator>();
		downEngine1Animator = GameObject.Find("DownEngine1").GetComponent<Animator>();
		downEngine2Animator = GameObject.Find("DownEngine2").GetComponent<Animator>();
		downEngine3Animator = GameObject.Find("DownEngine3").GetComponent<Animator>();
		downEngine4Animator = GameObject.Find("DownEngine4").GetComponent<Animator>();
		leftEngineAnimator = GameObject.Find("LeftEngine").GetComponent<Animator>();
		rightEngineAnimator = GameObject.Find("RightEngine").GetComponent<Animator>();
		playerBonusAnimator = GameObject.Find("PlayerBonus").GetComponent<Animator>();

		anim.SetBool("Up", false);
		anim.SetBool("Left", false);
		anim.SetBool("Right", false);
		anim.SetBool("Left_Up", false);
		anim.SetBool("Right_Up", false);
		anim.SetBool("Down", false);
		anim.SetBool("Destroy", false);

		// Idle flame: only the two middle down engines run, matching the release branch in Update.
		downEngine1Animator.SetBool("Start", false);
		downEngine2Animator.SetBool("Start", true);
		downEngine3Animator.SetBool("Start", true);
		downEngine4Animator.SetBool("Start", false);

		GameObject findGameManager = GameObject.Find("GameManager");
		gameManagerScript = findGameManager.GetComponent<GameManagerScript>();

		isBonus = false;

		newBlue = transform.FindChild ("NewBlue").gameObject;
		newGreen = transform.FindChild ("NewGreen").gameObject;
		newPurple = transform.FindChild ("NewPurlp").gameObject;
		tutorialManagerScript = tutorialManager.GetComponent<TutorialManagerScript>();
		lastPositions = new Queue<Vector3> ();
	}

	/// <summary>
	/// Clicking the ship's collider spends the held bonus. With no bonus held it does nothing.
	/// </summary>
	void OnMouseDown()
	{
		if(isBonus)
		{
			Debug.Log("Bonus Acivate");
			ActivateBonus();
			isBonus = false;
		}
	}

	private void EngineRun(bool left, bool down1, bool down2, bool down3, bool down4, bool right)
	{
		downEngine1Animator.SetBool("Start", down1);
		downEngine2Animator.SetBool("Start", down2);
		downEngine3Animator.SetBool("Start", down3);
		downEngine4Animator.SetBool("Start", down4);

		leftEngineAnimator.SetBool("Start", left);
		rightEngineAnimator.SetBool("Start", right);
	}

	void Update () {
		// The ship stays frozen before the game starts and during the tutorial.
		if (!gameManagerScript.GetSetIsStartGame || gameManagerScript.GetSetIsTutorial)
						return;

		// After a crash, every frame forces the destroy animation, stops all engines and hides the
		// trails instead of moving the ship.
		if(isDestroy)
		{
			anim.SetBool("Up", false);
			anim.SetBool("Left", false);
			anim.SetBool("Right", false);
			anim.SetBool("Down", false);
			anim.SetBool("Left_Up", false);
			anim.SetBool("Right_Up", false);
			anim.SetBool("Destroy", true);
			EngineRun(false, false, false, false, false, false);
			playerBonusAnimator.SetBool("Bomb", false);
			playerBonusAnimator.SetBool("DoublePoints", false);
			playerBonusAnimator.SetBool("TimeSlow", false);
			playerBonusAnimator.SetBool("Shield", false);

			newBlue.renderer.enabled = false;
			newGreen.renderer.enabled = false;
			newPurple.renderer.enabled = false;
			return;
		}

		curspeed = curspeed * inertia;
		
		Vector3 newPosition = new Vector3(this.transform.position.x + curspeed.x*Time.deltaTime, this.transform.position.y + curspeed.y*Time.deltaTime, this.transform.position.z);
		this.transform.position = newPosition;
		
		curframespeedinc.Set(0.0f, 0.0f);
		if(isTurbo)
		{
			// On the first turbo frame the do-while pads the queue with the current position, so
			// the ElementAt reads never run past its end. On later frames it adds one entry and
			// the loop below drops the oldest.
			do {
				lastPositions.Enqueue(this.transform.position);
			} while (lastPositions.Count < 7);
			while (lastPositions.Count > 7) {
				lastPositions.Dequeue ();
			}
			// Entry 0 is the position from six frames ago, so purple lags furthest, then blue,
			// then green.
			newGreen.transform.position = lastPositions.ElementAt (4);
			newBlue.transform.position = lastPositions.ElementAt (2);
			newPurple.transform.position = lastPositions.ElementAt (0);

			newGreen.transform.position += new Vector3(0, 0, 0.1f);
			newBlue.transform.position += new Vector3(0, 0, 0.2f);
			newPurple.transform.position += new Vector3(0, 0, 0.3f);

			float localMagnitude = curspeed.magnitude;

			float t;
			// Turbo ends once the speed is back at the usual cap.
			if ((localMagnitude - usualMaxspeed) <= 0)
			{
				isTurbo = false;
				t = 0.0f;
				maxspeed = usualMaxspeed;
			}
			else
			{
				// This is the fraction of the launch excess still left. With launch 7, usual 3 and
				// speed 5, t = 2/4 = 0.5, and 1 - t = 0.5. That value is eased, and Lerp(1, 0,
				// alpha) gives 1 - alpha, so the trails fade as speed drops. The divisor is at
				// least 2.5.
				t = (localMagnitude - usualMaxspeed)/(turboCurStartSpeed - usualMaxspeed);
				t = 1.0f - t;
				
				float alpha = Easing.EaseIn(t, EasingType.Quadratic);
				t = Mathf.Lerp(1.0f, 0.0f, alpha);
			}
			Color col;
			col = newGreen.renderer.material.color;
			// Green is fully opaque at t = 1. Blue and purple are scaled to 0.8 and 0.6 of that.
			col.a = t*1.0f;
			newGreen.renderer.material.color = col;

			col = newBlue.renderer.material.color;
			col.a = t*0.8f;
			newBlue.renderer.material.color = col;

			col = newPurple.renderer.material.color;
			col.a = t*0.6f;
			newPurple.renderer.material.color = col;
			if(!newGreen.renderer.enabled)
			{
				newGreen.renderer.enabled = true;
				newBlue.renderer.enabled = true;
				newPurple.renderer.enabled = true;
			}
		}
		else
		{
			// Outside turbo the queue is emptied, so the next turbo refills it from the new
			// position.
			if(lastPositions.Count > 0)
			{
				lastPositions.Clear();
			}
			if(newGreen.renderer.enabled)
			{
				newGreen.renderer.enabled = false;
				newBlue.renderer.enabled = false;
				newPurple.renderer.enabled = false;
			}
		}

		if (Input.GetMouseButton(0)) {
			Vector3 newPos = Input.mousePosition;
			// Drag since the previous held frame, in world units. It is read on release to decide
			// whether to start a turbo.
			mousePosDelta = Camera.main.ScreenToWorldPoint(newPos) - lastMousePos;
			lastMousePos = Camera.main.ScreenToWorldPoint(newPos);
			tapLength = Mathf.Sqrt(Mathf.Pow(Camera.main.ScreenToWorldPoint(newPos).x - newPosition.x, 2)  + Mathf.Pow(Camera.main.ScreenToWorldPoint(newPos).y - newPosition.y, 2));
			// Points from the ship to the cursor. Its length does not matter, because Going
			// normalises the summed input.
			speedVector = new Vector2 (Camera.main.ScreenToWorldPoint(Input.mousePosition).x - this.transform.position.x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y - this.transform.position.y);
			anim.SetBool("Up", false);
	        anim.SetBool("Left", false);
	        anim.SetBool("Right", false);
	        anim.SetBool("Down", false);
	        anim.SetBool("Left_Up", false);
	        anim.SetBool("Right_Up", false);
			// Thrusts toward the cursor on the first held frame, then only while the cursor stays
			// more than 1 unit from the ship. Holding close to the ship therefore stops steering.
			if (isPressed == false || tapLength > 1)
			{
				WillGoing(speedVector);
				isPressed = true;
			}

			// Reads only the mouse thrust, because the arrow keys are added later. An id of 0
			// means no thrust, matches no case and leaves every direction flag off.
			int curNozzleId = GetCurNozzleID();

			switch(curNozzleId)
			{
			case 1:
				anim.SetBool("Left_Up", true);
				EngineRun(true, true, true, true, true, false);
				break;
			case 2:
				anim.SetBool("Up", true);
				EngineRun(false, true, true, true, true, false);
				break;
			case 3:
				anim.SetBool("Right_Up", true);
				EngineRun(false, true, true, true, true, true);
				break;
			case 4:
				anim.SetBool("Left", true);
				EngineRun(false, false, true, true, false, true);
				break;
			case 5:
				anim.SetBool("Right", true);
				EngineRun(true, false, true, true, false, false);
				break;
			case 6:
				anim.SetBool("Down", true);
				EngineRun(false, false, false, false, false, false);
				break;
			case 7:
				anim.SetBool("Down", true);
				EngineRun(false, false, false, false, false, true);
				break;
			case 8:
				anim.SetBool("Down", true);
				EngineRun(true, false, false, false, false, false);
				break;
			}
			
		} else {
			// Runs on the frame the button is released. A boost needs the last drag's squared
			// length above 0.3 and its component toward the last cursor position above 0.3.
			if (isPressed == true) {
				float eps = 0.30f;
				float c = 1.0f;
				Vector2 lastDrag = new Vector2 (mousePosDelta.x, mousePosDelta.y);
				if (lastDrag.sqrMagnitude > eps) {
					Vector2 boostDirection = (new Vector2(
							lastMousePos.x - this.transform.position.x, lastMousePos.y- this.transform.position.y));
					boostDirection.Normalize();
					float scalarProd = Vector2.Dot(boostDirection, lastDrag);
					if (scalarProd > eps) {
						// Speed = (projection - 0.3 + 1) * 2.5 + 3, capped at 7. A projection of
						// 0.5 gives 1.2 * 2.5 + 3 = 6, and any projection above 0.3 gives more
						// than 5.5.
						scalarProd -= eps;
						scalarProd += c;
						scalarProd *= turboC;
						scalarProd += usualMaxspeed;
						if (scalarProd > turboMaxSpeed)
						{
							scalarProd = turboMaxSpeed;
						}
						boostDirection = boostDirection * scalarProd;
						curspeed = curspeed + boostDirection * scalarProd;
						turboCurStartSpeed = scalarProd;
						// Going later in this frame clamps the velocity to at most this new cap.
						maxspeed = scalarProd;
						isTurbo = true;
					}
				}
			}
			isPressed = false;
			anim.SetBool("Up", false);
			anim.SetBool("Left", false);
			anim.SetBool("Right", false);
			anim.SetBool("Down", false);
			anim.SetBool("Left_Up", false);
			anim.SetBool("Right_Up", false);
			// Idle flame, the same as set in Start.
			EngineRun(false, false, true, true, false, false);
		}

		// Arrow keys add unit directions to the same thrust sum, so two keys together give a
		// diagonal of the same 0.4 length.
		if (Input.GetKey(KeyCode.UpArrow))
		{
			WillGoing(new Vector2(0, 1));
			anim.SetBool("Up", true);
		}
		if (Input.GetKey(KeyCode.LeftArrow))
		{
			WillGoing(new Vector2(-1, 0));
			anim.SetBool("Right", true);
		}
		if (Input.GetKey(KeyCode.RightArrow))
		{
			WillGoing(new Vector2(1, 0));
			anim.SetBool("Left", true);
		}
		if (Input.GetKey(KeyCode.DownArrow))
		{
			WillGoing(new Vector2(0, -1));
			anim.SetBool("Down", true);
		}

		Going ();
	}

	/// <summary>
	/// Only accumulates. The velocity changes once per frame, in Going.
	/// </summary>
	private void WillGoing(Vector2 speed)
	{
		curframespeedinc = curframespeedinc + speed;
	}

	private void Going()
	{
		// Normalising a zero sum leaves it zero, so frames without input add no thrust.
		curframespeedinc.Normalize();
		curframespeedinc = curframespeedinc * speed;
		curspeed = curspeed + curframespeedinc;
		if (curspeed.sqrMagnitude > maxspeed * maxspeed) {
			curspeed.Normalize ();
			curspeed = curspeed * maxspeed;
		} else if (isTurbo == true && maxspeed > usualMaxspeed) {
			maxspeed = curspeed.magnitude;
		}
	}

	private int GetCurNozzleID()
	{
		int nozzleId = 0;

		if (curframespeedinc.sqrMagnitude > 0)
		{
			// Thrust angle in degrees, shifted into 0 to 360. For example, (1, 1) gives 45 and id
			// 1, and (0, -1) gives -90, then 270 and id 6.
			float ang = Mathf.Atan2(curframespeedinc.y, curframespeedinc.x) * 360 / (2*Mathf.PI);
			if (ang < 0)
			{
				ang += 360;
			}
			
			if (ang > 20 && ang < 70)
			{
				nozzleId = 1;
			}
			if (ang > 70 && ang < 110)
			{
				nozzleId = 2;
			}
			if (ang > 110 && ang < 160)
			{
				nozzleId = 3;
			}
			if (ang > 160 && ang < 200)
			{
				nozzleId = 4;
			}
			// The sector around 0 degrees wraps across the 360 seam.
			if (ang < 20 || ang > 340)
			{
				nozzleId = 5;
			}
			if (ang > 250 && ang < 290)
			{
				nozzleId = 6;
			}
			if (ang > 200 && ang < 250)
			{
				nozzleId = 7;
			}
			if (ang > 290 && ang < 340)
			{
				nozzleId = 8;
			}
		}
		return nozzleId;
	}

	/// <summary>
	/// Called for a meteor hit. A held Shield bonus that has not been activated destroys the meteor
	/// and is used up, and the player survives.
	/// </summary>
	public void Destroy(GameObject otherMeteor)
	{
		if(isBonus && currBonusType == BonusScript.BonusType.Shield)
		{
			otherMeteor.GetComponent<MeteorScript>().DestroyMeteor(byBonus: true);
			isBonus = false;
			playerBonusAnimator.SetBool("Shield", false);
			return;
		}
		else
		{
			Debug.Log("Player Destroy!!!");
			// Makes later Update calls play the destroy state.
			isDestroy = true;
			gameManagerScript.RestartTheGame();
		}
	}

	/// <summary>
	/// A SuperMeteor kills the player even with a held shield, because Destroy's shield check is
	/// not run.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other) { 
		if (other.gameObject.tag == "SuperMeteor") {
			Debug.Log ("Player Destroy by SuperMeteor!");
			isDestroy = true;
			gameManagerScript.RestartTheGame();
		}
	}

	/// <summary>
	/// Stores a picked-up bonus and shows its icon animation. It is ignored while another bonus is
	/// held.
	/// </summary>
	public void SetBonusType(BonusScript.BonusType type)
	{
		if(isBonus)
			return;

		currBonusType = type;
		isBonus = true;
		Debug.Log("Current Bonus - " + type.ToString());
		switch(currBonusType)
		{
		case BonusScript.BonusType.DestroyAllObject:
			playerBonusAnimator.SetBool("Bomb", true);
			break;
		case BonusScript.BonusType.DoublePoints:
			playerBonusAnimator.SetBool("DoublePoints", true);
			break;
		case BonusScript.BonusType.Shield:
			playerBonusAnimator.SetBool("Shield", true);
			break;
		case BonusScript.BonusType.TimeSlow:
			playerBonusAnimator.SetBool("TimeSlow", true);
			break;
		}

	}

	/// <summary>
	/// Clears the bonus icon and applies the effect. OnMouseDown clears isBonus afterwards.
	/// </summary>
	private void ActivateBonus()
	{
		switch(currBonusType)
		{
		case BonusScript.BonusType.DestroyAllObject:
			playerBonusAnimator.SetBool("Bomb", false);
			gameManagerScript.DestroyAllObjects();
			break;
		case BonusScript.BonusType.DoublePoints:
			playerBonusAnimator.SetBool("DoublePoints", false);
			gameManagerScript.DoublePoints(true);
			break;
		case BonusScript.BonusType.Shield:
			playerBonusAnimator.SetBool("Shield", false);
			isShield = true;
			break;
		case BonusScript.BonusType.TimeSlow:
			playerBonusAnimator.SetBool("TimeSlow", false);
			gameManagerScript.TimeSlow(true);
			break;
		}
	
	}

	void OnGUI()
	{
	}

	/// <summary>
	/// Hides only the renderer. The object and its collider remain.
	/// </summary>
	public void DestroyObject()
	{
		renderer.enabled = false;
	}
}
