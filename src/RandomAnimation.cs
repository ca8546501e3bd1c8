/*
 * Fires the animator's "isBlink" trigger after three seconds, then again every 3 to 9 whole
 * seconds, because the integer Range excludes 10.
 */
using UnityEngine;

public class RandomAnimation : MonoBehaviour {
    public Animator animator;
	void Start () {
        Invoke("randPlay", 3);
	}

    void randPlay()
    {
        animator.SetTrigger("isBlink");
        Invoke("randPlay", Random.Range(3, 10));
    }
}
