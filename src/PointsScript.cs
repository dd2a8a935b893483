/*
 * A floating score popup: each frame it rises by a fixed step and switches on the animator flag
 * for its points type, which stays plus30 until SetPointType picks another; PointsDestroy removes
 * the object.
 */
using UnityEngine;

public class PointsScript : MonoBehaviour
{
    public enum PointsType {plus10, plus30, plus128, x2}

    Animator anim;
    float speed = 0.05f;
    PointsType curType = PointsType.plus30;

    private void Start()
    {
        anim = GetComponent<Animator>();
    }

    public void SetPointType(PointsType type)
    {
        curType = type;
    }

    private void Update()
    {
        // The step is 0.05 units per frame, not per second, and the two-argument Vector3 sets z to
        // 0.
        transform.position = new Vector3(transform.position.x, transform.position.y + speed);

        switch (curType)
        {
            case PointsType.plus10:
                anim.SetBool("plus10", true);
                break;

            case PointsType.plus30:
                anim.SetBool("plus30", true);
                break;

            case PointsType.plus128:
                anim.SetBool("plus128", true);
                break;

            case PointsType.x2:
                anim.SetBool("x2", true);
                break;
        }

    }

    void PointsDestroy()
    {
        Destroy(gameObject);
    }
}
