/*
 * Blinks `lSpine` and `rSpine`. Both start at zero scale. Two independent Invoke timers, A and B,
 * each fire after 0.8–4 s and run `P2`, which shows both at full scale for 0.1 s. `Update` re-arms
 * any timer that is not pending, and `OnDisable` cancels both.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

[Serializable]
public class Pelk : MonoBehaviour
{
	public Transform lSpine;

	public Transform rSpine;

	public virtual void Start()
	{
		if ((lSpine != null) && (rSpine != null))
		{
			lSpine.localScale = rSpine.localScale = Vector3.zero;
		}
	}

	public virtual void Update()
	{
		if (!IsInvoking("A"))
		{
			Invoke("A", Random.Range(0.8f, 4f));
		}
		if (!IsInvoking("B"))
		{
			Invoke("B", Random.Range(0.8f, 4f));
		}
	}

	public virtual void A()
	{
		StartCoroutine_Auto(P2());
	}

	public virtual void B()
	{
		StartCoroutine_Auto(P2());
	}

	public virtual IEnumerator P2()
	{
		if ((lSpine != null) && (rSpine != null))
		{
			lSpine.localScale = rSpine.localScale = Vector3.one;
			yield return new WaitForSeconds(0.1f);
			lSpine.localScale = rSpine.localScale = Vector3.zero;
		}
	}

	public virtual void OnDisable()
	{
		CancelInvoke("A");
		CancelInvoke("B");
	}

	public virtual void Main()
	{
	}
}
