/*
 * Spreads a '#'-separated greeting across three text meshes, shrinking each line's characters as
 * its text gets longer.
 */
using UnityEngine;


[System.Serializable]
public class Tablo_wellcome : MonoBehaviour
{
	public TextMesh line1;
	public TextMesh line2;
	public TextMesh line3;
	
	public virtual void Set_Tablo_Wellcom (string str)
	{
		string[] split = str.Split('#');
		// Three parts fill the lines in reverse order, and one part fills the middle line and
		// clears the others. Any other count keeps the previous texts.
		if(split.Length == 3)
		{
			line1.text = split[2];
			line2.text = split[1];
			line3.text = split[0];
		}
		else if(split.Length == 1)
		{
			line2.text = split[0];
			line1.text = string.Empty;
			line3.text = string.Empty;
		}
		
		line1.characterSize = 0.25f/(1+line1.text.Length*0.02f);
		line2.characterSize = 0.4f/(1+line2.text.Length*0.02f);
		line3.characterSize = 0.25f/(1+line3.text.Length*0.02f);
	}
}
