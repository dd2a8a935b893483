using UnityEngine;

public class DangerWordScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// Meant to be called by name, for example from an animation event.
	/// </summary>
	void Destroy()
	{
		Destroy(gameObject);
	}
}
