/*
 * Plays a named animation clip on this object, taking the clip name from SetData.
 */
using UnityEngine;

[System.Serializable]
public class Animation_SGUI:SGUIBase 
{
	public virtual void Play(string str)
		{
			animation.Play(str);
		}
		
	public override void SetData(object obj)
	{
			
		string strr = (string) obj;
		
		Play(strr);
	}	
}
