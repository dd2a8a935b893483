using UnityEngine;

public class superWordsScript : MonoBehaviour
{
    public enum superwordsType {soclose, perfect}

    Animator anim;
    superwordsType curType = superwordsType.soclose;

    private void Start()
    {
        anim = GetComponent<Animator>();
    }

    public void SetType(superwordsType type)
    {
        curType = type;
    }

    private void Update()
    {
        // The animator's bools are named as the types.
        anim.SetBool(curType.ToString(), true);
    }

    /// <summary>
    /// Called by an animation event at the end of the words' clip.
    /// </summary>
    void SuperWordsDestroy()
    {
        Destroy(gameObject);
    }
}
