/*
 * Moves a car along the track curve from Chunk_Manager by setting its position, not by applying
 * forces. FixedUpdate maps the position to a curve parameter, snaps height to the curve, and moves
 * the car sideways by steer and forward by gas times several multipliers. It also stores the curve
 * direction that Update uses to yaw and pitch the car, and springs the spine transforms from
 * velocity and acceleration. VelosityProcess derives velocity from position changes and
 * acceleration from velocity changes. optimizeWeight scales every getter. Collisions are routed by
 * tag to messages.
 */
using System;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Car_Motor : MonoBehaviour
{
    public Transform com;
    public WheelCollider fr_Wheel;
    public WheelCollider fl_Wheel;
    public WheelCollider br_Wheel;
    public WheelCollider bl_Wheel;
    public Transform spine_0;
    public Transform spine_1;
    public Transform spine_2;
    public Transform spine_3;
    public Transform bodyCar;
    public bool optimize;
    /// <summary>
    /// Change in smoothed velocity between VelosityProcess calls.
    /// </summary>
    private Vector3 shetab;
    private Vector3 lastPos;
    [HideInInspector]
    public Vector3 velosity;
    private Vector3 lastVelosity;
    private float zRotVelosity;
    private float xRotVelosity;
    private float yScaVelosity;
    public float drag = 0.2f;
    private float _gass;
    private float _steer;
    private float _speedMul;
    private float _speedMulFinal;
    /// <summary>
    /// Zero stops forward motion; steering still moves the car sideways.
    /// </summary>
    private float _forceStopMul = 1;
    [HideInInspector]
    public float turbo = 1;
    [HideInInspector]
    public float turboFinal = 1;
    public float slow = 1;
    [HideInInspector]
    public float slowFinal = 1;
    public bool isGrounded;
    [HideInInspector]
    public bool isGroundedLast;
    [HideInInspector]
    public float sidePos;
    private Vector3 wayDir;
    private float yLerpWeight = 1;
    /// <summary>
    /// Blend weight toward the curve's yaw. Way-change events reset it to 0 so the car turns
    /// gradually, and it climbs back toward 1 at rate 2.
    /// </summary>
    private float yLerpWeight2 = 1;
    private float sideSteerPos;
    private Vector3 curvePos;
    private float fakeGravityWeight;
    public Car_Player_Anim_Helper animSystem;
    private float y_VelosityAngle;
    private float y_VelosityAngleS;
    private float rightVelosityS;
    public ParticleSystem wheelPartivle_L;
    public ParticleSystem wheelPartivle_R;
    private float startEngineWeight;
    private float y_lastAngle;
    public bool isFreez;
    /// <summary>
    /// Scales outputs: 0 while optimize is set, easing toward 1.1 otherwise. Freez and UnFreez
    /// reset it to 0, so motion effects ramp back in.
    /// </summary>
    private float optimizeWeight;
    public bool stopWhenChangeWat;

    public virtual void Start()
    {
        if (rigidbody && com)
            rigidbody.centerOfMass = com.localPosition;
        _speedMul = 1;
        lastPos = transform.position;
        transform.parent = null;
        VelosityProcess();
        VelosityProcess();
        y_lastAngle = transform.rotation.eulerAngles.y;
        if (wheelPartivle_L != null && wheelPartivle_R != null)
            wheelPartivle_L.enableEmission = wheelPartivle_R.enableEmission = false;
    }

    public virtual void Update()
    {
        if (!optimize)
        {
            Car_Motor _car_Motor = this;
            // Grounded when there is no anim helper or its body height is below 1.2.
            bool flag = animSystem == null;
            if (!flag)
                flag = animSystem.GetDisFromGround() < 1.2f;
            _car_Motor.isGrounded = flag;
            // OnLandCar is sent only on the frame grounding turns true.
            if (isGroundedLast != isGrounded && isGrounded)
                transform.BroadcastMessage("OnLandCar", SendMessageOptions.DontRequireReceiver);
        }
        turboFinal = Mathf.Lerp(turboFinal, turbo, Time.deltaTime * 5f);
        slowFinal = Mathf.Lerp(slowFinal, slow, Time.deltaTime * 5f);
        isGroundedLast = isGrounded;
        _speedMulFinal = Mathf.Lerp(_speedMulFinal, _speedMul, Time.deltaTime * 6.4f);
        // With optimize set, t is 1, so the weight drops to 0 at once. Otherwise it gains about
        // 1.1/60 per frame at 60 fps.
        optimizeWeight = Mathf.Lerp(optimizeWeight, !optimize ? 1.1f : 0, !optimize ? Time.deltaTime * 1f : 1);
        Vector3 euler_angles = transform.rotation.eulerAngles;
        // wayDir stays zero until FixedUpdate sets it, and LookRotation needs a non-zero
        // direction.
        if (wayDir != Vector3.zero)
        {
            Vector3 eulerAngles = Quaternion.Euler(Quaternion.LookRotation(wayDir, Vector3.up).eulerAngles).eulerAngles;
            // Yaw blends by yLerpWeight2; pitch snaps straight to the curve's pitch.
            euler_angles.y = Mathf.LerpAngle(euler_angles.y, eulerAngles.y, yLerpWeight2);
            euler_angles.x = eulerAngles.x;
        }
        yLerpWeight = Mathf.Lerp(yLerpWeight, 1f, Time.deltaTime * 3);
        yLerpWeight2 = Mathf.Lerp(yLerpWeight2, 1f, Time.deltaTime * 2);
        Quaternion quaternion = transform.rotation;
        quaternion.eulerAngles = euler_angles;
        transform.rotation = quaternion;
    }

    public virtual void OnChangeWay(bool v)
    {
        yLerpWeight = yLerpWeight2 = 0;
    }

    public virtual void OnStart2Way(float v)
    {
        yLerpWeight = yLerpWeight2 = 0;
    }

    public virtual void ChangePosition(Vector3 v)
    {
        transform.position = v;
        // Resetting lastPos keeps a teleport from showing up as velocity.
        lastPos = transform.position;
    }

    public virtual void UnFreez()
    {
        isFreez = false;
        optimizeWeight = 0;
    }

    public virtual void Freez()
    {
        isFreez = true;
        optimizeWeight = 0;
    }

    public virtual void Nitro_On()
    {
        turbo = 1.5f;
    }

    public virtual void Nitro_On(float s)
    {
        turbo = s;
    }

    public virtual void Nitro_Off()
    {
        turbo = 1;
    }

    public virtual void Slow_On()
    {
        slow = 0.5f;
    }

    public virtual void Slow_Off()
    {
        slow = 1;
    }

    public virtual void FixedUpdate()
    {
        // Movement pauses when the game is effectively stopped.
        if (!(Time.timeScale >= 0.01f))
            return;
        if (!isFreez)
        {
            // Position maps to a curve parameter and back to the curve point. The car keeps its
            // own x and z but takes the curve's height.
            float num = Chunk_Manager.P.PosToTime(transform.position, optimize);
            curvePos = Chunk_Manager.P.TimeToPos(num, optimize);
            float y_2 = Chunk_Manager.P.TimeToPos(num, optimize).y;
            Vector3 position = transform.position;
            position.y = y_2;
            transform.position = position;
            // Moves 3.5 units per second per unit of steer along the car's right axis.
            transform.position = transform.position + transform.right * _steer * 3.5f * Time.deltaTime;
            // Example: gas 1 with all multipliers at 1 and a 0.02 step moves 0.0028 per step.
            // Turbo 1.5 makes it 0.0042.
            transform.position = transform.position + transform.forward * (_gass * 0.14f * turboFinal * slowFinal * _speedMulFinal * _forceStopMul * Time.fixedDeltaTime);
            // Unsigned distance from the curve point.
            sidePos = Vector3.Distance(curvePos, transform.position);
            wayDir = Chunk_Manager.P.TimeToDir(num, 2, optimize);
            // Roll is forced to 0 every step.
            int z = 0;
            Vector3 angles = transform.eulerAngles;
            angles.z = z;
            transform.eulerAngles = angles;
            if (!optimize)
            {
                Vector3 localEulerAngles = spine_0.localEulerAngles;
                // Body lean: roll follows sideways velocity and pitch follows forward
                // acceleration, through springs.
                localEulerAngles.z = Util.Spring(localEulerAngles.z, GetRightVelosity() * 10f * optimizeWeight, 1.8f, Time.fixedDeltaTime * 5f, ref zRotVelosity);
                localEulerAngles.x = Util.Spring(localEulerAngles.x, GetForwardShetab() * 40f * optimizeWeight, 0.8f, Time.fixedDeltaTime * 2f, ref xRotVelosity);
                localEulerAngles.y = 0;
                spine_0.localEulerAngles = localEulerAngles;
                // Bounce height follows vertical acceleration, clamped to [-0.1, 0.4].
                float y = Util.Spring(spine_1.localPosition.y, Mathf.Clamp(Vector3.Dot(shetab, transform.up) * 20f * optimizeWeight, -0.1f, 0.4f), 60.8f * Time.deltaTime, Time.deltaTime * 2f, ref yScaVelosity);
                Vector3 localPosition = spine_1.localPosition;
                localPosition.y = y;
                spine_1.localPosition = localPosition;
                rightVelosityS = Mathf.Lerp(rightVelosityS, GetRightVelosity(), Time.fixedDeltaTime * 12f);
                spine_3.localEulerAngles = new Vector3(0, rightVelosityS * 60f - y_VelosityAngleS * 21f + _steer * 2f, 0) * optimizeWeight;
                y_VelosityAngle = Mathf.DeltaAngle(transform.rotation.eulerAngles.y, y_lastAngle);
                y_lastAngle = transform.rotation.eulerAngles.y;
                if (wheelPartivle_L != null && wheelPartivle_R != null)
                {
                    ParticleSystem particleSystem = wheelPartivle_L;
                    ParticleSystem particleSystem2 = wheelPartivle_R;
                    bool flag;
                    bool flag2;
                    // Both wheel emitters run only while the absolute drift value is above 0.6 and
                    // the car is grounded.
                    flag = (flag2 = Mathf.Abs(GetDriftValue()) > 0.6f);
                    if (flag2)
                        flag = isGrounded;
                    bool flag3 = flag;
                    particleSystem2.enableEmission = flag;
                    particleSystem.enableEmission = flag3;
                }
                y_VelosityAngleS = Mathf.LerpAngle(y_VelosityAngleS, y_VelosityAngle, Time.fixedDeltaTime * 2f);
            }
        }
        // In optimized mode velocity is not tracked, and the getters also return 0 through
        // optimizeWeight.
        if (!optimize)
            VelosityProcess();
    }

    public virtual float GetDriftValue()
    {
        float rightVelosity = GetRightVelosity();
        // The magnitudes add, and the sign follows sideways velocity. Example: smoothed yaw change
        // 0.2 and right velocity 0.1 give 0.4 + 0.3 = 0.7.
        return (Mathf.Abs(y_VelosityAngleS * 2f) + Mathf.Abs(rightVelosity * 3f)) * Mathf.Sign(rightVelosity);
    }

    public virtual void VelosityProcess()
    {
        velosity = Vector3.Lerp(velosity, lastPos - transform.position, Time.deltaTime * 10f);
        lastPos = transform.position;
        shetab = velosity - lastVelosity;
        lastVelosity = velosity;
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
        return shetab * optimizeWeight;
    }

    public virtual float GetForwardShetab()
    {
        return Vector3.Dot(shetab, transform.forward) * optimizeWeight;
    }

    public virtual float GetRightShetab()
    {
        return Vector3.Dot(shetab, transform.right) * optimizeWeight;
    }

    public virtual float GetForwardVelosity()
    {
        // Negated because velosity points opposite to the motion.
        return -Vector3.Dot(velosity, transform.forward) * optimizeWeight;
    }

    public virtual float GetRightVelosity()
    {
        return -Vector3.Dot(velosity, transform.right) * optimizeWeight;
    }

    public virtual void OnHitToPlayer()
    {
    }

    public virtual void ForceStopEngine()
    {
        _forceStopMul = 0;
    }

    public virtual void UnForceStopEngine()
    {
        _forceStopMul = 1;
    }

    /// <summary>
    /// For the player, the other object is told OnHitToPlayer, then the tag picks a force hit, a
    /// jumper or a plain hit. For other cars, the tag picks Jump or Drift.
    /// </summary>
    public virtual void OnCollisionEnter(Collision c)
    {
        if (transform.CompareTag("Player"))
        {
            c.transform.BroadcastMessage("OnHitToPlayer", SendMessageOptions.DontRequireReceiver);
            if (c.transform.CompareTag("Obstacle") || c.transform.CompareTag("Obstacle_jump") || c.transform.CompareTag("Obstacle_drift"))
                SendMessage("OnForceHit", c, SendMessageOptions.DontRequireReceiver);
            else if (c.transform.CompareTag("Jumper"))
            {
                SendMessage("OnJumper", c, SendMessageOptions.DontRequireReceiver);
                VocalManager.P.Play("SakoParesh", "All");
            }
            else if (!c.transform.CompareTag(string.Empty))
                SendMessage("OnHit", c, SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            if (c.transform.CompareTag("Obstacle_jump") || c.transform.CompareTag("Wood"))
                SendMessage("Jump", c, SendMessageOptions.DontRequireReceiver);
            else if (c.transform.CompareTag("Obstacle_drift") || c.transform.CompareTag("Player") || c.transform.CompareTag("Jumper"))
                SendMessage("Drift", c, SendMessageOptions.DontRequireReceiver);
        }
    }
}
