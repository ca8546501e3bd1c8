/*
 * Orbits the object around targetTransform about directionVector3 by amount degrees each physics
 * step, starting at a random 0.2–0.6. Whenever the local Y angle comes within 0.1 of amount, a new
 * rate between 0.8 and 2.1 is picked. It does nothing while no target is set.
 */
using UnityEngine;

public class MainRunRotaion : MonoBehaviour
{
    public float amount;
    public Transform targetTransform;
    public Vector3 directionVector3;

    void Start()
    {
        amount = Random.Range(0.2f, 0.6f);
    }

    void FixedUpdate()
    {
        if (targetTransform != null)
        {
            transform.RotateAround(targetTransform.position, directionVector3, amount);
            if (Mathf.Abs(amount - transform.localEulerAngles.y) < 0.1f)
            {
                amount = Random.Range(0.8f, 2.1f);
            }
        }
    }
}
