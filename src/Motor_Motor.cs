/*
 * Moves a rigidbody vehicle along a track curve from Chunk_Manager. FixedUpdate pushes it along
 * its ground-plane forward by gas, turbo and speed multiplier, adds sideways steering, then sets
 * its height from the curve. Update turns it toward the curve direction and leans two spine bones
 * from turn rate and sideways speed. Velocity and its change are measured from position
 * differences each physics step. Tag-based collisions become SendMessage events.
 */
using System;
using UnityEngine;

[Serializable]
public class Motor_Motor : MonoBehaviour
{
	public Transform com;
	public Transform spine_0;
	public Transform spine_1;
	private float smoothTime;
	/// <summary>
	/// Change in velosity between consecutive physics steps.
	/// </summary>
	private Vector3 shetab;
	private Vector3 lastPos;
	[HideInInspector]
	public Vector3 velosity;
	private Vector3 lastVelosity;
	public float drag;
	private float _gass;
	private float _steer;
	private float _speedMul;
	private float _speedMulFinal;
	[HideInInspector]
	public float turbo;
	[HideInInspector]
	public float turboFinal;
	private float sidePos;
	private Vector3 wayDir;
	/// <summary>
	/// Rotation blend weight. At 1 the heading snaps to the curve; a way change drops it to 0, and
	/// it recovers slowly.
	/// </summary>
	private float yLerpWeight;
	private Vector3 curvePos;
	private float zRotMotorSmooth;
	private float lastYRotVal;
	private float yRotVelosity;
	public bool stopWhenChangeWat;

	public Motor_Motor()
	{
		drag = 0.2f;
		turbo = 1f;
		turboFinal = 1f;
		yLerpWeight = 1f;
	}

	public virtual void Start()
	{
		// Unparenting makes the object move in world space independently of its former parent.
		rigidbody.centerOfMass = com.localPosition;
		_speedMul = 1f;
		lastPos = transform.position;
		transform.parent = null;
	}

	public virtual void Update()
	{
		// Drag grows with speed: at speed 10 and drag 0.2 it is 2.
		rigidbody.drag = rigidbody.velocity.magnitude * drag;
		_speedMulFinal = Mathf.Lerp(_speedMulFinal, _speedMul, Time.deltaTime * 6.4f);
		float time = Chunk_Manager.P.PosToTime(transform.position, true);
		smoothTime = Mathf.Lerp(smoothTime, time, 0.01f);
		curvePos = Chunk_Manager.P.TimeToPos(time, true);
		sidePos = Vector3.Distance(curvePos, transform.position);
		wayDir = Chunk_Manager.P.TimeToDir(time, true);
		Vector3 angles = transform.rotation.eulerAngles;
		if (wayDir != Vector3.zero)
		{
			Vector3 targetAngles;
			targetAngles = Quaternion.Euler(Quaternion.LookRotation(wayDir, Vector3.up).eulerAngles).eulerAngles;
			// The factor is yLerpWeight plus dt*3. Near weight 1 it reaches 1 or more and snaps,
			// while just after a way change it blends gradually.
			angles.y = Mathf.LerpAngle(angles.y, targetAngles.y, yLerpWeight + Time.deltaTime * 3f);
			angles.x = Mathf.LerpAngle(angles.x, targetAngles.x, yLerpWeight + Time.deltaTime * 3f);
			// Signed change of the target heading since the last frame, used for the lean.
			yRotVelosity = Mathf.DeltaAngle(targetAngles.y, lastYRotVal);
			lastYRotVal = targetAngles.y;
		}
		yLerpWeight = Mathf.Lerp(yLerpWeight, 1f, Time.deltaTime * 0.12f);
		Quaternion rotation = transform.rotation;
		rotation.eulerAngles = angles;
		transform.rotation = rotation;
		spine_1.localEulerAngles = new Vector3(0f, 0f, zRotMotorSmooth);
		spine_0.localEulerAngles = new Vector3(0f, (0f - zRotMotorSmooth) * 0.3f, 0f);
		// Lean target is turn rate times 500 minus sideways speed times 500, clamped to ±43
		// degrees. For example, a turn rate of 0.02 with no sideways speed gives 10.
		zRotMotorSmooth = Mathf.Lerp(zRotMotorSmooth, Mathf.Clamp(Get_Y_Rot_Velosity() * 500f - GetRightVelosity() * 500f, -43f, 43f), Time.deltaTime * 2f);
	}

