/*
 * Moves a spine transform each frame toward yRange.y while the current map node's sky layer tag
 * equals _tag, or toward yRange.x otherwise. It activates the spine and announces the change on
 * arrival, and hides it once lowered.
 */
using UnityEngine;

[System.Serializable]
public class ChunkSky : MonoBehaviour {

	public string _tag;
	public Transform eD_spine;
	public Vector2 yRange;
	private float weight;
	private float weight2;


	private bool lastEventState = false;
	public SkyCitySymbol skyCitySymbol ;
	// Use this for initialization
	void Start () {
	
	}
	


	// Update is called once per frame
	void Update () {
		bool state = (Chunk_Manager.P.GetCurrentMapNode().GetSkyLayerTag()==_tag); 

		// Zeroing both weights on every tag switch makes each transition start from rest.
		if (state != lastEventState) {
						weight2 = 0;
						weight = 0;
				}
		lastEventState = state;
		float y = eD_spine.localPosition.y;
		weight = Mathf.Lerp (weight,1, Time.deltaTime*0.2f);
		// weight2 trails weight, which trails 1, so movement speed ramps up gradually.
		weight2 = Mathf.Lerp (weight2,weight, Time.deltaTime*0.2f);
		if (state) {
			y = Mathf.Lerp (y,yRange.y, Time.deltaTime*weight2);
			if(!eD_spine.gameObject.active){
				eD_spine.gameObject.SetActive (true);
				skyCitySymbol.Change();
				transform.root.BroadcastMessage("OnChangeSky",SendMessageOptions.DontRequireReceiver);
			}
		} else {
			// Lowering runs at a tenth of the raising rate.
			y = Mathf.Lerp (y,yRange.x, Time.deltaTime*weight2*0.1f);
			// The spine is deactivated once within 2 units of the low height.
			if(Mathf.Abs(yRange.x-y)<2){
				if(eD_spine.gameObject.active)
				eD_spine.gameObject.SetActive (false);
			}
		}
		Vector3 pos = eD_spine.localPosition;
		pos.y = y;
		eD_spine.localPosition = pos;
	}
}
