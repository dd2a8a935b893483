using UnityEngine;

public class GameTitleScript : MonoBehaviour {
	
	private float timer;
	private float time;
	private Animator anim;
	
	// Use this for initialization
	void Start () {
		// Int overload: a whole number from 5 to 9.
		time = Random.Range(5,10);
		timer = 0;
		
		anim = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
		timer += Time.deltaTime;
		// The clip's end calls EndAnimation, which clears the bool again.
		if(timer >= time)
		{
			anim.SetBool(Random.Range(0,2) == 0 ? "First" : "Second", true);
			time = Random.Range(5,10);
			timer = 0;
		}
	}
	
	public void EndAnimation()
	{
		anim.SetBool("First",false);
		anim.SetBool("Second",false);
	}
}
