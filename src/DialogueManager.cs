using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shows the loaded dialogue or monologue lines one at a time on its label, a left click moving
/// on; after the last it hands back to the logic.
/// </summary>
public class DialogueManager : MonoBehaviour {

	public bool isDialogueActive;
	public bool isMonologueActive;
	public TextMesh label;
	private List<fraseDialogo> _lines;
	private int _line;

	public void StartDialogue() {
		isDialogueActive = true;
		Show(XMLReader.dialogue);
	}

	public void StartMonologue() {
		isMonologueActive = true;
		Show(XMLReader.monologues.FindAll(f => f.id == LogicManager.currentActiveMonologue.id));
	}

	void Show(List<fraseDialogo> lines) {
		_lines = lines;
		_line = 0;
		ShowLine();
	}

	void ShowLine() {
		label.text = _lines[_line].frase;
		Debug.Log(_lines[_line].id + ": " + label.text);
	}

	void Update() {
		if((!isDialogueActive && !isMonologueActive) || !Input.GetMouseButtonUp(0)) {
			return;
		}
		if(++_line < _lines.Count) {
			ShowLine();
			return;
		}
		label.text = "";
		if(isMonologueActive) {
			isMonologueActive = false;
			LogicManager.InstanceLogicManager().EndMonologue();
		}
		else {
			isDialogueActive = false;
			LogicManager.InstanceLogicManager().EndDialogue();
		}
	}
}
