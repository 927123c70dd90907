/*
 * Runs in edit mode too. Each frame it copies inspector or animated values onto child transforms:
 * wheel position, light scale, and body position and rotation lifted and tilted by the characters'
 * WingYOffset values. It also copies camera offsets into CarCamera_Cntrl. Car_Motor reads
 * GetDisFromGround for grounding, and animation events call EVENT_SENDER to switch camera presets.
 */
using System;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
[ExecuteInEditMode]
public class Car_Player_Anim_Helper : MonoBehaviour
{
    public Vector3 bodyPos;
    public Vector3 bodyRot;
    public Vector3 wheelPos;
    public float fanarScale;
    public Vector3 cam_Pos_Offset;
    public Vector3 cam_Rot_Offset;
    public float _carCameraZOffset;
    public Transform _fanar_Trans;
    public Transform _body_Trans;
    public Transform _wheel_Trans;
    public Animator leftCharAnimator;
    public Animator rightCharAnimator;
    public CarCamera_Cntrl carCamera;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        if (_wheel_Trans != null)
            _wheel_Trans.localPosition = wheelPos;
        if (_fanar_Trans != null)
            _fanar_Trans.localScale = new Vector3(1, fanarScale, 1);
        if (_body_Trans != null)
        {
            // Example: each active animator reports WingYOffset 1, so num is 2. The body rises by
            // 1 and pitches 24 degrees on top of the fixed 180-degree z turn.
            float num = 0;
            if (leftCharAnimator != null && leftCharAnimator.active)
                num += leftCharAnimator.GetFloat("WingYOffset");
            if (rightCharAnimator != null && rightCharAnimator.active)
                num += rightCharAnimator.GetFloat("WingYOffset");
            _body_Trans.localPosition = bodyPos + Vector3.up * num * 0.5f;
            _body_Trans.localEulerAngles = bodyRot + Vector3.forward * 180f + Vector3.right * num * 12f;
        }
        if (carCamera != null)
        {
            carCamera.cam_Pos_Offset = cam_Pos_Offset;
            carCamera.cam_Rot_Offset = cam_Rot_Offset;
        }
    }

    public virtual float GetDisFromGround()
    {
        // Body local height, clamped so it is never negative. _body_Trans must be assigned.
        return Mathf.Max(0, _body_Trans.localPosition.y);
    }

    public virtual void EVENT_SENDER(string str)
    {
        // Preset 5 takes effect only if viewData holds at least six entries; otherwise the
        // camera's FixedUpdate skips easing.
        if (str == "Change_Cam_S")
            carCamera.indexViewData = 5;
        else if (str == "Change_Cam_E")
            carCamera.indexViewData = 0;
    }

    public virtual void Main()
    {
    }
}
