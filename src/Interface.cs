using UnityEngine;
using System.Collections.Generic;
using Hayate;

/// <summary>
/// The game's GUI, on _GUI: the inventory, the hidden-object list, and the close-up and minigame
/// views. guiInstance is a blank placeholder GUI holding the labels it needs.
/// </summary>
public class Interface : MonoBehaviour {

	public GameObject guiInstance;
	public static List<GameObject> InventoryItemsObjs;
	public static bool guiRaycastEnabled;
	private TextMesh _listLabel;
	private GameObject _vistaRavvicinata;
	private GameObject _minigame;

	public void InitGui() {
		guiInstance = (GameObject)Instantiate(Resources.Load("GUI/Interface"));
		GameObject list = new GameObject("HOList");
		list.transform.parent = guiInstance.transform;
		_listLabel = list.AddComponent<TextMesh>();
	}

	public void ShowGui(bool show) {
		guiInstance.SetActiveRecursively(show);
	}

	public static void EnableGuiRaycast(bool enable) {
		guiRaycastEnabled = enable;
	}

	/// <summary>
	/// Rebuilt from the items that are active, so a resumed act has its inventory back.
	/// </summary>
	public static void InitInventory() {
		InventoryItemsObjs = new List<GameObject>();
		foreach(InventoryItem item in LogicManager.ActInventoryItemList) {
			if(item.active) {
				AddToInventory(item.id);
			}
		}
	}

	// Kept under the item's id, as FindItemIninventory looks it up.
	static void AddToInventory(string id) {
		GameObject slot = new GameObject(id);
		slot.transform.parent = GameObject.Find("_GUI").GetComponent<Interface>().guiInstance.transform;
		InventoryItemsObjs.Add(slot);
	}

	/// <summary>
	/// The clicked item leaves the scene for the inventory.
	/// </summary>
	public void GiveItem(GameObject item) {
		Destroy(item);
		GiveItem(item.name);
	}

	public void GiveItem(string item) {
		Debug.Log("Inventory + " + item);
		AddToInventory(item);
	}

	/* HIDDEN OBJECT LISTS */
	public void OpenHOList() {
		ShowList();
	}
	public void OpenHPList() {
		ShowList();
	}
	public void OpenHMList() {
		ShowList();
	}

	/// <summary>
	/// Shows what the search still lists, by the names read for the act.
	/// </summary>
	public void ShowList() {
		List<string> shown = HOEngine.hiddenObjects.ConvertAll(id => {
			fraseDialogo n = XMLReader.names.Find(f => f.id == id);
			return n != null ? n.frase : id;
		});
		_listLabel.text = string.Join(", ", shown.ToArray());
		Debug.Log("List: " + _listLabel.text);
	}

	// Back to the environment: CheckLogic applies the finished element's unlocks.
	public void CloseHOList() {
		_listLabel.text = "";
		LogicManager.InstanceLogicManager().CheckLogic();
	}
	public void CloseHPList() {
		CloseHOList();
	}
	public void CloseHMList() {
		CloseHOList();
	}

	/* VISTA RAVVICINATA */
	public void OpenVistaRavvicinata(string id) {
		_vistaRavvicinata = (GameObject)Instantiate(Resources.Load("Prefabs/VisteRavvicinate/" + id));
	}

	public void CloseVistaRavvicinata(string name) {
		Destroy(_vistaRavvicinata);
		LogicManager.InstanceLogicManager().CheckLogic();
	}

	/* MINIGAME */
	public void OpenMinigame() {
		_minigame = (GameObject)Instantiate(Resources.Load("Prefabs/Minigames/" + LogicManager.currentActiveLogicElement.id));
		_minigame.GetComponent<Game>().OnEnd += OnMinigameEnd;
	}

	void OnMinigameEnd(Game game) {
		if(game.WasWon()) {
			LogicManager.MinigameSuccess();
		}
	}

	public void CloseMinigame() {
		Destroy(_minigame);
		LogicManager.InstanceLogicManager().CheckLogic();
	}
}
