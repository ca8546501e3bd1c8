/*
 * Gives each star a random scale from 0.4 to 1, remembers its start position, waits 0–3 seconds
 * and then loops forever. Each loop drifts the star up to 0.6 right and 0.5 up, then tweens it
 * back to the start. Each tween's OnComplete calls move again, and state toggles the direction
 * every time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class StarCell : MonoBehaviour {

    public SpriteRenderer spriteRenderer;
    private Vector3 keepPosition;

    IEnumerator Start()
    {
        transform.localScale = Vector3.one *(Random.Range(0.4f,1f));
        spriteRenderer = gameObject.GetComponent<SpriteRenderer>();

        keepPosition = transform.position;

        yield return new WaitForSeconds(Random.Range(0f, 3f));

        move();
    }
    bool state;
    void move()
    {
        state = !state;

        Vector3 toPos = default(Vector3);
        bool isMove = false;

        if (state)
        {
            isMove = true;
            // The offset is taken from the current position, but the star is always back at
            // keepPosition when state turns true, so every drift stays inside that 0.6 by 0.5 box.
            toPos = transform.position + new Vector3(Random.Range(0f, 0.6f), Random.Range(0f, 0.5f), 0);
        }
        else
        {
            isMove = true;
            toPos = keepPosition;
        }

        if (isMove)
        {
            // Stars smaller than 0.7 take 8 seconds per leg instead of 4, so small stars move more
            // slowly.
            float t = 4;
            if (transform.localScale.x < 0.7f)
            {
                t = 8;
            }
            transform.DOMove(toPos, t).SetEase(Ease.Flash).OnComplete(() => { move(); });
        }
    }
}
