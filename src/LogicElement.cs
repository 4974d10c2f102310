using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// One element of the act's logic, read from the act's XML and saved with it. It turns active on
/// the unlock that brings activationCount to activation, and is done once played; unlockLogic and
/// unlockItem name what it unlocks and gives then.
/// </summary>
public class LogicElement {
	[XmlAttribute] public string id;
	[XmlAttribute] public bool active;
	[XmlAttribute] public bool done;
	[XmlAttribute] public string[] unlockLogic;
	[XmlAttribute] public string[] unlockItem;
	[XmlAttribute] public int activation = 1;
	[XmlAttribute] public int activationCount;
	[XmlIgnore] public LogicElement parent;
}

/// <summary>
/// An environment and the elements it holds; states keeps the elements added while playing.
/// </summary>
public class LE_Ambiente : LogicElement {
	public List<LE_Monologue> monologues = new List<LE_Monologue>();
	public List<LE_Dialogue> dialogues = new List<LE_Dialogue>();
	public List<LE_HiddenObject> hiddenObjects = new List<LE_HiddenObject>();
	public List<LE_VistaRavvicinata> visteRavvicinate = new List<LE_VistaRavvicinata>();
	public List<LE_Minigame> minigames = new List<LE_Minigame>();
	public List<LE_Trigger> triggers = new List<LE_Trigger>();
	public List<LE_Action> actions = new List<LE_Action>();
	public List<LE_Object> objects = new List<LE_Object>();
	public List<LE_Exit> exits = new List<LE_Exit>();
	public List<LogicElement> states = new List<LogicElement>();
}

public class LE_Monologue : LogicElement {
}

public class LE_Dialogue : LogicElement {
}

/// <summary>
/// A hidden-object search; type is object, profile or mask.
/// </summary>
public class LE_HiddenObject : LogicElement {
	[XmlAttribute] public string type;
}

public class LE_VistaRavvicinata : LogicElement {
}

public class LE_Minigame : LogicElement {
}

public class LE_Trigger : LogicElement {
}

public class LE_Action : LogicElement {
}

public class LE_Object : LogicElement {
}

public class LE_Exit : LogicElement {
}

/// <summary>
/// An item of the act: active once in the inventory.
/// </summary>
public class InventoryItem : LogicElement {
}
