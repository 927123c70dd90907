/*
 * Drives a touchable button. A touch-down records the touch id, shows the down texture and marks
 * it held. A touch-up with the same id shows the up texture, sends MSG to up to two receivers,
 * sends BTN_INDEX with index to the parent, and optionally starts a wobble. Update eases the mesh
 * scale toward the enlarged or original size each frame. GUIStart captures firstScale; without it
 * the scale target stays zero.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class BTN : SGUIBase
{	
	public GameObject resiverMessage;	
	public string messageText;
	
	public GameObject resiverMessage2;	
	public string messageText2;
	public GameObject resiverMessageIndex;
	
	
	public Transform meshBTN;
	private Vector3 firstScale;
	public bool withRotateEffect;
	public float expand = 1.2f;
	
	//сначала узнаем нажималась ли кнопка
	//если да и при этом пользователь отожал палец то сделать событие
	private bool isDown=false;
	private float rotateWeight;
	
	public Texture2D downTexture;
	public Texture2D upTexture;
	public Texture2D visableTexture;
	
	public bool soundOn = true;
	
	public override void GUIStart ()
	{
		// -100 is the no-active-touch value that C_TouchUp and OnTouchUp compare against.
		lastIdTouch = -100;
		if(meshBTN)
			firstScale = meshBTN.transform.localScale;	
		if(upTexture && meshBTN)
			meshBTN.renderer.material.mainTexture = upTexture;
	}
			
	public virtual bool IsDown ()
	{
		return isDown;
	}
	
	public virtual void Update ()
	{
		if(withRotateEffect)
			transform.eulerAngles = new Vector3(0,
				0,
				Mathf.Sin(Time.time*9)*19*rotateWeight);
			
		// Grows fast (rate 22) toward expand times the original scale while held and shrinks back
		// slower (rate 6); e.g. expand 1.2 on scale 1 targets 1.2.
		if(meshBTN)
			if(isDown)								
				meshBTN.localScale = Vector3.Lerp(meshBTN.localScale, firstScale*expand, Time.deltaTime*22);
			else if(!isDown)						
				meshBTN.localScale = Vector3.Lerp(meshBTN.localScale, firstScale, Time.deltaTime*6);
	}
	int lastIdTouch=-100;
	public virtual void C_TouchDown(int i)
	{
		lastIdTouch=i;
		
		isDown = true;		
		if(downTexture && meshBTN)
			meshBTN.renderer.material.mainTexture = downTexture;
	}
	
	public virtual void C_TouchUp(int i)
	{
		// Only the touch that pressed the button fires it; releases with other ids are ignored.
		if(lastIdTouch == i)
		{	
			if(upTexture && meshBTN)
				meshBTN.renderer.material.mainTexture = upTexture;
			
			if(resiverMessage)
				resiverMessage.SendMessage("MSG", messageText ,SendMessageOptions.DontRequireReceiver);
			
			if(resiverMessage2)
				resiverMessage2.SendMessage("MSG", messageText2 ,SendMessageOptions.DontRequireReceiver);
			
			//Если есть BTN родитель, то отправить ему сообщение о номере нажатой клавиши
			if(transform.parent)
				transform.parent.SendMessage("BTN_INDEX", index ,SendMessageOptions.DontRequireReceiver);

			lastIdTouch=-100;
			isDown = false;
			if(withRotateEffect)
				StartCoroutine("RotateEffect");
		}
	}
	
	
	public virtual void OnTouchDown (int i)
	{
	}
	
	public virtual void Visable(bool b)
	{
		if(b)
		{
			if(upTexture && meshBTN)
				meshBTN.renderer.material.mainTexture = upTexture;
			
			this.collider.enabled = true;
		}	
		else
		{
			if(visableTexture && meshBTN)
				meshBTN.renderer.material.mainTexture = visableTexture;
			
			this.collider.enabled = false;
		}
	}
	
	/// <summary>
	/// Releases like C_TouchUp but sends no messages and starts no wobble.
	/// </summary>
	public virtual void OnTouchUp (int i)
	{
		if(lastIdTouch == i)
		{	
			lastIdTouch=-100;
			isDown = false;
			
			if(upTexture && meshBTN)
				meshBTN.renderer.material.mainTexture = upTexture;
		}
	}
	
	
	//Выделить
	public virtual IEnumerator RotateEffect()
	{		
		// The weight ramps to 1 in about a third of a second, holds half a second, then ramps
		// back; Update scales the 19-degree wobble by it.
		while(rotateWeight<1)
		{
			rotateWeight+=Time.deltaTime*3;
			yield return null;
		}	
		
		yield return new WaitForSeconds(0.5f);
		
		while(rotateWeight>0)
		{
			rotateWeight-=Time.deltaTime*3;
			yield return null;
		}
	}
}
