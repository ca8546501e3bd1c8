/*
 * Rotates this object by dragging a single pointer. Pointer down and up events count active
 * pointers, and begin-drag stores the starting pointer position and rotation. Drag turns the
 * pointer's offset into a target rotation, and Update applies it each frame while exactly one
 * pointer is down.
 */
using UnityEngine;

public class EasyRotate : MonoBehaviour {



	private Vector3 mousePos, initialMousePos;
	private float Xrot, Yrot;
	private Quaternion initialRotation;
	private int fingerCount;
	private Quaternion objectiveRotation;

	public float rotationFactor = 0.5f;

	// Use this for initialization
	void Start () {
		objectiveRotation = transform.rotation;
	}

	public void OnPointerDown(){
		fingerCount++;
		Debug.Log ("down " + fingerCount.ToString ());
	}

	public void OnPointerUp(){
		fingerCount--;
	}
	
	public void onBeginDrag(){
		if (fingerCount == 1) {
			Debug.Log ("onBeginDrag " + fingerCount.ToString ());
			initialMousePos = Input.mousePosition;
			initialRotation = transform.rotation;
		}
	}

	public void onDrag(){
		if (fingerCount == 1) {
			Debug.Log ("onDrag " + fingerCount.ToString ());

			mousePos = Input.mousePosition;
			
			Vector3 direction = mousePos - initialMousePos;
			
			Xrot = direction[0] * rotationFactor;
			Yrot = direction[1] * rotationFactor;
			
			// Moving 100 px right with factor 0.5 gives -50 degrees about Y, applied in world axes
			// before the starting rotation.
			objectiveRotation = Quaternion.Euler (Yrot, -Xrot, 0f) * initialRotation;
		}
	}

	// Update is called once per frame
	void Update () {
		if (fingerCount == 1) {
			transform.rotation = objectiveRotation;
		}
	}

}
