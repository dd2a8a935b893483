/*
 * A background comet moves 0.05 units per frame down and sideways, to the left while left is set,
 * and respawns above the view once it is under y = -4. Steps are per frame, so its speed follows
 * the frame rate.
 */
using UnityEngine;

public class cometScript : MonoBehaviour {

	private Vector3 startPosition;
	private bool left = true;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
		float offset;
		if(left)
		{
			offset = -0.05f;
		}else{
			offset = 0.05f;
		}
		transform.position = new Vector3(transform.position.x + offset, transform.position.y - 0.05f, transform.position.z);
		
		if(transform.position.y < -4) 
		{
			Restart();
		}
	}

	void Restart()
	{
		// Integer Range yields -5 to 4, so 4 of its 10 values choose left.
		if(Random.Range(-5,5)>0)
		{
			left=true;
			transform.position = new Vector3(Random.Range(-1.0f,4.0f), Random.Range(3.0f, 6.0f),1);
			transform.rotation = new Quaternion(transform.rotation.x, 0, transform.rotation.z,transform.rotation.w);
		}else{
			left=false;
			transform.position = new Vector3(Random.Range(-4.0f,1.0f), Random.Range(3.0f, 6.0f),1);
			transform.rotation = new Quaternion(transform.rotation.x, 180, transform.rotation.z,transform.rotation.w);
		}
	}

}
