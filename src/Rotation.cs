/*
 * Rotates the object each physics step by randTarget Euler degrees, with each axis rate drawn from
 * ±changeValue. A new random rate is drawn when the renderer becomes visible or invisible, and
 * also when the local Euler angles come within 0.1 of randTarget.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Rotation : MonoBehaviour
{
    public Vector3 randTarget;
    private float gameTime;
    public float changeTime = 5;
    public float changeValue = 0.1f;

    void Start()
    {
        gameTime = changeTime * -1;
    }


    void FixedUpdate()
    {

        transform.Rotate(randTarget);
        // localEulerAngles is compared as a point against the rate vector, which is measured in
        // degrees per step.
        if (Vector3.Distance(randTarget, transform.localEulerAngles) < 0.1f)
        {
            rand();
        }
    }

    void OnBecameVisible()
    {
        rand();
    }

    void OnBecameInvisible()
    {
        rand();
    }

    void rand()
    {
        randTarget = new Vector3(Random.Range(-1 * changeValue, changeValue), Random.Range(-1 * changeValue, changeValue), Random.Range(-1 * changeValue, changeValue));
    }
}
