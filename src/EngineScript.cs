using UnityEngine;

/// <summary>
/// Empty component that defines no behaviour of its own.
/// </summary>
public class EngineScript : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{

	}


}
