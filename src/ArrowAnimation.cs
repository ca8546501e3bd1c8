/*
 * Spins the object each physics step about its own forward axis by randY degrees, while a looping
 * tween bobs its parent 8 units up and back. The bob plays only while the renderer is visible.
 */
using UnityEngine;
using DG.Tweening;

public class ArrowAnimation : MonoBehaviour
{
    public float randY;
    Tweener moveTweener;
    void Start()
    {
        moveTweener = transform.parent.transform.DOLocalMoveY(transform.parent.localPosition.y + 8, 0.75f).SetLoops(-1, LoopType.Yoyo);
        moveTweener.Pause();
    }

    void FixedUpdate()
    {
        transform.RotateAround(transform.position, transform.forward, randY);

        // Each time the local Y angle comes within 0.1 of randY, randY rises by one, so the spin
        // speeds up step by step.
        if (Mathf.Abs(randY - transform.localEulerAngles.y) < 0.1f)
        {
            randY++;
        }
    }

    void OnBecameVisible()
    {

        moveTweener.Play();

    }

    void OnBecameInvisible()
    {
        moveTweener.Pause();
    }

}
