using System;
using UnityEngine;

[Serializable]
public class Pickup : Actor {

	public bool dontDestroyWhenPickup;

	public override void _Start()
	{
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if(other.transform.root.CompareTag("Player") && !CarPlayer.P.IsbadLuck())
		{
			// Sends the pickup's actorName to the player root; a root without an OnPickup receiver
			// is not an error.
			other.transform.root.SendMessage("OnPickup",actorName,SendMessageOptions.DontRequireReceiver);

			if(actorName == "coin")
				CONNECTION_UI_TO_GAME_JS._PickUpCoin( CameraCollection.P.WordToScreenPoint(other.gameObject.transform.position));

			// Only picks up when the root is tagged Player and CarPlayer is not in bad luck.
			if(!dontDestroyWhenPickup)
				GameObject.Destroy(gameObject);

		}
	}
}
