/*
 * Each frame, eases this object's local rotation toward openVec while MenuManager.P.isOpenDoor is
 * true and toward closeVec otherwise.
 */
using UnityEngine;

using System;

[Serializable]
public class Menu_sandogh : MonoBehaviour
{
    public Vector3 openVec;
    public Vector3 closeVec;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        var euler = transform.localEulerAngles;
        // With speed 7 at 60 frames per second, t is about 0.117, so each frame closes roughly 12%
        // of the remaining angle; LerpAngle takes the shorter way around 360 degrees.
        var speed = 7;
        if (MenuManager.P.isOpenDoor)
        {
            euler.x = Mathf.LerpAngle(euler.x, openVec.x, Time.deltaTime * speed);
            euler.y = Mathf.LerpAngle(euler.y, openVec.y, Time.deltaTime * speed);
            euler.z = Mathf.LerpAngle(euler.z, openVec.z, Time.deltaTime * speed);
        }
        else
        {
            euler.x = Mathf.LerpAngle(euler.x, closeVec.x, Time.deltaTime * speed);
            euler.y = Mathf.LerpAngle(euler.y, closeVec.y, Time.deltaTime * speed);
            euler.z = Mathf.LerpAngle(euler.z, closeVec.z, Time.deltaTime * speed);
        }
        transform.localEulerAngles = euler;
    }

    public virtual void Main()
    {

    }

}
