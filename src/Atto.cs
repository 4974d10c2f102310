using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// An act: its environments, and the one it starts in.
/// </summary>
public class Atto {
	[XmlAttribute] public string startingAmbienteName;
	public List<LE_Ambiente> Ambienti = new List<LE_Ambiente>();
	[XmlIgnore] public LE_Ambiente currentAmbiente;
}
