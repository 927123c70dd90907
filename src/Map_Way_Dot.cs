/*
 * Draws one dot of a road: hidden at start, then shown either with a scale bounce or at once.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Map_Way_Dot : MonoBehaviour
{
    Vector3   startScale ;
    
    
    public virtual void Start (){
        // The scale captured here is the size every animation returns to, so it must be read
        // before any animation changes it.
        startScale = transform.localScale ;
        renderer.enabled = false ;
    }
    
    
    public virtual  void  ShowAnim (){
        
        
        // Stopping by name first makes a repeated call restart the bounce rather than run two at
        // once; this works because the coroutine is also started by name.
        StopCoroutine("_show_anim");
        
        StartCoroutine("_show_anim");
        
        
    }
    
    public virtual  void  Show (){
        transform.localScale = startScale ;
        renderer.enabled = true ;
    }
    
    
    
    public virtual  IEnumerator  _show_anim (){
        float   i = 0 ;
        renderer.enabled = true ;
        // Takes about 0.17 s to overshoot to 1.5 times size, about 0.28 s to fall to 0.4 and about
        // 0.15 s to return to 1, then resets to the exact size.
        while(i < 1.5f){
            transform.localScale = startScale * i; 
            i += Time.deltaTime * 9 ;
            yield return null ;
        }
        
        while(i > .4f){
            transform.localScale = startScale * i; 
            i -= Time.deltaTime * 4 ;
            yield return null ;
        }
        
        while(i < 1){
            transform.localScale = startScale * i; 
            i += Time.deltaTime * 4 ;
            yield return null ;
        }
        
        transform.localScale = startScale ;
        
    }
    
    
    public virtual  void  Main (){}
}
