/// <summary>
/// Registers this point with CameraCollection.P at a speed, on Start when autoSet is set or
/// whenever Set is called, and reports its transform, field of view and position.
/// </summary>
[System.Serializable]
public class CameraPoint : UnityEngine.MonoBehaviour
{
    public UnityEngine.Camera myFakeCam;
    public bool autoSet;
    public float speed = 1;
    public virtual void Start () {
        if (autoSet)
            Set();
    }
    public virtual void Update () {
        
    }
    public virtual UnityEngine.Transform GetTransform () {
        return transform;
    }
    public virtual float GetFov () {
        // Without myFakeCam assigned, 60 is returned.
        return (!myFakeCam ? 60 : myFakeCam.fov);
    }
    public virtual void Set () {
        Set(speed);
    }
    public virtual void Set (float speed) {
        CameraCollection.P.Set(this, speed);
    }
    public virtual void SetPosition (UnityEngine.Vector3 pos) {
        // Keeps y: pos (7,0,9) on (1,5,2) gives (7,5,9).
        UnityEngine.Vector3 temp = GetTransform().position;
        temp.x = pos.x;
        temp.z = pos.z;
        GetTransform().position = temp;
    }
    public virtual UnityEngine.Vector3 GetPosition () {
        return transform.position;
    }
}
