/*
 * Displays a given integer speed as text on one text mesh.
 */
using UnityEngine;


[System.Serializable]
public class Tablo_Speed : MonoBehaviour
{
	public TextMesh text;
	
	public virtual void Set_Tablo_Speed (int speed)
	{
		text.text = speed.ToString();
	}
}
