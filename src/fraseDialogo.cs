using System.Xml.Serialization;

/// <summary>
/// A line of text under the id it belongs to: a dialogue, monologue or cutscene line, an object's
/// name, or an object a search lists.
/// </summary>
public class fraseDialogo {
	[XmlAttribute] public string id;
	[XmlText] public string frase;
}
