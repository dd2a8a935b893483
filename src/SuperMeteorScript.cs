using UnityEngine;

/// <summary>
/// While active it falls from where its manager put it; meteors check GetSetIsActive before it destroys them. Past the
/// bottom edge it waits above the screen, and the manager's wait for the next one starts again.
/// </summary>
public class SuperMeteorScript : MonoBehaviour {
	
	public GameObject meteorManagerScript;
	public GameObject dangerWord;
	
	private bool isActive;
	private Vector2 speed = new Vector2(0, -3);
	private GameManagerScript gameManagerScript;
	
	public bool GetSetIsActive
	{
		get{return isActive;}
		set
		{
			isActive = value;
			// The danger word warns of each fall and removes itself at its clip's end.
			if(isActive)
			{
				Instantiate(dangerWord, new Vector3(0f, 0f, -2f), Quaternion.identity);
			}
		}
	}
	
	// Use this for initialization
	void Start () {
		gameManagerScript = GameObject.Find("GameManager").GetComponent<GameManagerScript>();
	}
	
	// Update is called once per frame
	void Update () {
		if(!isActive)
			return;
		
		transform.position = new Vector3(transform.position.x + speed.x * Time.deltaTime, transform.position.y + speed.y * Time.deltaTime, transform.position.z);
		
		if(transform.position.y < -gameManagerScript.GetCameraSize.y - 2)
		{
			transform.position = new Vector3(transform.position.x, 10, transform.position.z);
			isActive = false;
			meteorManagerScript.GetComponent<MeteorManagerScript>().SetIsSuperMeteor = false;
		}
	}
}
