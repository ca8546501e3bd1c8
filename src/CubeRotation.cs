/*
 * Lets a one-finger drag rotate GameLoop's cube parent object. The finger-down and finger-up
 * handlers keep the shared GameLoop.fingerDown count. They enable this component only while
 * exactly one finger is down, a cube exists and is not open, and the game menu shows with no
 * popup. OnFingerMove records a start point and rotation, then turns the drag offset into
 * targetRotation, which Update copies onto the parent. In level 1, until the "tutorial" preference
 * exists, drags are locked to one axis per tutorial step and snap once the required angle is
 * reached.
 */
using UnityEngine;
using DG.Tweening;

public class CubeRotation : MonoBehaviour
{

	Vector3    mousePos;
	Vector3    initialMousePos;
	float      Xrot           = 0;
	float      Yrot           = 0;

	public float rotationFactor = 0.5f;		

	Quaternion initialRotation;
	Quaternion targetRotation;

	public FingerDownDetector fingerDownDetector;
	public FingerUpDetector   fingerUpDetector;

	public bool isMoveRestart;

	// Use this for initialization
	void Start ()
	{
		
	}

	/// <summary>
	/// Also sets targetRotation to the reset pose, so the next Update does not restore the old drag
	/// rotation; cube3, cube4 and cube5 go back to identity.
	/// </summary>
	public void reset()
	{
		if (Level.Instance.level!=1) {
			targetRotation                                                         =
				GameLoop.Instance.cubeParentGameObject.transform.localRotation =
				Quaternion.Euler(-30,-45,30);
		}
		else {
			targetRotation                                                         =
				GameLoop.Instance.cubeParentGameObject.transform.localRotation =
				Quaternion.Euler( 0, 0, 0 );
		}
		GameLoop.Instance.cube3.transform.localRotation =
		GameLoop.Instance.cube5.transform.localRotation =
		GameLoop.Instance.cube4.transform.localRotation =
		Quaternion.Euler( 0, 0, 0 );
	}

	void OnFingerMove(FingerMotionEvent e)
	{
		if (enabled)
		{
			// OnFingerUp sets isMoveRestart when one finger is left, so the next move takes a new
			// baseline instead of jumping by the old offset.
			if (e.Phase == FingerMotionPhase.Started || isMoveRestart)
			{
				isMoveRestart                     = false;

				if (GameLoop.Instance != null && GameLoop.Instance.cube)
				{
					GameLoop.Instance.cube.isMove = true;
				}

				initialMousePos                   = Input.mousePosition;
				initialRotation                   = GameLoop.Instance.cubeParentGameObject.transform.localRotation;

			}

			else if (e.Phase == FingerMotionPhase.Updated)

			{

				mousePos   = Input.mousePosition;
				Vector3 dif = mousePos - initialMousePos;
				// With rotationFactor 0.5, a drag of 100 px right and 40 px up gives Xrot 50 and
				// Yrot 20, applied as yaw -50° and pitch 20° on top of initialRotation.
				Xrot       = dif[ 0 ] * rotationFactor;
				Yrot       = dif[ 1 ] * rotationFactor;


				if (!PlayerPrefs.HasKey("tutorial") && Level.Instance.level == 1)
				{
					// A step other than swipe1 or swipe2 leaves targetRotation unchanged, so the
					// drag does nothing. The angle checks read the current transform, which Update
					// set from the previous target.
					if ("swipe1" == GameLoop.Instance.tutorialPathList[GameLoop.Instance.tutorialI])
					{
						if (285 < GameLoop.Instance.cubeParentGameObject.transform.localEulerAngles.y)
							if (GameLoop.Instance.cubeParentGameObject.transform.localEulerAngles.y < 295)
							{
								targetRotation = Quaternion.Euler(GameLoop.Instance.cubeParentGameObject.transform.localRotation.x, 290, GameLoop.Instance.cubeParentGameObject.transform.localRotation.z);
								GameLoop.Instance.nextTutorial();
							}
							else
							{
								targetRotation = Quaternion.Euler(0, -Xrot, 0) * initialRotation;
							}
						else
						{
							targetRotation = Quaternion.Euler(0, -Xrot, 0) * initialRotation;
						}
					}
					else if ("swipe2" == GameLoop.Instance.tutorialPathList[GameLoop.Instance.tutorialI])
					{
						if (55 < GameLoop.Instance.cubeParentGameObject.transform.localEulerAngles.z)
						{
							if (GameLoop.Instance.cubeParentGameObject.transform.localEulerAngles.z < 65)
							{
								targetRotation = Quaternion.Euler(-17, -79, 60);
								GameLoop.Instance.nextTutorial();
							}
							else
							{
								targetRotation = Quaternion.Euler(Yrot, 0, 0) * initialRotation;
							}
						}
						else
						{
							targetRotation = Quaternion.Euler(Yrot, 0, 0) * initialRotation;
						}
					}
				}
				else
				{
					targetRotation = Quaternion.Euler( Yrot, -Xrot, 0 ) * initialRotation;
				}

			}

		}

	}



	float startTime;
	void OnEnable()
	{
		startTime = Time.time;
	}
	// Update is called once per frame
	void Update () 
	{
		if (enabled && GameLoop.Instance != null)
		{
			// No rotation is written during the first 0.04 s after enabling.
			if (Time.time - startTime > 0.04f)
			{
				GameLoop.Instance.cubeParentGameObject.transform.localRotation = targetRotation;
			}
		}
	}

	void OnFingerDown(FingerDownEvent e)
	{
		GameLoop.Instance.fingerDown++;
		enabled = GameLoop.Instance.cube != null && !GameLoop.Instance.cube.isOpenCube && (GameLoop.Instance.fingerDown == 1) &&
					 GameMenu.Instance != null && GameMenu.Instance.gameObject.activeSelf && !GameMenu.Instance.popupCanvasGroup.gameObject.activeSelf;
	}

	void OnFingerUp(FingerUpEvent e)
	{
		if (GameLoop.Instance != null && GameLoop.Instance.cube)
		{
			GameLoop.Instance.cube.isMove = false;
		}
		
		GameLoop.Instance.fingerDown--;
		// Clamped so that an unmatched up event cannot push the count negative.
		if (GameLoop.Instance.fingerDown < 0)
			GameLoop.Instance.fingerDown = 0;
		enabled = isMoveRestart = GameLoop.Instance.cube != null && !GameLoop.Instance.cube.isOpenCube && (GameLoop.Instance.fingerDown == 1) &&
								  GameMenu.Instance != null && GameMenu.Instance.gameObject.activeSelf && !GameMenu.Instance.popupCanvasGroup.gameObject.activeSelf;
	}
}
