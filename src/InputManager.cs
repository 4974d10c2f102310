using UnityEngine;

/// <summary>
/// Each frame while raycastEnabled, the object under the pointer on currentLayer becomes
/// lastObjHit and sets the cursor; a left click hands it on to the logic.
/// </summary>
public class InputManager : MonoBehaviour {

	public static LayerMask currentLayer;
	public static bool raycastEnabled;
	public static GameObject lastObjHit;

	void Update() {
		if(!raycastEnabled) {
			return;
		}
		RaycastHit hit;
		GameObject hitObj = null;
		if(Physics.Raycast(new Ray(Input.mousePosition, Vector3.forward), out hit, 100f, 1 << currentLayer.value)) {
			hitObj = hit.collider.gameObject;
		}
		if(hitObj != lastObjHit) {
			lastObjHit = hitObj;
			Cursor.SetCursorType(hitObj != null && hitObj.tag == "Exit" ? Cursor.CursorType.EXIT : Cursor.CursorType.DEFAULT);
		}
		if(hitObj != null && Input.GetMouseButtonUp(0)) {
			Click(hitObj);
		}
	}

	void Click(GameObject obj) {
		LogicManager logic = LogicManager.InstanceLogicManager();
		if(obj.layer == LayerMask.NameToLayer("HO")) {
			HOEngine.FindHiddenObject(obj);
		}
		else if(obj.layer == LayerMask.NameToLayer("VR")) {
			LogicManager.VistaRavvicinata_Success(LogicManager.currentActiveLogicElement.id);
		}
		else if(obj.tag == "Exit") {
			// An exit unlocks its GOTO_, which loads the environment it leads to.
			foreach(string unlock in LogicManager.FindLeInLogic(obj.name).unlockLogic) {
				logic.UnlockLogic(unlock);
			}
		}
		else if(obj.tag == "MgTrigger") {
			logic.StartMinigame();
		}
		else if(obj.tag == "VrTrigger") {
			logic.StartVistaRavvicinata(obj.name);
		}
		else if(obj.tag == "Item") {
			logic.GiveItem(obj);
		}
	}
}
