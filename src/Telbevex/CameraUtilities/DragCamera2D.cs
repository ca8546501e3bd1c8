/*
 * Pans the camera on this object by mouse drag. Pressing the button records the world point under
 * the cursor. On each frame of the drag, the camera moves by the gap between that point and the
 * cursor's current world point, and releasing the button ends the drag.
 */
using UnityEngine;

namespace Telbevex.CameraUtilities
{
    public class DragCamera2D : MonoBehaviour
    {

        Vector2 lastPos;
        bool drag = false;

        // Update is called once per frame
        void Update()
        {
            if (Input.GetMouseButtonDown(0))
            {
                drag = true;
                lastPos = GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition);
            }

            if (drag)
            {
                Vector2 pos = GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition);
                // After this move the cursor maps back onto lastPos, so the same point stays under
                // the cursor and lastPos needs no update during a drag.
                GetComponent<Camera>().transform.position += (Vector3)(lastPos - pos);
            }

            if (Input.GetMouseButtonUp(0))
            {
                drag = false;
            }


        }


        /// <summary>
        /// Re-anchors the drag to the cursor's current world point, so moving the camera from
        /// elsewhere does not cause a jump on the next drag frame.
        /// </summary>
        public void reset()
        {
            lastPos = GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition);
        }

    }
}
