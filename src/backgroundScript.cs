using UnityEngine;

public class backgroundScript : MonoBehaviour {

	public GameObject starR;
	public GameObject starB;
	public GameObject starG;
	
	public GameObject comet;
	
	public GameObject steam;
	
	// Use this for initialization
	void Start () {
	
		// Three colours, 24 stars each, spread over the whole visible area at depth 1, behind the
		// play objects.
		for(int i = 0; i < 24; i++)
		{
			Instantiate(starR, new Vector3(Random.Range(-6.4f, 6.4f) ,Random.Range(-4.0f,4.0f), 1), Quaternion.identity);
		}
		
		for(int i = 0; i < 24; i++)
		{
			Instantiate(starG, new Vector3(Random.Range(-6.4f, 6.4f), Random.Range(-4.0f,4.0f), 1), Quaternion.identity);
		}
		
		for(int i = 0; i < 24; i++)
		{
			Instantiate(starB, new Vector3(Random.Range(-6.4f, 6.4f), Random.Range(-4.0f,4.0f), 1), Quaternion.identity);
		}
		
		
		for(int i = 0; i < 4; i++)
		{
			// Comets start on the right, as a restart places those moving left, matching the default
			// left = true in cometScript; they take their random side only after their first restart.
			Instantiate(comet, new Vector3(Random.Range(-1.0f, 4.0f) ,Random.Range(3.0f,6.0f), 1), Quaternion.identity);
		}
		
		for(int i =0; i<6;i++)
		{
			GameObject steam_1 = (GameObject)Instantiate(steam, new Vector3(Random.Range(-6.4f, 6.4f), Random.Range(-4.0f,4.0f), 1), Quaternion.identity);
			// i % 3 is tested first, so i = 0 and 3 get id 3, i = 2 and 4 get id 2, and i = 1 and
			// 5 get id 1.
			if(i%3==0)
			{
				steam_1.GetComponent<steamScript>().GetSetAnimID = 3;
				Debug.Log("Steam");
			}
			else if(i%2==0)
			{
				steam_1.GetComponent<steamScript>().GetSetAnimID = 2;
				Debug.Log("GReen");
			}
			else
			{
				steam_1.GetComponent<steamScript>().GetSetAnimID = 1;
				Debug.Log("Steam");
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