	public virtual void OnChangeWay(bool v)
	{
		yLerpWeight = 0f;
		if (stopWhenChangeWat)
		{
			base.enabled = false;
		}
	}

	public virtual void OnStart2Way(float v)
	{
		yLerpWeight = 0f;
	}

	public virtual void ChangePosition(Vector3 v)
	{
		transform.position = v;
		// Resetting lastPos stops the teleport from being measured as velocity on the next step.
		lastPos = transform.position;
	}

	public virtual void Turbo()
	{
		turbo += 0.7f;
	}

	public virtual void FixedUpdate()
	{
		VelosityProcess();
		// The double cross product gives minus the horizontal part of forward, so subtracting it
		// moves forward on the ground plane. A positive _steer moves right at 3.5 units per
		// second.
		transform.position -= (Vector3.Cross(Vector3.Cross(transform.forward, Vector3.up), Vector3.up) * _gass * 0.1f * turboFinal * _speedMulFinal - transform.right * _steer * 3.5f) * Time.deltaTime;
		float y;
		// The curve's height at the new position replaces y. The check below also keeps the car at
		// or above the curve point sampled in Update.
		y = Chunk_Manager.P.TimeToPos(Chunk_Manager.P.PosToTime(transform.position, true), true).y;
		Vector3 position = transform.position;
		position.y = y;
		transform.position = position;
		if (curvePos.y > transform.position.y)
		{
			position = transform.position;
			position.y = curvePos.y;
			transform.position = position;
		}
	}

	public virtual void VelosityProcess()
	{
		// Measured per physics step, not per second.
		velosity = lastPos - transform.position;
		lastPos = transform.position;
		shetab = velosity - lastVelosity;
		lastVelosity = velosity;
	}

	public virtual void OnHitToPlayer()
	{
		UnityEngine.Object.Destroy(gameObject);
	}

	public virtual void SetWheelSteer(float f)
	{
		_steer = f;
	}

	public virtual void SetGass(float f)
	{
		_gass = f;
	}

	public virtual void SetSpeedMul(float f)
	{
		_speedMul = f;
	}

	public virtual Vector3 GetShetab()
	{
		return shetab;
	}

	public virtual float GetForwardShetab()
	{
		return 0f - Vector3.Dot(shetab, transform.forward);
	}

	public virtual float GetForwardVelosity()
	{
		return 0f - Vector3.Dot(velosity, transform.forward);
	}

	public virtual float GetRightVelosity()
	{
		return 0f - Vector3.Dot(velosity, transform.right);
	}

	public virtual float Get_Y_Rot_Velosity()
	{
		return yRotVelosity;
	}

	public virtual void OnCollisionEnter(Collision c)
	{
		if (transform.CompareTag("Player"))
		{
			// On the player, the other object receives OnHitToPlayer, which makes another
			// Motor_Motor destroy itself. The tag then chooses between OnForceHit, OnJumper and
			// OnHit on this object.
			c.transform.BroadcastMessage("OnHitToPlayer", SendMessageOptions.DontRequireReceiver);
			if (c.transform.CompareTag("Obstacle") || c.transform.CompareTag("Obstacle_jump") || c.transform.CompareTag("Obstacle_drift"))
			{
				SendMessage("OnForceHit", c, SendMessageOptions.DontRequireReceiver);
			}
			else if (c.transform.CompareTag("Jumper"))
			{
				SendMessage("OnJumper", c, SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				SendMessage("OnHit", c, SendMessageOptions.DontRequireReceiver);
			}
		}
		else if (c.transform.CompareTag("Obstacle_jump"))
		{
			// On non-player vehicles, hitting jump obstacles triggers Jump, and hitting drift
			// obstacles, the player or jumpers triggers Drift.
			SendMessage("Jump", c, SendMessageOptions.DontRequireReceiver);
		}
		else if (c.transform.CompareTag("Obstacle_drift") || c.transform.CompareTag("Player") || c.transform.CompareTag("Jumper"))
		{
			SendMessage("Drift", c, SendMessageOptions.DontRequireReceiver);
		}
	}
}
