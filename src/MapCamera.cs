/*
 * Pans and pinch-zooms a map camera. `moveProcess` turns mouse drag deltas into world motion
 * through `M2`, and turns two-finger distance changes into field-of-view changes. Both are scaled
 * by `eWeight`, which eases to 1 while `MapManager.P.canCntrl` is true and to 0 otherwise.
 * `cam.fov` follows `fovS` smoothly. `LateUpdate` clamps the position so the visible area stays
 * inside the bound fields, bounces the glide and limits `fovS` to 35–80. `MoveTo` sets x/z
 * directly and passes a speed to `cp`.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class MapCamera : MonoBehaviour
{
	[NonSerialized]
	public static MapCamera P;

	private Vector3 lastTouchPos;

	private Vector3 deltaPos;

	private Vector3 deltaPosL;

	public float maxX_Bound;

	public float minX_Bound;

	public float maxY_Bound;

	public float minY_Bound;

	public Camera cam;

	private bool eMove;

	private float eWeight;

	private float fovS;

	public CameraPoint cp;

	private float deltaZome;

	private float lastZomeDistance;

	public MapCamera()
	{
		eMove = true;
	}

	public virtual void Awake()
	{
		P = this;
		fovS = cam.fov;
	}

	public virtual void Update()
	{
		moveProcess();
		// Targets of -0.1 and 1.1 let the lerp reach 0 or 1 in finite time before Clamp01. When
		// control is lost, pan and zoom fade out.
		eWeight = Mathf.Lerp(eWeight, (!MapManager.P.canCntrl) ? (-0.1f) : 1.1f, Time.deltaTime * 9f);
		eWeight = Mathf.Clamp01(eWeight);
		fovS += deltaZome * eWeight;
		cam.fov = Mathf.Lerp(cam.fov, fovS, Time.deltaTime * 3f);
	}

	public virtual void moveProcess()
	{
		Vector3 position = transform.position;
		bool pressed = false;
		bool released = false;
		bool held = false;
		Vector3 mousePos = Vector3.zero;
		pressed = Input.GetKeyDown(KeyCode.Mouse0);
		held = Input.GetKey(KeyCode.Mouse0);
		released = Input.GetKeyUp(KeyCode.Mouse0);
		mousePos = Input.mousePosition;
		if (pressed)
		{
			lastTouchPos = mousePos;
		}
		else if (held)
		{
			// Pixel delta since the last frame while the button is held.
			deltaPos = mousePos - lastTouchPos;
			deltaPosL = Vector3.Lerp(deltaPosL, deltaPos, Time.deltaTime * 50f);
			lastTouchPos = mousePos;
		}
		else
		{
			// After release `deltaPos` decays toward zero, giving an inertial glide. On the
			// release frame itself it is left as it was.
			if (!released)
			{
				deltaPos = Vector3.Lerp(deltaPos, Vector3.zero, Time.deltaTime * 5f);
			}
		}
		if (Input.touchCount >= 2)
		{
			Vector2 firstTouch = Input.GetTouch(0).position;
			Vector2 secondTouch = Input.GetTouch(1).position;
			// When the second finger has just touched, only a baseline distance is stored, so the
			// first delta is not a jump.
			if (Input.GetTouch(1).phase == TouchPhase.Began)
			{
				lastZomeDistance = Vector2.Distance(secondTouch, firstTouch);
			}
			else
			{
				float distance = Vector2.Distance(secondTouch, firstTouch);
				// Spreading the fingers lowers the fov, which zooms in. A 108 px increase on a
				// 1080-wide screen gives -7 per frame.
				deltaZome = (0f - (distance - lastZomeDistance) / (float)Screen.width) * 70f;
				lastZomeDistance = distance;
			}
		}
		else
		{
			deltaZome = Mathf.Lerp(deltaZome, 0f, Time.deltaTime * 12f);
		}
		transform.position += M2(deltaPos) * eWeight;
	}

	public virtual void SetFov(float f)
	{
		fovS = f;
	}

	public virtual void ZomeProcess()
	{
	}

	public virtual void MoveTo(Vector3 v, float speed)
	{
		Vector3 position = transform.position;
		position.x = v.x;
		position.z = v.z;
		transform.position = position;
		cp.speed = speed;
		cp.Set();
	}

	public virtual void MoveTo(Vector3 v)
	{
		MoveTo(v, 1f);
	}

	public virtual void LateUpdate()
	{
		Vector3 position = transform.position;
		Vector3 areaSize = CameraCollection.P.CameraAreaSize(transform.position.y);
		// The camera centre is kept half an area width or height from each bound. Hitting a bound
		// flips and damps that axis of `deltaPos` by -0.2, a small bounce. Screen y maps to world
		// z, so z checks use the Y bounds and `deltaPos.y`.
		if (position.x > maxX_Bound - areaSize.x / 2f)
		{
			float limit = maxX_Bound - areaSize.x / 2f;
			Vector3 clamped = transform.position;
			clamped.x = limit;
			transform.position = clamped;
			deltaPos.x *= -0.2f;
		}
		if (position.x < minX_Bound + areaSize.x / 2f)
		{
			float limit2 = minX_Bound + areaSize.x / 2f;
			Vector3 clamped2 = transform.position;
			clamped2.x = limit2;
			transform.position = clamped2;
			deltaPos.x *= -0.2f;
		}
		if (position.z > maxY_Bound - areaSize.y / 2f)
		{
			float limit3 = maxY_Bound - areaSize.y / 2f;
			Vector3 clamped3 = transform.position;
			clamped3.z = limit3;
			transform.position = clamped3;
			deltaPos.y *= -0.2f;
		}
		if (position.z < minY_Bound + areaSize.y / 2f)
		{
			float limit4 = minY_Bound + areaSize.y / 2f;
			Vector3 clamped4 = transform.position;
			clamped4.z = limit4;
			transform.position = clamped4;
			deltaPos.y *= -0.2f;
		}
		// The clamp runs here, after `Update` has added this frame's zoom.
		fovS = Mathf.Clamp(fovS, 35f, 80f);
	}

	public virtual Vector3 M2(Vector3 v)
	{
		Vector3 areaSize = CameraCollection.P.CameraAreaSize(transform.position.y);
		// The pixel delta becomes a screen fraction times the visible area. A 108 px drag on a
		// 1080 px screen covering 20 units moves 2 units, negated so the map follows the finger.
		Vector3 normalized = new Vector3(v.x / (float)Screen.width, v.y / (float)Screen.height, 0f);
		return -new Vector3(normalized.x * areaSize.x, 0f, normalized.y * areaSize.y);
	}
}
