/*
 * Adds nothing to SGUIBase, so it behaves exactly like the base widget.
 */
using UnityEngine;
[System.Serializable]
public class Group_SGUI : SGUIBase {



}
