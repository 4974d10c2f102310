using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

/// <summary>
/// Reads the game's XML data from Resources, and the act's save from the persistent data path.
/// </summary>
public class XMLReader : MonoBehaviour {

	/// <summary>
	/// The lines of the dialogue loaded last, the act's monologue lines and the names shown for its
	/// objects, each under its id.
	/// </summary>
	public static List<fraseDialogo> dialogue;
	public static List<fraseDialogo> monologues;
	public static List<fraseDialogo> names;

	static T Read<T>(TextReader reader) {
		return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
	}

	static T Load<T>(string file) {
		return Read<T>(new StringReader(((TextAsset)Resources.Load("XML/" + file)).text));
	}

	static T LoadSaved<T>(string file) {
		using(StreamReader reader = new StreamReader(HOEngine.SavePath(file))) {
			return Read<T>(reader);
		}
	}

	public Atto LoadActXml(string level) {
		return Load<Atto>(level);
	}

	public Atto LoadContinueActXml(string level) {
		return LoadSaved<Atto>(level);
	}

	public void LoadItemsXml() {
		LogicManager.ActInventoryItemList = Load<List<InventoryItem>>(Application.loadedLevelName + "_Items");
	}

	public void LoadContinueItemsXml() {
		LogicManager.ActInventoryItemList = LoadSaved<List<InventoryItem>>(Application.loadedLevelName + "_Items");
	}

	public void LoadMonologueXml() {
		monologues = Load<List<fraseDialogo>>(Application.loadedLevelName + "_Monologues");
	}

	public void LoadDialogueXml(string id) {
		dialogue = Load<List<fraseDialogo>>(Application.loadedLevelName + "_Dialogues").FindAll(f => f.id == id);
	}

	public void LoadNamesXml(string level) {
		names = Load<List<fraseDialogo>>(level + "_Names");
	}

	public void LoadHiddenobjectXml(string id) {
		HOEngine.hiddenObjects = LoadHiddenobjectXmlContinue(id);
	}

	/// <summary>
	/// The scene names of the objects the search lists.
	/// </summary>
	public List<string> LoadHiddenobjectXmlContinue(string id) {
		return Load<List<fraseDialogo>>(Application.loadedLevelName + "_HiddenObjects").FindAll(f => f.id == id).ConvertAll(f => f.frase);
	}

	public List<fraseDialogo> LoadCSDialogueXml(string name) {
		return Load<List<fraseDialogo>>(name);
	}
}
