/*
 * A chase camera that trails a target car. Start copies the selected ViewData preset into the
 * working offsets and caches the target's Car_Motor and yaw. After 1.4 seconds it detaches the
 * camera. FixedUpdate calls Metod2 to move and turn the camera, measures the target's yaw change
 * for each step, and eases the offsets and base field of view toward the current preset plus any
 * offsets set by other scripts. Update changes the field of view with forward speed, smooths the
 * yaw change and eases the pull-back used when hit. Changing indexViewData switches presets
 * smoothly rather than at once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class CarCamera_Cntrl : MonoBehaviour
{
    /// <summary>
    /// Other scripts reach the camera through P. Each Awake overwrites it, so if there are several
    /// instances, the last one to wake is used.
    /// </summary>
    [NonSerialized]
    public static CarCamera_Cntrl P;
    public Car_Motor carMotor;
    public CarCamera_Cntrl.ViewData[] viewData;
    /// <summary>
    /// Start reads viewData at this index without a bounds check, so it must be valid then.
    /// FixedUpdate skips easing when the index is out of range.
    /// </summary>
    public int indexViewData;
    public Camera cam;
    public float offsetZ;
    public Vector3 offset;
    public Vector3 offsetRot;
    public Transform target;
    private float sT;
    private float lastT;
    public float baseFov = 60;
    public float cam_Y_Offset_1;
    public Vector3 cam_Pos_Offset;
    private Vector3 cam_Pos_Offset2;
    public Vector3 cam_Rot_Offset;
    private Vector3 cam_Rot_Offset2;
    public CameraPoint myCp;
    /// <summary>
    /// Signed yaw change of the target for each physics step, in degrees. The smoothed copy below
    /// becomes camera roll in Metod2.
    /// </summary>
    private float y_VelosityAngle;
    private float y_VelosityAngleS;
    private float y_lastAngle;
    public float fovWeight = 1;
    /// <summary>
    /// While hit is true, hitOffset.z climbs toward 10 at rate 4; otherwise it returns to 0 at rate
    /// 1. This pushes the camera along the target's forward axis.
    /// </summary>
    public bool hit;
    private Vector3 hitOffset;

    public virtual void Awake()
    {
        P = this;
    }

    public virtual IEnumerator Start()
    {
        offsetZ = viewData[indexViewData].offsetZ;
        offset = viewData[indexViewData].offset;
        offsetRot = viewData[indexViewData].offsetRot;
        baseFov = viewData[indexViewData].baseFov;
        y_lastAngle = target.rotation.eulerAngles.y;
        carMotor = target.GetComponent(typeof(Car_Motor)) as Car_Motor;
        // Until this wait ends, the camera stays parented and moves with its parent.
        yield return new WaitForSeconds(1.4f);
        transform.parent = null;
    }

    public virtual void SetCamera(float speed)
    {
        myCp.Set(speed);
    }

    public virtual void Update()
    {
        // Example: baseFov 60, forward velocity 2 and fovWeight 1 give 60 - 2*3*1 = 54.
        cam.fov = baseFov - carMotor.GetForwardVelosity() * 3f * fovWeight;
        y_VelosityAngleS = Mathf.LerpAngle(y_VelosityAngleS, y_VelosityAngle, Time.deltaTime * 1.9f);
        if (!Application.isPlaying)
            Metod2();
        hitOffset.z = Mathf.Lerp(hitOffset.z, !hit ? 0 : 10, (!hit ? 1 : 4) * Time.deltaTime);
    }

    public virtual void OnChangeWay(bool v)
    {
    }

    public virtual void OnStart2Way(float v)
    {
    }

    public virtual void FixedUpdate()
    {
        Metod2();
        // DeltaAngle(current, last) is last minus current, wrapped into [-180, 180]. Example: last
        // 359 and current 1 give -2.
        y_VelosityAngle = Mathf.DeltaAngle(target.rotation.eulerAngles.y, y_lastAngle);
        y_lastAngle = target.rotation.eulerAngles.y;
        if (viewData.Length > indexViewData)
        {
            // Every field eases by fixedDeltaTime*speedLerp each step. With a 0.02 step and
            // speedLerp 2, it closes 4% of the gap.
            offsetZ = Mathf.Lerp(offsetZ, viewData[indexViewData].offsetZ, Time.fixedDeltaTime * viewData[indexViewData].speedLerp);
            offset = Vector3.Lerp(offset, viewData[indexViewData].offset + cam_Pos_Offset + cam_Pos_Offset2, Time.fixedDeltaTime * viewData[indexViewData].speedLerp);
            offsetRot = Vector3.Lerp(offsetRot, viewData[indexViewData].offsetRot + cam_Rot_Offset + cam_Rot_Offset2, Time.fixedDeltaTime * viewData[indexViewData].speedLerp);
            baseFov = Mathf.Lerp(baseFov, viewData[indexViewData].baseFov, Time.fixedDeltaTime * viewData[indexViewData].speedLerp);
        }
    }

    public virtual void Metod2()
    {
        // Goal point: target position, plus the rotated preset offset and hit offset, minus a
        // sideways shift of 0.3 times Chunk_Manager's side offset, plus cam_Y_Offset_1 upward.
        // vector runs from the camera to that point.
        Vector3 vector = target.position + ((target.rotation * (offset + hitOffset - new Vector3(Chunk_Manager.P.GetSideOfsetPosition(target.position, false) * 0.3f, 0, 0))) + Vector3.up * cam_Y_Offset_1) - transform.position;
        // The gap is split along the target's axes. With a 0.02 step, 30% of the sideways gap and
        // 18% of the vertical gap close each step. The forward gap closes fully, so the camera
        // never lags along the car's heading.
        transform.position = transform.position + target.right * Vector3.Dot(vector, target.right) * Time.fixedDeltaTime * 15f + target.up * Vector3.Dot(vector, target.up) * Time.fixedDeltaTime * 9f + target.forward * Vector3.Dot(vector, target.forward) * 1;
        // Roll is -20 times the smoothed yaw change. Example: 1 degree per step tilts the camera
        // -20 degrees about z.
        transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(target.rotation.eulerAngles + offsetRot + new Vector3(0, 0, -y_VelosityAngleS * 20f)), Time.fixedDeltaTime * 9f);
    }

    public virtual void SetOffsetPos2(Vector3 v)
    {
        // Added on top of the preset and cam_Pos_Offset in FixedUpdate.
        cam_Pos_Offset2 = v;
    }

    public virtual void SetOffsetRot2(Vector3 v)
    {
        cam_Rot_Offset2 = v;
    }

    /// <summary>
    /// One camera preset. speedLerp sets how fast FixedUpdate eases toward it.
    /// </summary>
    [Serializable]
    public class ViewData
    {
        public float offsetZ;
        public Vector3 offset;
        public Vector3 offsetRot;
        public float baseFov;
        public float speedLerp = 2;
    }
}
