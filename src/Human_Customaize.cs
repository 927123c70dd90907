/*
 * On enable, caches the Animator and starts two endless coroutines that fade animator layers 2 and
 * 1 in and out, resting a random 1 to 5 seconds at each end. The other public methods set Animator
 * parameters or the transform's scale directly.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Human_Customaize : MonoBehaviour {
    private Animator animator;

    public void OnEnable(){
        animator = GetComponent(typeof(Animator)) as Animator;
        // Coroutines are started by name. Each enable starts a fresh pair whose weights begin
        // again at 0.
        StartCoroutine("Layer_Finger");
        StartCoroutine("Layer_Head");
    }

    public void Update(){
        float val;
        val = animator.GetFloat("scale");
    }

    public void Act(){    
        // StartCoroutine cannot run on an inactive GameObject, so the call is skipped then.
        if(this.gameObject.active)
            StartCoroutine(_Act());
    }

    /// <summary>
    /// Holds "surprise" at 1 for 0.1 s, then returns it to 0.
    /// </summary>
    private IEnumerator _Act(){
        animator.SetInteger("surprise", 1);
        yield return new WaitForSeconds(0.1f);
        animator.SetInteger("surprise", 0);
    }

    public IEnumerator Layer_Finger(){
        float weight = 0;
        while(true){
            while(weight < 1){
                // At 2 per second a fade takes about 0.5 s. The last step is not clamped, so the
                // weight can end slightly past 1 or below 0.
                weight += Time.deltaTime * 2;
                animator.SetLayerWeight(2, weight);
                yield return null;
            }

            yield return new WaitForSeconds( Random.Range(1f,5f) );

            while(weight > 0){
                weight -= Time.deltaTime * 2;
                animator.SetLayerWeight(2, weight);
                yield return null;
            }

            yield return new WaitForSeconds( Random.Range(1f,5f) );
        }
    }

    public IEnumerator Layer_Head(){
        float weight = 0;
        while(true){
            while(weight < 1){
                // At 0.3 per second the head layer needs about 3.3 s per fade.
                weight += Time.deltaTime * 0.3f;
                animator.SetLayerWeight(1, weight);
                yield return null;
            }

            yield return new WaitForSeconds( Random.Range(1f,5f) );

            while(weight > 0){
                weight -= Time.deltaTime * 0.3f;
                animator.SetLayerWeight(1, weight);
                yield return null;
            }

            yield return new WaitForSeconds( Random.Range(1f,5f) );
        }
    }

    public IEnumerator Layer_Arm_Head(){
        float weight = 0;
        while(true){
            while(weight < 1){
                // At 1.3 per second layer 3 takes about 0.77 s per fade.
                weight += Time.deltaTime * 1.3f;
                animator.SetLayerWeight(3, weight);
                yield return null;
            }

            yield return new WaitForSeconds( Random.Range(1f,5f) );

            while(weight > 0){
                weight -= Time.deltaTime * 1.3f;
                animator.SetLayerWeight(3, weight);
                yield return null;
            }

            yield return new WaitForSeconds( Random.Range(1f,5f) );
        }
    }

    public void Appear(){
        if(animator != null)
            animator.SetBool("show", true);
    }

    public void Vanish(){
        if(animator != null)
            animator.SetBool("show", false);
    }

    public void Left_Right(bool v){
        // If v is true the scale is (1,1,1); if false it is (-1,1,1), which mirrors on X. Y and Z
        // are always reset to 1.
        this.transform.localScale = new Vector3(
            (!v)? -1 : 1,1,1
        );
    }

    public void Main(){

    }
}
