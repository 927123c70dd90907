using UnityEngine;
using System.Collections;

/// <summary>
/// Places a chunk's items from its chunk data lines: each line is a ','-separated list of slots spread
/// evenly along the chunk's way, an empty slot holds nothing and any other one holds a chunk item prefix.
/// </summary>
public partial class Chunk_Manager {
	public void CreateRoadLineChunk (string lineData, float side, float trolance, PatchCurve patchCurve, Transform parent) {
		string[] slots = lineData.Split(',');
		for (int i = 0; i < slots.Length; i++) {
			ChunkItem item = GetCurrentMapNode().GetItemByPerfix(slots[i].Trim());
			// While a boss is on, a node that asks for it keeps only the boss-visible items on the road.
			if (item != null && !IsDestroyBoss() && GetCurrentMapNode().bossInfo.dontCreateRoadData && !item.boss_visible) continue;
			CreateLineItem(item, i, slots.Length, side, trolance, patchCurve, parent, 0);
		}
	}

	public IEnumerator CreateEnvironmentLineChunk (string lineData, float side, float trolance, PatchCurve patchCurve, Transform parent, float rotY) {
		string[] slots = lineData.Split(',');
		for (int i = 0; i < slots.Length; i++) {
			// One item a frame, so a chunk's props are spread over frames.
			if (CreateLineItem(GetCurrentMapNode().GetItemByPerfix(slots[i].Trim()), i, slots.Length, side, trolance, patchCurve, parent, rotY) != null) yield return null;
		}
	}

	/// <summary>
	/// An empty slot, or one whose prefix no chunk item has, holds nothing (item is null). Slot i of n
	/// stands at way distance length*(i+0.5)/n, moved within the tolerance, at the line's side offset,
	/// facing along the way turned by rotY, and goes with the chunk.
	/// </summary>
	GameObject CreateLineItem (ChunkItem item, int slot, int count, float side, float trolance, PatchCurve patchCurve, Transform parent, float rotY) {
		GameObject perfab = item != null ? item.GetRndPerfab() : null;
		if (perfab == null) return null;
		float t = GetTrolanceNum(patchCurve.GetLength() * (slot + 0.5f) / count, trolance);
		Quaternion rot = Quaternion.LookRotation(patchCurve.TimeToDir(t), Vector3.up) * Quaternion.Euler(0, rotY, 0);
		GameObject go = (GameObject)Instantiate(perfab, patchCurve.TimeToSidePos(t, side), rot);
		go.transform.parent = parent;
		go.SendMessage("SetSeed", (float)slot, SendMessageOptions.DontRequireReceiver);
		if (item.flyeable) {
			// Flyable items are shown only while the car flies; CarPlayer.SetWing finds them by this flag.
			go.SendMessage("SetStrFlag1", "Flayeable", SendMessageOptions.DontRequireReceiver);
			go.SetActive(CarPlayer.P != null && CarPlayer.P.IsFlying());
		}
		return go;
	}
}
