/*
 * Drifts and fades an object along its local x axis, sampling alphaCurve for material alpha and
 * moveCurve for the offset from its starting x, scaled by moveLengh.
 */
using UnityEngine;

[System.Serializable()]
#pragma warning disable 1591
public partial class Kaf : MonoBehaviour {
	public float speed;
	public float moveLengh;
	float speedSeed;
	float moveSlider;
	float firstZ;
	float alphaF;
	public AnimationCurve alphaCurve;
	public AnimationCurve moveCurve;

	public Kaf () {
		speed = 1;
		moveLengh = 1;
	}

	public virtual void Start () {
		// Per-instance factor between 0.6 and 1.3, so copies advance along their curves at
		// different rates.
		speedSeed = UnityEngine.Random.Range(0.6f,1.3f);
		firstZ=this.transform.localPosition.x;
		moveSlider=Random.Range(0,1);
	}

	public virtual void Update () {
		moveSlider+=Time.deltaTime*speed*speedSeed;
		Color c=this.renderer.material.color;
		float a=alphaCurve.Evaluate(moveSlider);
		c.a=a;
		this.renderer.material.color=c;
		float theX=firstZ+moveCurve.Evaluate(moveSlider)*moveLengh;
		Vector3 lp=this.transform.localPosition;
		lp.x=theX;
		this.transform.localPosition=lp;
	}

}
#pragma warning restore 1591
