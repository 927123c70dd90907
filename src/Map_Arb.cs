/*
 * Declares empty virtual Start, Update and Main methods that subclasses may override.
 */
using UnityEngine;

[System.Serializable]
public class Map_Arb : MonoBehaviour
{
    public virtual  void  Start (){}
    public virtual  void  Update (){}
    public virtual  void  Main (){}
}
