/*
 * Shows a city's star badge and name above its map place. It toggles an animator by the camera's
 * distance and pops each star transform with a scale bounce.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Map_StarInfo : MonoBehaviour
{
    Animator    anim ;
    public Transform   start1 ;
    public Transform   start2 ;
    public Transform   start3 ;
    public GameObject  particle ;
    public bool     canShow ;
    
    public TextMesh       txtCityName ;
    
    
    
    public virtual  void  Start (){
        // The Animator must sit on a child named "anim", because Update uses it every frame.
        anim = transform.Find("anim").GetComponent(typeof(Animator)) as Animator;
    }
    
    
    
    public virtual  void  Update (){
        
        
        Vector3 p1 = transform.position ;
        Vector3 p2 = CameraCollection.P.transform.position ;
        
        // Both z values are halved and the camera's height is replaced by 0, so along z the badge
        // shows from twice as far as along x; e.g. a 2.0 gap in z alone counts as 1.0 and still
        // shows.
        anim.SetBool("Show" , canShow && CameraCollection.P != null && Vector3.Distance( new Vector3(p1.x , p1.y, p1.z * 0.5f)    ,  new Vector3(p2.x , 0 , p2.z * 0.5f))  < 1.5f);
    }
    
    
    
    
    /// <summary>
    /// Star numbers map in reverse: 3 animates start1, 2 animates start2 and 1 animates start3.
    /// Other values do nothing.
    /// </summary>
    public virtual  void  ShowStar ( int i ){
        if(i == 3){
            StartCoroutine( "_ShowStar" ,   start1 );
        }else if(i == 2){
            StartCoroutine( "_ShowStar" ,   start2 );
        }else if( i == 1){
            StartCoroutine( "_ShowStar" ,   start3 );
        }
        
    }
    
    public virtual  void  ShowParticle (){
        particle.SetActive(true);
    }
    
    /// <summary>
    /// Scale rises from 0 to 1.5 times at 9 per second, falls to 0.4 at 4 per second, then rises to
    /// 1. It is finally set to the exact starting scale, so uneven frame steps leave no error.
    /// </summary>
    public virtual  IEnumerator  _ShowStar ( Transform t ){
        
        float   i = 0 ;
        t.SendMessage("SetObjectSelector" , (object)0);
        Vector3  startScale = t.localScale ;
        
        while(i < 1.5f){
            t.localScale = startScale * i; 
            i += Time.deltaTime * 9 ;
            yield return null ;
        }
       
        while(i > .4f){
            t.localScale = startScale * i; 
            i -= Time.deltaTime * 4 ;
            yield return null ;
        }
        
        while(i < 1){
            t.localScale = startScale * i; 
            i += Time.deltaTime * 4 ;
            yield return null ;
        }
        
        t.localScale = startScale ;
    }
    
    
    
    
    public virtual  void  Main (){}
  
}
