/*
 * Drives a passenger's Animator from the motion of a Car_Motor each frame. Spring values give body
 * lean, smoothed sideways velocity shifts and turns walkPos, and IsWing with humanPosTag selects
 * wing poses. Short coroutines set an integer or bool parameter, then clear it after 0.1 s or once
 * a named state plays, with a 2 s timeout. GoToCar runs a staged chase that moves walkPos along z
 * toward the car, reacting to smoothForwardAcceleration, and ends in JumpToCar and OnEnterToCar.
 * Coroutines are started by name so AllStopCoroutine can stop them by name.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Human_InCar : MonoBehaviour {
    public string actorName = "";

    private Animator animator;
    public Car_Motor car;
    /// <summary>
    /// Spring state for the x and y lean. It is carried between frames through the ref argument of
    /// Util.Spring.
    /// </summary>
    private float ySpring_t;
    private float xSpring_t;
    private float ySpring;
    private float xSpring;
    /// <summary>
    /// Random phase and rate factor, so each passenger's spring stiffness oscillates differently.
    /// </summary>
    private float seed;
    private float seed2;
    public bool eReAction;
    public Transform _root;
    private float smoothRightVelosity;

    /// <summary>
    /// Public and reset to 0 by the chase coroutine after it reacts, so one spike is not counted
    /// twice.
    /// </summary>
    public float smoothForwardAcceleration = 0;

    public bool IsWing;

    public Transform walkPos;
    public Anim_LerpToTransform walkPos_Anim;
    public Anim_LerpToTransform sitPos_Anim;
    public Anim_LerpToTransform hitCamPos_Anim;
    private float _animLerpVal = 0;
    public bool isRunning;
    public bool isDie = false;
    public PlayerHealth playerHealth;

    public GameObject wingObject;
    /// <summary>
    /// "L" or "R" picks the wing pose and whether LeftFall can trigger.
    /// </summary>
    public string humanPosTag = "";

    /// <summary>
    /// Ramps from 0 toward 1 in Update, so lean fades in after Start.
    /// </summary>
    private float startWeight;
    public bool hit = false;
    private float hitOffset = 0;


    public void Start(){
        animator = GetComponent(typeof(Animator)) as Animator;

        seed = Random.Range(0, Mathf.PI * 2);
        seed2 = Random.Range(0.9f,1.1f);
        SetAnimLerp("Sit");
        SetWing(false);

        startWeight = 0;
    }

    public void Update(){
        // Keeps exactly one ReAction pending, 0 to 15 s ahead.
        if(!IsInvoking("ReAction"))
            Invoke("ReAction", Random.Range(0, 15f));

        float tempRightVelosity = car.GetRightVelosity();
        float tempForwardVelosity = car.GetForwardShetab();

        // The fourth argument is deltaTime times a factor that oscillates between 1.9 and 8.1 (5 ±
        // 3.1). Its target is the negated GetRightShetab scaled by 10.3.
        xSpring = Util.Spring(xSpring, -(car.GetRightShetab()*10.3f), 10.4f * Time.deltaTime, Time.deltaTime * (5 + Mathf.Sin(seed + (Time.time * 0.5234f)*seed2) * 3.1f), ref xSpring_t );
        ySpring = Util.Spring(ySpring, -(car.GetForwardShetab()*10.3f), 10.4f * Time.deltaTime, Time.deltaTime * (5 + Mathf.Cos(seed + (Time.time * 0.5123f)*seed2) * 3.1f), ref ySpring_t );

        // Multiplied by startWeight, so the lean is zero right after Start.
        animator.SetFloat("LR_W", -xSpring * startWeight);
        animator.SetFloat("FB_W", -ySpring * startWeight);

        smoothRightVelosity = Mathf.Lerp(smoothRightVelosity, tempRightVelosity, Time.deltaTime * 4);
        // Negated and scaled by 1000, then lerped fast. For example, GetForwardShetab of -0.01
        // gives a target of 10, past the ±9 thresholds in _process_goToCar.
        smoothForwardAcceleration = Mathf.Lerp(smoothForwardAcceleration, -tempForwardVelosity*1000, Time.deltaTime * 20);

        animator.SetFloat("Run_LR", smoothRightVelosity * 7);

        // For example, smoothRightVelosity 0.1 moves walkPos to x = -2 and yaws it 2 degrees.
        var _x = -smoothRightVelosity*20;
        walkPos.localPosition = new Vector3(
            _x,
            walkPos.localPosition.y,
            walkPos.localPosition.z
        );

        walkPos.localEulerAngles = new Vector3(0,smoothRightVelosity*20, 0);

        animator.SetBool("LeftFall", humanPosTag=="L" && car.GetDriftValue() > 2);

        if(IsWing){
            // Requests wing pose 1 or 2 until layer 0 is in the matching state, then sends -100.
            // Any other tag also gets -100.
            if(humanPosTag == "L" && !animator.GetCurrentAnimatorStateInfo(0).IsName("wing")){
                animator.SetInteger("Wing", 1);
            }
            else if(humanPosTag == "R" && !animator.GetCurrentAnimatorStateInfo(0).IsName("wingMirror")){
                animator.SetInteger("Wing", 2);
            }
            else{
                animator.SetInteger("Wing", -100);
            }
        }else{
            animator.SetInteger("Wing", 0);
        }

        // Approaches 1 at 0.3 per second of the remaining gap, about 63% after 3.3 s.
        startWeight = Mathf.Lerp(startWeight, 1, Time.deltaTime * 0.3f);
    }

    public void SetWing(bool s){
        // Without wingObject nothing changes, IsWing included.
        if(wingObject == null) return;
        IsWing = s;
        wingObject.SetActive(s);
        AllStopCoroutine();
        playerHealth.SetHealth(3);
        SetAnimLerp("Sit");
        if(s){
            // Stop before Play restarts the legacy animation from its start.
            wingObject.animation.Stop();
            wingObject.animation.Play();
        }
    }

    public void LookAtBack(){
        StartCoroutine(_LookAtBack());
    }

    public IEnumerator _LookAtBack(){
        animator.SetInteger("InCarReAction", 2);
        yield return new WaitForSeconds(0.1f);
        animator.SetInteger("InCarReAction", 0);
    }

    public void SetAnimLerp(string str){
        // Unsets all three first, so at most one target is active. An unknown string leaves none
        // set.
        walkPos_Anim.UnSet();
        sitPos_Anim.UnSet();
        hitCamPos_Anim.UnSet();

        if(str == "Run")
            walkPos_Anim.Set();
        else if(str == "Sit")
            sitPos_Anim.Set();
        else if(str == "Hit")
            hitCamPos_Anim.Set();
    }

    public void GoToCar(){
        // A chase in progress is not restarted. isRunning is cleared by AllStopCoroutine or at the
        // chase's end.
        if(isRunning) return;
        StopCoroutine("_process_goToCar");
        isDie = false;
        isRunning = true;
        StartCoroutine("_process_goToCar");
    }

    public void Hit(){
        VocalManager.P.Play("PartabShodan", actorName);
        StartCoroutine("_Hit");
    }

    public void HitToCamera(){
        VocalManager.P.Play("BeShisheKhordan", actorName);
        CameraCollection.P.Shake(10);
        CameraCollection.P.BreakEffect();
    }

    public void ReAction(){
        StartCoroutine("_ReAction");
    }

    public void Run(){
        StartCoroutine("_Run");
    }

    public void JumpToCar(){
        AllStopCoroutine();
        isRunning = false;
        isDie = false;
        SetAnimLerp("Sit");
        StartCoroutine("_JumpToCar");
    }

    /// <summary>
    /// Stops the chase and the longer action coroutines. The 0.1 s pulse coroutines keep running.
    /// </summary>
    private void AllStopCoroutine(){
        StopCoroutine("_process_goToCar");
        StopCoroutine("_Jump");
        StopCoroutine("_Hit");
        StopCoroutine("_Run");
        StopCoroutine("_JumpToCar");

        isRunning = false;
    }


    public void OnJumpedCar(){
        StartCoroutine("_Jump");
    }

    public void OnLandCar(){
    }

    public void OnEnterToCar(){
        playerHealth.OnEnterToCar(this);
    }


    public IEnumerator _ReAction(){
        animator.SetInteger("InCarReAction", Random.Range(1, 4));
        yield return new WaitForSeconds(0.1f);
        animator.SetInteger("InCarReAction", 0);
    }

    public IEnumerator _Jump(){
        
        // Staggers jumps by up to 0.03 s.
        yield return new WaitForSeconds(Random.Range((float)0, 0.03f));

        animator.SetInteger("Jump", 1);
        float timeOut = 0;
        
        // Keeps Jump at 1 until layer 0 reaches "jump" or 2 s pass, then clears it.
        while(timeOut < 2 && !animator.GetCurrentAnimatorStateInfo(0).IsName("jump")){
            timeOut += Time.deltaTime;
            yield return null;
        }
        animator.SetInteger("Jump", 0);
    }

    public IEnumerator _Run(){
        animator.SetBool("Run", true);
        SetAnimLerp("Run");
        float timeOut = 0;
        while(timeOut < 2 && !animator.GetCurrentAnimatorStateInfo(0).IsName("Run")){
            timeOut += Time.deltaTime;
            yield return null;
        }
        animator.SetBool("Run", false);
    }

    public IEnumerator _JumpToCar(){
        animator.SetInteger("Jump", 10);
        float timeOut = 0;
        while(timeOut < 2 && !animator.GetCurrentAnimatorStateInfo(0).IsName("jumpToCar")){
            timeOut += Time.deltaTime;
            yield return null;
        }

        animator.SetInteger("Jump", 0);
        SetAnimLerp("Sit");
    }

    public IEnumerator _Hit(){
        isDie = true;
        var s_id = 0;
        // About 75% pick hit variant 2 and 25% variant 1. Each waits for its own state name.
        if(Random.Range(0,1f) < 0.75f)
            s_id = 2;
        else
            s_id = 1;
        
        animator.SetInteger("Hit", s_id);
        SetAnimLerp("Hit");
        
        float timeOut = 0;
        if(s_id == 1){
            while(timeOut < 2 && !animator.GetCurrentAnimatorStateInfo(0).IsName("hit_p01")){
                timeOut += Time.deltaTime;
                yield return null;
            }
        }
        else  if(s_id == 2){
            while(timeOut < 2 && !animator.GetCurrentAnimatorStateInfo(0).IsName("hit_p01_2")){
                timeOut += Time.deltaTime;
                yield return null;
            }
        }
        animator.SetInteger("Hit", 0);
    }


    public IEnumerator _process_goToCar(){

        // The first 8 s pass before the passenger starts running.
        yield return new WaitForSeconds(8);




        var timer = 0.0;
        var flag = 0;

        // Stage 1 starts from z = -10 and eases toward -7.2 at 2 per second of the gap. At 0.02 s
        // per frame that closes 4% of the gap each frame.
        WalkPos_Z(-10);



        Run();
        flag = 1;

        while(true){
            timer = 0;

            while(flag == 1){
                WalkPos_Z(Mathf.Lerp(WalkPos_Z(), -7.2f, Time.deltaTime * 2f));
                timer += Time.deltaTime;

                animator.SetFloat("LookBack", 0);

                // After 4 s without a decelerating spike, stage 2 begins.
                if(timer > 4){
                    flag = 2;
                    break;
                }
                // A value above 9 pushes the runner back toward -10 for 2 s, then stage 1's timer
                // restarts.
                if(smoothForwardAcceleration > 9){
                    var timer_1 = 0.0;
                    while(true){
                        WalkPos_Z(Mathf.Lerp(WalkPos_Z(), -10, Time.deltaTime * 2f));
                        if(timer_1 > 2){
                            break;
                        }
                        timer_1 += Time.deltaTime;
                        yield return null;
                    }
                    timer = 0;
                    smoothForwardAcceleration = 0;
                }
                else if(smoothForwardAcceleration < -9){
                    smoothForwardAcceleration = 0;
                    flag = 2;
                    break;
                }
                yield return null;
            }


            timer = 0;
            yield return new WaitForSeconds(0.2f);

            // LookBack is 1 only while a Cow_Enamy_AI.currentCowAI exists.
            animator.SetFloat("LookBack", (Cow_Enamy_AI.currentCowAI != null)? 1 : 0);
            while(flag == 2){
                WalkPos_Z(Mathf.Lerp(WalkPos_Z(), -5, Time.deltaTime * 2f));
                timer += Time.deltaTime;

                // Stage 2 aims for -5. A timeout or a value below -9 leads to stage 3, and a value
                // above 9 goes back to stage 1.
                if(timer > 2){
                    flag = 3;
                    break;
                }
                if(smoothForwardAcceleration > 9){
                    flag = 1;
                    smoothForwardAcceleration = 0;
                    break;
                }
                if(smoothForwardAcceleration < -9){
                    smoothForwardAcceleration = 0;
                    flag = 3;
                    break;
                }
                yield return null;
            }

            timer = 0;
            // This plays even when stage 2 sent flag 1. The stage 3 loop is then skipped and the
            // outer loop restarts stage 1.
            VocalManager.P.Play("DonbalMashin", actorName);
            yield return new WaitForSeconds(0.2f);
            while(flag == 3){
                WalkPos_Z(Mathf.Lerp(WalkPos_Z(), -2.7f, Time.deltaTime * 2f));
                timer += Time.deltaTime;

                // Stage 3 aims for -2.7 and ends the chase with flag 100 after 2 s. It also ends
                // when a spike below -9 comes with z already above -2.
                if(timer > 2){
                    flag = 100;
                    break;
                }
                if(smoothForwardAcceleration > 9){
                    // Flag 2 makes the next outer pass skip stage 1's loop and resume at stage 2.
                    flag = 2;
                    smoothForwardAcceleration = 0;
                    break;
                }
                if(smoothForwardAcceleration < -9 && WalkPos_Z() > -2){
                    smoothForwardAcceleration = 0;
                    flag = 100;
                    break;
                }
                yield return null;
            }
            
            if(flag == 100)
                break;
        }

        // JumpToCar also clears isRunning. It runs before OnEnterToCar notifies playerHealth.
        JumpToCar();
        OnEnterToCar();
        isRunning = false;
    }

    public float WalkPos_Z(){
        return walkPos.localPosition.z;
    }

    public void WalkPos_Z(float f){
        var temp_pos_z = f;
        // localPosition returns a copy, so z is changed on the copy, which is then assigned back.
        var temp_walkPos = walkPos.localPosition;
        temp_walkPos.z = temp_pos_z;
        walkPos.localPosition = temp_walkPos;
    }

    public void Main(){
    }
}
