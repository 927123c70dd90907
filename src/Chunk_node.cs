/*
 * A spawned track chunk. It caches its transform, finds named child anchors and the PatchCurve
 * paths way, wayL and wayR, and removes itself once the player is far enough past it. A chunk
 * flagged isFirstChunk registers itself with Chunk_Manager in Start. Update keeps a destruction
 * check scheduled about once per second; when the check passes, the chunk is destroyed and
 * Chunk_Manager.RefreshPatchCurve is called.
 */
using UnityEngine;
[System.Serializable] 
public class Chunk_node :MonoBehaviour
{
	[HideInInspector]
	public Transform myTrans;
	Transform epoint;
	float destroyDis;
	
	public bool dontCreateEnvironment;
	
	public bool isFirstChunk;
	
	virtual public void  Awake ()
	{
		myTrans = transform;
	}
	
	virtual public 
void Start() {
		if(isFirstChunk){
			Chunk_Manager.P.MSG_FirstChunk(this);
		}
	}
	
	virtual public 
void Update () {
		// Reschedules only when no call is pending, so the check runs about once per second
		// instead of every frame.
		if(!IsInvoking("ProcessForDestroy")){
				Invoke("ProcessForDestroy",1);
		}
	}

	virtual public void ProcessForDestroy ()
	{
		
		// Prefers the ep child with an 80-unit margin; without it, the chunk's own transform is
		// used with a wider 350-unit margin. The result is cached after the first call.
		if(epoint == null)
		{ epoint =GetEP();destroyDis =80;}
		if(epoint == null)
		{ epoint =transform;destroyDis =350;}
		
		// Nothing is destroyed until the tutorial has ended. With ep as the point, a distance of
		// -81 triggers destruction but -79 does not.
		if(TutorialManager.IsEnded())
			if( Chunk_Manager.P.GetItemDistanceToPlayer(epoint.position) < -destroyDis )
			{
				Object.Destroy(gameObject);
				Chunk_Manager.P.RefreshPatchCurve();
				
			}
	}

	virtual public void SetItemByTag (object[] str)
	{
		BroadcastMessage("Set_Chunk_enviroment_ByTag",str,SendMessageOptions.DontRequireReceiver);
	}


	virtual public  Transform GetELP (){
		
		return transform.Find("elp");
	}
	virtual public  Transform GetPlayerSpawn (){
		return transform.Find("player_spawn");
	}
	virtual public  Transform GetERP (){
		return transform.Find("erp");
	}
	
	virtual public  Transform GetSP (){
		
		return transform.Find("sp");
	}
	
	
	virtual public  Transform GetEP (){
		
		return transform.Find("ep");
	}

	virtual public  Transform GetTrans (){
		return myTrans;
	}
	
	virtual public  Transform [] GetPacthWay()
	{
		return ((PatchCurve)transform.Find("way").GetComponent(typeof(PatchCurve))).GetNodes();
	}

	virtual public PatchCurve GetPatchCurve ()
	{
	
		// Searches way, then wayL, then wayR, and returns null when none of them exists.
		if( transform.Find("way")!=null){
				return (PatchCurve)transform.Find("way").GetComponent(typeof(PatchCurve));
		}else if(transform.Find("wayL")!=null){
				return (PatchCurve)transform.Find("wayL").GetComponent(typeof(PatchCurve));
		}else if(transform.Find("wayR")!=null){
				return (PatchCurve)transform.Find("wayR").GetComponent(typeof(PatchCurve));
		}else{
			return null;
		}
	}


	virtual public PatchCurve  GetPatchCurve_left ()
	{
		return (PatchCurve)transform.Find("wayL").GetComponent(typeof(PatchCurve));
	}

	virtual public PatchCurve  GetPatchCurve_right ()
	{
		return (PatchCurve)transform.Find("wayR").GetComponent(typeof(PatchCurve));
	}

	virtual public  Transform [] GetPacthWay_left()
	{
		return ((PatchCurve)transform.Find("wayL").GetComponent(typeof(PatchCurve))).GetNodes();
	}
	virtual public  Transform [] GetPacthWay_right()
	{
		return ((PatchCurve)transform.Find("wayR").GetComponent(typeof(PatchCurve))).GetNodes();
	}
	
	virtual public void  MoveTo (Transform t)
	{
		if(t!=null){
			transform.position = t.position;
			transform.rotation = t.rotation;
		}
	}
}
