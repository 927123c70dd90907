/*
 * Animates a road as a sequence of dots and reports how far the animation has got, so a camera can
 * follow it.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Map_Way : MonoBehaviour
{
    public Map_Way_Dot[] dots ;
    
    private Map_Way_Dot   current ;
    private int           i ;
    
    /// <summary>
    /// Spreads the dots over 1.5 s; e.g. with 4 dots each wait is 0.375 s. i counts the dots
    /// started so far.
    /// </summary>
    public virtual  IEnumerator  ShowAnim (){
        i = 0 ;
        foreach(Map_Way_Dot dot in dots){
            
            current = dot ;
            i ++ ;
            
            dot.ShowAnim();
            yield return new WaitForSeconds(1.5f / dots.Length);
        }
    }
    
    
    public virtual  void  Show (){
        foreach(Map_Way_Dot dot in dots){
            dot.ShowAnim();
        }
    }
    
    
    public virtual  float  GetProgress (){
        return Mathf.Clamp01( (i * 1f) / (dots.Length * 1f));
    }
    
    /// <summary>
    /// Returns the position of the newest started dot, or Vector3.zero before any dot has started.
    /// </summary>
    public virtual  Vector3  GetCurentPosition (){
        Vector3 r = Vector3.zero ;
        if(current != null){
            r = current.transform.position ;
        }
        return r ;
    }
    
    
    
    public virtual  void  Main (){}
}
