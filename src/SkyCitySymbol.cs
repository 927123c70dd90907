/*
 * Drives the sky symbols. OnChangeSky holds the animator's change flag for one second. Change
 * loads the current map node's first sky prefab into the s1 pair and its second into the s2 pair,
 * and each SkySymbol replaces whatever it showed before.
 */
using UnityEngine;
using System.Collections;

[System.Serializable] 
public class SkyCitySymbol:MonoBehaviour {
	public SkySymbol s1_0;
	public SkySymbol s1_1;
	public SkySymbol s2_0;
	public SkySymbol s2_1;
	public Animator animator;
	
	virtual public 
void Start() {


	}


	virtual public void OnChangeSky ()
	{
			StartCoroutine(_OnChangeSky());
		
	}

	virtual public IEnumerator _OnChangeSky ()
	{
			animator.SetBool("change",true);
			yield return new WaitForSeconds(1);
			animator.SetBool("change",false);
		
	}

	virtual public void Change ()
	{
			var prefab1 =	 	Chunk_Manager.P.GetCurrentMapNode().GetSkyPerfab1();
			var prefab2 =	 	Chunk_Manager.P.GetCurrentMapNode().GetSkyPerfab2();
			s1_0.Init(prefab1);
			s1_1.Init(prefab1);
			s2_0.Init(prefab2);
			s2_1.Init(prefab2);
		}
	
	virtual public 
void Main() {

	
	}
}
