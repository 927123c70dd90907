/*
 * Drives the Animator of a character riding on `car`. Each frame it smooths the car's sideways
 * velocity and a value from `car.GetShetab` into two animator floats, and keeps one `vocal` call
 * pending. `ProcessAI`, started in `Start`, loops forever and fires Pickup and then Shoot at
 * random intervals. Each trigger-style bool is set for a single frame. Animation events reach
 * `EVENT`, which shows `hendone` on "PickUp" and on "Shoot" hides it and drops a temporary copy
 * made from `hendonePerfab`.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

[Serializable]
public class Human_WM : MonoBehaviour
{
	private Animator animator;

	public Car_Motor car;

	private float ySpring_t;

	private float xSpring_t;

	private float ySpring;

	private float xSpring;

	private float seed;

	private float seed2;

	public bool eReAction;

	public Human_InCar test_humanInCar;

	public GameObject hendonePerfab;

	public GameObject hendone;

	public virtual void Start()
	{
		animator = (Animator)GetComponent(typeof(Animator));
		seed = Random.Range(0f, (float)(Math.PI * 2.0));
		seed2 = Random.Range(0.9f, 1.1f);
		StartCoroutine_Auto(ProcessAI());
	}

	public virtual void Update()
	{
		// Lateral velocity (dot with the root's left) is scaled by 7 and clamped to ±0.6, so 0.05
		// gives 0.35. `Util.Spring` eases toward that target and keeps its own state in
		// `xSpring_t`.
		xSpring = Util.Spring(xSpring, Mathf.Clamp(Vector3.Dot(car.velosity, -transform.root.right) * 7f, -0.6f, 0.6f), 50f * Time.deltaTime, Time.deltaTime * 2f, ref xSpring_t);
		// This is the negated `GetShetab` component along the root's forward, times 7, and unlike
		// LR_W it is not clamped.
		ySpring = Util.Spring(ySpring, (0f - Vector3.Dot(car.GetShetab(), transform.root.forward)) * 7f, 50f * Time.deltaTime, Time.deltaTime * 2f, ref ySpring_t);
		animator.SetFloat("LR_W", xSpring);
		animator.SetFloat("FB_W", ySpring);
		// The integer overload of Random.Range excludes the max, so the delay is 4, 5 or 6
		// seconds. The IsInvoking check keeps only one call queued.
		if (!IsInvoking("vocal"))
		{
			Invoke("vocal", Random.Range(4, 7));
		}
	}

	public virtual void vocal()
	{
		VocalManager.P.Play("BossHendone", "All");
	}

	public virtual IEnumerator ProcessAI()
	{
		while (true)
		{
			// Each cycle lasts 3 to 5 seconds: a 2–3 s wait, then PickUp, then a 1–2 s wait, then
			// Shoot.
			yield return new WaitForSeconds(Random.Range(2f, 3f));
			PickUp();
			yield return new WaitForSeconds(Random.Range(1f, 2f));
			Shoot();
		}
	}

	public virtual void OnJumpedCar()
	{
		StartCoroutine_Auto(Jump());
	}

	public virtual void OnLandCar()
	{
	}

	public virtual void Laughter()
	{
		StartCoroutine_Auto(_Laughter());
	}

	public virtual void PickUp()
	{
		StartCoroutine_Auto(_PickUp());
	}

	public virtual void Angry()
	{
		StartCoroutine_Auto(_Angry());
	}

	public virtual void Shoot()
	{
		StartCoroutine_Auto(_Shoot());
	}

	public virtual void AnimationEvents(string str)
	{
	}

	public virtual IEnumerator Jump()
	{
		yield return new WaitForSeconds(Random.Range(0f, 0.2f));
		animator.SetInteger("Jump", 1);
		// Jump stays at 1 until the end of the frame so the animator reads it before it is reset.
		yield return new WaitForEndOfFrame();
		animator.SetInteger("Jump", 0);
	}

	public virtual IEnumerator _Laughter()
	{
		animator.SetBool("laughter", true);
		// Yielding null keeps the bool true for exactly one frame.
		yield return null;
		animator.SetBool("laughter", false);
	}

	public virtual IEnumerator _PickUp()
	{
		animator.SetBool("Pickup", true);
		yield return null;
		animator.SetBool("Pickup", false);
	}

	public virtual IEnumerator _Shoot()
	{
		animator.SetBool("Shoot", true);
		yield return null;
		animator.SetBool("Shoot", false);
	}

	public virtual IEnumerator _Angry()
	{
		animator.SetBool("angry", true);
		yield return null;
		animator.SetBool("angry", false);
	}

	public virtual void EVENT(string str)
	{
		if (str == "PickUp")
		{
			hendone.SetActive(true);
			return;
		}
		// Any event string other than "PickUp" or "Shoot" does nothing.
		if (!(str == "Shoot"))
		{
			return;
		}
		hendone.SetActive(false);
		// The copy spawns at `hendone`'s pose. VelocityChange adds 9 units/s downward regardless
		// of mass, and the copy is destroyed after 5 seconds.
		GameObject gameObject = (GameObject)Object.Instantiate(hendonePerfab, hendone.transform.position, hendone.transform.rotation);
		gameObject.rigidbody.AddForce((-Vector3.up) * 9f, ForceMode.VelocityChange);
		Object.Destroy(gameObject, 5f);
	}

	public virtual void Main()
	{
	}
}
