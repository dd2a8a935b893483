/*
 * A steam puff falls at one unit per second in the color its animation id picks. Below y -5.5 it
 * clears its color flags and reappears at the top at a random x.
 */
using UnityEngine;

public class steamScript : MonoBehaviour {

    int animId;
    Animator anim;

    Vector2 speed = new Vector2(0, -1);

    public int GetSetAnimID
    {
        get
        {
            return animId;
        }
        set
        {
            animId = value;
        }
    }

    void Start () {
        anim = GetComponent<Animator>();
	}
	
	void Update () {
		// Ids other than 1 to 3 set no flag. Because animId is kept, flags cleared by Restart are
		// set again on the next frame.
		switch (animId)
        {
            case 1:
                anim.SetBool("Blue", true);
                break;

            case 2:
                anim.SetBool("Green", true);
                break;

            case 3:
                anim.SetBool("Violet", true);
                break;
        }

        transform.position = new Vector3(transform.position.x + speed.x * Time.deltaTime, transform.position.y + speed.y * Time.deltaTime,
        transform.position.z);

        if (transform.position.y < -5.5f)
        {
            Restart();
        }
	}

    void Restart()
    {
        anim.SetBool("Blue", false);
        anim.SetBool("Green", false);
        anim.SetBool("Violet", false);

        transform.position = new Vector3(Random.Range(-6.4f,6.4f), 5.5f, transform.position.z);
    }
}
