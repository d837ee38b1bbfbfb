using UnityEngine;

public class WhiteWorm : MonoBehaviour
{
    public Animator animator;

    // Start is called before the first frame update
    void Start()
    {
        // The first squirm plays at once, then every 5.3 seconds.
        InvokeRepeating("RandomActivity", 0, 5.3f);
    }

    public void RandomActivity ()
    {
        // The upper bound is exclusive, so triggers squirm_1 through squirm_6 must exist.
        int randomAnimation = Random.Range(1,7);

        animator.SetTrigger("squirm_"+randomAnimation);
    }
}
