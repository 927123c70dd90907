/*
 * Each frame reads the motor's Y rotation velocity, scales it by 500, smooths it and sends it to
 * the "LR" Animator float, negated and scaled by 0.03. It also keeps one ReAction invoke pending.
 */
using UnityEngine;

[System.Serializable]
public class Human_InMotor : MonoBehaviour {
    private Animator animator;
    public Motor_Motor motor;

    private float seed;
    private float seed2;
    public Transform _root;
    private float smoothRightVelosity;

    public void Start(){
        animator = GetComponent(typeof(Animator)) as Animator;

        seed = Random.Range(0, Mathf.PI * 2);
        seed2 = Random.Range(0.9f,1.1f);
    }

    public void Update(){
        if(!IsInvoking("ReAction"))
            Invoke("ReAction", Random.Range(0, 15f));

        float tempRightVelosity = motor.Get_Y_Rot_Velosity()*500;

        // The lerp rate is 1 per second, so the lean follows turns slowly.
        smoothRightVelosity = Mathf.Lerp(smoothRightVelosity, tempRightVelosity, Time.deltaTime * 1);

        animator.SetFloat("LR", -smoothRightVelosity * 0.03f);
    }


    public void OnHitToPlayer(){
    }

    public void ReAction(){
    }

    public void Main(){

    }
}
