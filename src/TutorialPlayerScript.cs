/*
 * Slides the tutorial's demo craft in its parent's local space from its current spot to a target
 * over a set time. When asked, it makes the parent TutorialWindowScript advance a step once the
 * slide ends.
 */
using UnityEngine;

public class TutorialPlayerScript : MonoBehaviour {
	
	private bool isMoving;
	private float moveTimer;
	private float moveTime;
	
	private Vector3 startPos;
	private Vector3 destPos;
	
	private bool withNextStep;
	
	// Use this for initialization
	void Start () {
		withNextStep = false;
	}
	
	// Update is called once per frame
	void Update () {
		
		if (isMoving) {
			moveTimer += Time.deltaTime;	
			
			if (moveTimer >= moveTime) {
				isMoving = false;
				moveTimer = 0;
				if(withNextStep){
					// GetComponentInParent checks this object first, then its parents.
					GetComponentInParent<TutorialWindowScript> ().NextStep();
				}
			} else {
				// This is a linear blend. At t = 0.5, going from (0,0) to (2,4) gives (1,2). z is
				// always set to 0.
				float t = moveTimer/moveTime;
				transform.localPosition = new Vector3(destPos.x * t + startPos.x * (1- t), destPos.y * t + startPos.y * (1- t), 0);
			}
			
		}
		
	}
	
	public void Move (Vector3 destPos, float time, bool withNextStep) {
		startPos = transform.localPosition;
		this.destPos = destPos;
		moveTime = time;
		isMoving = true;
		this.withNextStep = withNextStep;
		
	}
	
}
