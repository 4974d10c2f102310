using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

public enum HiddenObjectType { HO, HP, HM }

/// <summary>
/// The game's settings across levels, the hidden-object search under way, and the act's save.
/// </summary>
public static class HOEngine {
	public static bool isLoadingAct;
	public static bool isVideoExtra;
	/// <summary>
	/// 0.5 is neutral.
	/// </summary>
	public static float gammaCorrection = 0.5f;
	public static HiddenObjectType currentHiddenObjectType;
	/// <summary>
	/// The scene names of the objects the current search still lists.
	/// </summary>
	public static List<string> hiddenObjects = new List<string>();

	/// <summary>
	/// A click on a listed object finds it: it leaves the scene and the list, and the last one
	/// ends the search.
	/// </summary>
	public static void FindHiddenObject(GameObject obj) {
		if(!hiddenObjects.Remove(obj.name)) {
			return;
		}
		Debug.Log("Found " + obj.name);
		Object.Destroy(obj);
		LogicManager logic = LogicManager.InstanceLogicManager();
		logic._interface.ShowList();
		if(hiddenObjects.Count > 0) {
			return;
		}
		LogicManager.currentActiveLogicElement.done = true;
		if(currentHiddenObjectType == HiddenObjectType.HO) {
			logic.EndHiddenObject();
		}
		else if(currentHiddenObjectType == HiddenObjectType.HP) {
			logic.EndHiddenProfile();
		}
		else {
			logic.EndHiddenMask();
		}
	}

	public static string SavePath(string file) {
		return Path.Combine(Application.persistentDataPath, file + ".xml");
	}

	/// <summary>
	/// Writes the current act, with every element's state, and the items' state, where the
	/// continue readers of XMLReader find them.
	/// </summary>
	public static void SaveAct() {
		Directory.CreateDirectory(Application.persistentDataPath);
		Save(LogicManager.currentAct, Application.loadedLevelName);
		Save(LogicManager.ActInventoryItemList, Application.loadedLevelName + "_Items");
	}

	static void Save<T>(T data, string file) {
		using(StreamWriter writer = new StreamWriter(SavePath(file))) {
			new XmlSerializer(typeof(T)).Serialize(writer, data);
		}
	}
}
