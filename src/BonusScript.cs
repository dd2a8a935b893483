/*
 * A falling pickup whose type and gameManager the spawner sets right after Instantiate, before its
 * Start or Update run. Each frame it raises its type's animator bool and sinks one unit per
 * second, and a touching Player without a bonus receives the type through SetBonusType.
 */
using UnityEngine;

public class BonusScript : MonoBehaviour {
	
	public enum BonusType{Shield, DestroyAllObject, DoublePoints, TimeSlow};
	public GameObject gameManager;
	
	private bool activate;
	private BonusType type;
	private GameManagerScript gameManagerScript;
	
	private Animator anim;

	// Use this for initialization
	void Start () 
	{
		gameManagerScript = gameManager.GetComponent<GameManagerScript>();
		activate = false;
		
		anim = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		switch(type)
		{
		case(BonusType.DestroyAllObject):
			anim.SetBool("Bomb",  true);
			break;
		case(BonusType.DoublePoints):
			anim.SetBool("2c",true);
			break;
		case(BonusType.Shield):
			anim.SetBool("Shield",true);
			break;
		case(BonusType.TimeSlow):
			anim.SetBool("Time",true);
			break;
		}

		if(!activate)
		{
			transform.position = new Vector3(transform.position.x, transform.position.y - 1 * Time.deltaTime, transform.position.z);
		}
		// GetCameraSize.y is the orthographic half-height, so with 5 the pickup is removed below y
		// = -6.
		if(transform.position.y < -gameManagerScript.GetCameraSize.y - 1)
		{
			Destroy(gameObject);
		}
		
	}
	
	void OnTriggerEnter2D(Collider2D other)
	{
		if(!activate && other.gameObject.tag == "Player" && !other.gameObject.GetComponent<PlayerScript>().GetSetIsBonus)
		{
			other.gameObject.GetComponent<PlayerScript>().SetBonusType(type);
			Destroy(gameObject);
		}
	}
	
	public void SetType(BonusType type)
	{
		this.type = type;
	}
}
