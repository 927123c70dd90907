/*
 * Classifies the first touch into swipes and double taps and exposes them through static queries
 * on the instance in `P`. Update clears every flag each frame. While a gesture is open it calls
 * `process` with a 5% threshold, and lifting the finger runs one last check at 2%. A gesture
 * closes at its first detected direction, so each swipe reads true for one frame, and only once
 * `GameManager.P.isStartedGame` is true.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class SwipeScreen : MonoBehaviour
{
	[NonSerialized]
	public static SwipeScreen P;

	private Vector2 downVectorPostion;

	private Vector2 upVectorPostion;

	private Vector2 cuVectorPostion;

	private bool ended;

	private bool isSwipeUp;

	private bool isSwipeDown;

	private bool isSwipeLeft;

	private bool isSwipeRight;

	private bool isDoubleTap;

	private float doubleTapTimer;

	public virtual void Awake()
	{
		P = this;
		// Starting as ended means nothing is classified before the first finger-down.
		ended = true;
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		isSwipeUp = (isSwipeDown = (isSwipeLeft = (isSwipeRight = (isDoubleTap = false))));
		if (Input.touchCount > 0)
		{
			Touch touch = Input.GetTouch(0);
			cuVectorPostion = touch.position;
			if (touch.phase == TouchPhase.Began)
			{
				downVectorPostion = touch.position;
				OnFingerDown();
			}
			else if (touch.phase == TouchPhase.Ended)
			{
				upVectorPostion = touch.position;
				OnFingerUp();
			}
		}
		if (!ended)
		{
			process(0.05f);
		}
	}

	public virtual void process(float threshold)
	{
		float screenMax = Mathf.Max(Screen.height, Screen.width);
		// Both deltas are fractions of the screen size. `dx` is positive when the finger moved
		// left, `dy` when it moved up.
		float dx = (downVectorPostion.x - cuVectorPostion.x) / (float)Screen.width;
		float dy = (cuVectorPostion.y - downVectorPostion.y) / (float)Screen.height;
		// Vertical wins when |dy| exceeds 1.2·|dx| and is above half the threshold. With a
		// threshold of 0.05, dy=-0.04 and dx=0.01 give a down swipe.
		if ((0f - dy) > Mathf.Abs(dx * 1.2f) && !(Mathf.Abs(dy) <= threshold * 0.5f))
		{
			ended = true;
			isSwipeDown = true;
			// Setting the timer far in the past keeps the next tap after a swipe from counting as
			// a double tap.
			doubleTapTimer = -10f;
		}
		else if (dy > Mathf.Abs(dx * 1.2f) && !(Mathf.Abs(dy) <= threshold * 0.5f))
		{
			ended = true;
			isSwipeUp = true;
			doubleTapTimer = -10f;
		}
		else if (dx * 1.2f > Mathf.Abs(dy) && !(Mathf.Abs(dx) <= threshold))
		{
			ended = true;
			isSwipeLeft = true;
			doubleTapTimer = -10f;
		}
		else if ((0f - dx) * 1.2f > Mathf.Abs(dy) && !(Mathf.Abs(dx) <= threshold))
		{
			ended = true;
			isSwipeRight = true;
			doubleTapTimer = -10f;
		}
	}

	public virtual void OnFingerDown()
	{
		// A finger-down within 0.22 s of the previous one is a double tap, and it also hides the
		// tutorial UI if the tutorial has not ended.
		if (!(Time.realtimeSinceStartup - doubleTapTimer >= 0.22f))
		{
			isDoubleTap = true;
			if (TutorialManager.P != null)
			{
				if (!TutorialManager.P.isEnded)
				{
					TutorialManager.OnHideUI();
				}
			}
		}
		UpdateDoubleTapTimer();
		ended = false;
	}

	public virtual void UpdateDoubleTapTimer()
	{
		doubleTapTimer = Time.realtimeSinceStartup;
	}

	public virtual void OnFingerUp()
	{
		if (!ended)
		{
			process(0.02f);
		}
		ended = true;
	}

	public static bool IsSwipeUp()
	{
		bool result = P.isSwipeUp;
		if (result)
		{
			result = GameManager.P.isStartedGame;
		}
		return result;
	}

	public static bool IsSwipeDown()
	{
		bool result = P.isSwipeDown;
		if (result)
		{
			result = GameManager.P.isStartedGame;
		}
		return result;
	}

	public static bool IsSwipeLeft()
	{
		bool result = P.isSwipeLeft;
		if (result)
		{
			result = GameManager.P.isStartedGame;
		}
		return result;
	}

	public static bool IsSwipeRight()
	{
		bool result = P.isSwipeRight;
		if (result)
		{
			result = GameManager.P.isStartedGame;
		}
		return result;
	}

	public static bool IsDoubleTap()
	{
		bool result = P.isDoubleTap;
		if (result)
		{
			result = GameManager.P.isStartedGame;
		}
		return result;
	}

	public static bool IsDoubleTapLeft()
	{
		bool result = IsDoubleTap();
		if (result)
		{
			// A tap exactly at the horizontal centre counts as neither left nor right.
			result = P.downVectorPostion.x < Screen.width / 2;
		}
		return result;
	}

	public static bool IsDoubleTapRight()
	{
		bool result = IsDoubleTap();
		if (result)
		{
			result = P.downVectorPostion.x > Screen.width / 2;
		}
		return result;
	}
}
