/*
 * Drives a 3D button from touch messages. C_TouchInSide or C_TouchDown presses it, swaps to
 * downTexture and notifies the receivers. Update releases it once no press has been reported for
 * about two frames. While pressed, the mesh eases up to expand times its rest scale, and it eases
 * back after release, when a short wobble can also start. Visable switches the collider and
 * texture to turn input on or off.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class BTN_Over : MonoBehaviour {


   public GameObject resiverMessage;
   public GameObject resiverMessage2;

   public string messageText;



   public Transform meshBTN;


   private Vector3 firstScale;


   public bool withRotateEffect;

   public float expand=1.2f;

   private bool isDown;


   private float rotateWeight;


   public Texture2D downTexture;
   public Texture2D upTexture;
   public Texture2D visableTexture;

   public bool soundOn=true;

   private int lastIdTouch=-100;
   private int counter;

   public virtual void Start () {

      lastIdTouch=-100;
      if(meshBTN)firstScale=meshBTN.transform.localScale;
      if(upTexture && meshBTN)meshBTN.renderer.material.mainTexture=upTexture;


   }



   public virtual float GetValue () {
      return  isDown ? 1 : 0;
   }

   public virtual void Update () {

      if(withRotateEffect) transform.eulerAngles=new Vector3(0,0,Mathf.Sin(Time.time*9)*19*rotateWeight);

      if(meshBTN)
      if(isDown)meshBTN.localScale=Vector3.Lerp(meshBTN.localScale, firstScale*expand,Time.deltaTime*22);
      else
      if(!isDown)meshBTN.localScale=Vector3.Lerp(meshBTN.localScale, firstScale,Time.deltaTime*6);


      // Every press sets counter to 2 and each frame lowers it, so a held button releases on the
      // first frame counter is at or below zero, about two frames after the last press report.
      if(isDown && counter<=0)C_TouchOutSide();
      counter--;

   }




   public virtual void CallWithMessageName (string str) {


      if(messageText == str)
      {


         transform.parent.BroadcastMessage("ShowEffect",SendMessageOptions.DontRequireReceiver);
         // Id 100 is positive, so further calls skip the press block until the button is released.
         C_TouchInSide(100);

      }


   }

   public virtual void C_TouchInSide (int i) {


      if(lastIdTouch<=0)
      {


         if(!isDown)
         {


            if(resiverMessage)resiverMessage.SendMessage("MSG_OVER",messageText,SendMessageOptions.DontRequireReceiver);
            if(resiverMessage2)resiverMessage2.SendMessage("MSG_OVER",messageText,SendMessageOptions.DontRequireReceiver);
         }


         isDown=true;
         if(downTexture && meshBTN)meshBTN.renderer.material.mainTexture=downTexture;

         // Sent only on the first press after a reset to -100; a stored id of 0 still passes the
         // outer check but skips this message.
         if(lastIdTouch<0 && resiverMessage)resiverMessage.gameObject.SendMessage("MSG",messageText,SendMessageOptions.DontRequireReceiver);
         lastIdTouch=i;


      }

      counter=2;
   }

   public virtual void C_TouchDown (int i) {
      C_TouchInSide(i);
   }

   public virtual void C_TouchOutSide () {

      if(upTexture && meshBTN)meshBTN.renderer.material.mainTexture=upTexture;

      lastIdTouch=-100;
      isDown=false;
      if(withRotateEffect) StartCoroutine("RotateEffect");

   }



   public virtual void Visable (bool b) {


      if(b)
      {


         if(upTexture && meshBTN)meshBTN.renderer.material.mainTexture=upTexture;
         collider.enabled=true;
      }
      else
      {

         if(visableTexture && meshBTN)meshBTN.renderer.material.mainTexture=visableTexture;
         collider.enabled=false;
      }
   }


   /// <summary>
   /// Ramps rotateWeight up over about a third of a second, holds it for half a second, then ramps
   /// it down, scaling the wobble in Update.
   /// </summary>
   public virtual IEnumerator RotateEffect () {

      while (rotateWeight<1)
      {
         rotateWeight+=Time.deltaTime*3;
         yield return null;	
      }

      yield return new WaitForSeconds(0.5f);


      while (rotateWeight>0)
      {

         rotateWeight-=Time.deltaTime*3;
         yield return null;
      }

   }


}
