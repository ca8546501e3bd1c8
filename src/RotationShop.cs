/*
 * Tumbles the object each physics step by random per-axis degrees within ±2.3. A new rate is drawn
 * on each visibility change and whenever the local Euler angles come within 1 of the current rate.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class RotationShop : MonoBehaviour
{
    /// <summary>
    /// Starts as zero, so there is no rotation until rand first runs.
    /// </summary>
    private Vector3 randTarget;

    private float changeValue = 2.3f;
    void Start()
    {

    }


    void FixedUpdate()
    {

        transform.Rotate(randTarget);
        if (Vector3.Distance(randTarget, transform.localEulerAngles) < 1f)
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
