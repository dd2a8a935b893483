using UnityEngine;

public class starScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		// Fixed per-frame step, so star speed depends on frame rate.
		transform.position = new Vector3(transform.position.x, transform.position.y - 0.01f, transform.position.z);
		
		if(transform.position.y < -4) 
		{
			Restart();
		}
	}
	
	void Restart()
	{
		// Stars respawn at the top with a new random x but keep their own depth.
		transform.position = new Vector3(Random.Range(-6.4f, 6.4f), 4 , transform.position.z);
	}
}
