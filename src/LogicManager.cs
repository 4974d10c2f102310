/*
 * Runs the act logic of a Unity adventure scene. When a level whose name contains "ACT" loads,
 * StartAct reads the act from XML, flattens every location's elements into one static list with
 * parent links, and shows the starting location. Each logic element has active and done flags, and
 * StartByLogicPriority is the central pass over the current location: it sets colliders from those
 * flags, then starts the first new monologue, every active trigger, and at most one action,
 * hidden-object search or dialogue, each Start* step after a short coroutine delay. Dialogues,
 * actions and triggers end through methods that mark them done and pass their unlock strings to
 * UnlockLogic, which can activate elements by counter, lock them, switch location or end the act;
 * CheckLogic then runs a new pass. State is shared through static fields, above all currentAct and
 * currentActiveLogicElement, which the delayed steps read after their waits, so calls in between
 * can change what they act on.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;

public class LogicManager : MonoBehaviour {
	/* START VARIABILI GIOCO */
	public static Atto currentAct;
	/// <summary>
	/// Flat list of every element of the act, built by StartAct and extended by AddLeInLogic; all
	/// id lookups and unlocks search it, and the first entry with a given id wins.
	/// </summary>
	public static List<LogicElement> ActLogicElemetsList;
	public static GameObject currentEnvironment;
	public static string currentEnvironmentName;
	/// <summary>
	/// The element the end methods act on. StartByLogicPriority resets it to the location at the
	/// end of a pass unless an action, hidden-object search or dialogue returned early, and
	/// EndMonologue uses that reset as its sign that nothing else took over.
	/// </summary>
	public static LogicElement currentActiveLogicElement;
	/// <summary>
	/// Kept apart from currentActiveLogicElement so a monologue can run while a trigger or other
	/// element is current; the pass also compares against it so the same monologue is not started
	/// twice.
	/// </summary>
	public static LogicElement currentActiveMonologue;
	public GameObject currentActiveLogicElementGO;
	public static bool daytime;
	public static bool givingItems;
	/* END VARIABILI GIOCO */
		
	
	public XMLReader xmlReader;	
	public Interface _interface;
	public DialogueManager _dialogueManager;
	/// <summary>
	/// Set only by an "ActEnd" unlock; CheckLogic and EndMonologue clear it before unlocking and
	/// skip the new pass when an unlock set it.
	/// </summary>
	private bool isEndingAct = false;
	
	/// <summary>
	/// Cached by InstanceLogicManager; the static success methods call through it directly, so it
	/// must have been set first.
	/// </summary>
	private static LogicManager _instance;
	
	BlurEffect blurFx;
	Hashtable blurHash, blurHash2;
	
	public List<InventoryItem> InventoryItemList;
	public static List<InventoryItem> ActInventoryItemList;
	public GameObject helpParticle;
	
	/// <summary>
	/// Looks the component up on the object named "LogicManager" on first use and caches it.
	/// </summary>
	public static LogicManager InstanceLogicManager() {
		if(_instance == null) {
			_instance = GameObject.Find("LogicManager").GetComponent<LogicManager>();		
		}
		return _instance;
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	/// <summary>
	/// Drops the act before requesting the next level by build index; that level's OnLevelWasLoaded
	/// then starts the next act.
	/// </summary>
	public static void StartNextLogicScene(){
	 	LoadNextLogicScene();
		Application.LoadLevel(Application.loadedLevel + 1);
	}
	
	/// <summary>
	/// Only levels whose name contains "ACT" start act logic; other levels leave the static state
	/// as it is.
	/// </summary>
	void OnLevelWasLoaded() {
		if(Application.loadedLevelName.Contains("ACT")) {
			StartAct();
		}
	}
	
	/* CARICAMENTO AMBIENTE */
	public static void LoadAmbiente(string name) {
		// Asking for the location already shown returns at once, with no new pass.
		if(currentEnvironmentName != name) { // Optimization
			if(currentEnvironmentName != null) { // Prima dell avvio del gioco
				GameObject ge = GameObject.Find(currentEnvironmentName);
				// The old location is switched off with all its children, then its root alone is
				// switched back on: GameObject.Find only finds active objects, and locations are
				// later found by name.
				ge.SetActiveRecursively(false);
				ge.active = true;
			}
			GameObject go = GameObject.Find(name);
			go.SetActiveRecursively(true);
			
			currentEnvironment = go;
			currentEnvironmentName = name;
			// A name with no entry in the act leaves currentAmbiente as it was, and the pass below
			// still runs on that location.
			foreach(LE_Ambiente loc in currentAct.Ambienti) {
				if(loc.id == name) {
							
					currentAct.currentAmbiente = loc;				
					break;
				}
			}
			InputManager.currentLayer = LayerMask.NameToLayer("AM");
			// The location itself is the current element until the pass queues something else.
			currentActiveLogicElement = currentAct.currentAmbiente;
			LogicManager.InstanceLogicManager().StartByLogicPriority();
		}		
	}
	
	/// <summary>
	/// Restores a saved act: each location in turn is switched on so its tagged objects can be
	/// found, brought into line with the saved flags, and switched off again when the next one is
	/// shown.
	/// </summary>
	public static void LoadAmbienteContinue() {
		foreach(LE_Ambiente loc in currentAct.Ambienti) {
			if(currentEnvironmentName != null) { // Prima dell avvio del gioco
				GameObject ge = GameObject.Find(currentEnvironmentName);
				ge.SetActiveRecursively(false);
				ge.active = true;
			}
			GameObject go = GameObject.Find(loc.id);
			
			go.SetActiveRecursively(true);
			
			currentEnvironment = go;
			currentEnvironmentName = loc.id;
			currentAct.currentAmbiente = loc;
			
			// FindGameObjectsWithTag returns only active objects, so each round sees the location
			// just switched on. An item whose inventory entry is active (set by GiveItem) or done
			// is removed from the scene, except ITEM_KNIFE, which stays.
			foreach(GameObject itemGo in GameObject.FindGameObjectsWithTag("Item")) {
				LogicElement item = FindItemInLogic(itemGo.name);
				if(item != null) {
					if(item.done || item.active) {
						if(item.id != "ITEM_KNIFE") {
							Destroy(itemGo);
						}
					}
				}
			}
			
			// Done actions and triggers are brought back through their OnGameContinue hooks
			// instead of Execute.
			foreach(LE_Action actionLE in loc.actions) {
				if(actionLE.done) {
					LogicManager.InstanceLogicManager().StartActionContinue(actionLE);
				}
			}
			foreach(LE_Trigger triggerLE in loc.triggers) {
				if(triggerLE.done) {
					LogicManager.InstanceLogicManager().ExecuteTriggerContinue(triggerLE);
				}
			}
			
			// Done triggers lose both their Trigger_AM component and their collider; done minigame
			// and close-up triggers below lose only their collider.
			foreach(GameObject triggerGo in GameObject.FindGameObjectsWithTag("Trigger")) {
				LogicElement trigger = FindLeInLogic(triggerGo.name);
				if(trigger != null) {
					if(trigger.done) {
						triggerGo.GetComponent<Trigger_AM>().enabled = false;
						if(triggerGo.collider != null) {
							triggerGo.collider.enabled = false;
						}
					}
				}
			}
			foreach(GameObject mgGo in GameObject.FindGameObjectsWithTag("MgTrigger")) {
				LogicElement mg = FindLeInLogic(mgGo.name);
				if(mg != null) {
					if(mg.done) {
						if(mgGo.collider != null) {
							mgGo.collider.enabled = false;
						}
					}
				}
			}
			foreach(GameObject vrGo in GameObject.FindGameObjectsWithTag("VrTrigger")) {
				LogicElement vr = FindLeInLogic(vrGo.name);
				if(vr != null) {
					if(vr.done) {
						if(vrGo.collider != null) {
							vrGo.collider.enabled = false;
						}
					}
				}
			}
			GameObject hoGo = null;
			List<string> hiddenObjs;
			foreach(LE_HiddenObject hidLE in currentAct.currentAmbiente.hiddenObjects) {
				// The object names of each hidden-object search are read even for searches not yet
				// done, but only a done search has its found objects destroyed.
				hiddenObjs = GameObject.Find("XMLReader").GetComponent<XMLReader>().LoadHiddenobjectXmlContinue(hidLE.id);
				if(hidLE.done){
					Debug.Log(hidLE.id);
					foreach(string hid in hiddenObjs) {
						hoGo = GameObject.Find(hid);
						if(hoGo != null) {
							Destroy(hoGo);
						}
					}
				}
			}
		}
		// After the loop the last location is switched off and the name cleared, so the following
		// LoadAmbiente neither looks for an old location nor skips the starting one as already
		// shown.
		if(currentEnvironmentName != null) { // Prima dell avvio del gioco
			GameObject ge = GameObject.Find(currentEnvironmentName);
			ge.SetActiveRecursively(false);
			ge.active = true;
		}
		currentEnvironmentName = null;
	}
	
	/// <summary>
	/// Linear search by id over the act's flat list; returns the first match, or null.
	/// </summary>
	public static LogicElement FindLeInLogic(string leId) {	
		foreach(LogicElement logE in ActLogicElemetsList){
			if(logE.id == leId) {
				return logE;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Same search over the act's inventory items, which are kept apart from the logic list.
	/// </summary>
	public static LogicElement FindItemInLogic(string leId) {
		foreach(LogicElement logE in ActInventoryItemList){
			if(logE.id == leId) {
				return logE;
			}
		}
		return null;
	}
	/// <summary>
	/// Checks the inventory GUI objects by name; returns false while the inventory has not been
	/// built.
	/// </summary>
	public bool FindItemIninventory(string leId) {
		if(Interface.InventoryItemsObjs == null) {
			return false;
		}
		foreach(GameObject inve in Interface.InventoryItemsObjs){
			if(inve.name == leId) {
				return true;
			}
		}
		return false;
	}
	
	/* LOGIC */
	public static void AddLeInLogic(string _id, bool _active=false, bool _done=false, string[] _unlockLogic=null, string[] _unlockItem=null) {
		// Needs a current location, so it is valid only after LoadAmbiente has run. The element
		// goes into the flat list and into the location's states, which StartAct adds back to the
		// flat list with the location as parent.
		LogicElement le = new LogicElement();
		le.id = _id;
		le.active = _active;
		le.done = _done;
		le.unlockLogic = _unlockLogic;
		le.unlockItem = _unlockItem;
		ActLogicElemetsList.Add(le);
		
		currentAct.currentAmbiente.states.Add(FindLeInLogic(le.id));
	}
	/* LOGIC */
	public static void AddLeInLogic(LogicElement le) {		
		ActLogicElemetsList.Add(le);
		currentAct.currentAmbiente.states.Add(FindLeInLogic(le.id));
	}
	
	/// <summary>
	/// Re-enables input after one second; the pass stops it by name when a monologue starts, so it
	/// cannot switch input back on during the monologue.
	/// </summary>
	public IEnumerator EnableRaycastDelayed() {
		yield return new WaitForSeconds(1f);
		InputManager.raycastEnabled = true;
	}
	
	/// <summary>
	/// Each call first re-enables input and resets the cursor, so a pass leaves input on unless it
	/// starts a monologue or dialogue, whose steps switch it off.
	/// </summary>
	public void StartByLogicPriority() { // Controlla se ci sono cose da far fare alla Logica sull'ambiente
		Debug.Log("StartByLogicPriority");
		Debug.Log(InputManager.currentLayer);
		Debug.Log(InputManager.currentLayer.value);
		
		InputManager.raycastEnabled = true;
		Cursor.SetCursorType(Cursor.CursorType.DEFAULT);
		
		// uscita
		GameObject disableExitObj;		
		// Exit colliders follow the active flag alone; minigames and close-ups below also need
		// done to be false, so a finished one can no longer be clicked.
		for(int k = 0; k<currentAct.currentAmbiente.exits.Count; k++) {
			disableExitObj = GameObject.Find(currentAct.currentAmbiente.exits[k].id);
			if(disableExitObj != null) {
				disableExitObj.collider.enabled = currentAct.currentAmbiente.exits[k].active;
			}
		}
		
		// minigiochi
		GameObject minigameObj;
		for(int k = 0; k<currentAct.currentAmbiente.minigames.Count; k++) {
			minigameObj = GameObject.Find(currentAct.currentAmbiente.minigames[k].id);
			if(minigameObj != null) {
				minigameObj.collider.enabled = currentAct.currentAmbiente.minigames[k].active && !currentAct.currentAmbiente.minigames[k].done;
			}
		}
		
		// Vista Ravvicinata
		GameObject visteRavvicinateItemObj;
		for(int k = 0; k<currentAct.currentAmbiente.visteRavvicinate.Count; k++) {
			// Close-up ids have the form location_object, and the scene object is the part after
			// the first underscore: "ROOM_DESK" gives "DESK", matching the id built in
			// StartVistaRavvicinata.
			visteRavvicinateItemObj = GameObject.Find(currentAct.currentAmbiente.visteRavvicinate[k].id.Split("_".ToCharArray())[1]);
			if(visteRavvicinateItemObj != null) {
				visteRavvicinateItemObj.collider.enabled = currentAct.currentAmbiente.visteRavvicinate[k].active && !currentAct.currentAmbiente.visteRavvicinate[k].done;
			}
		}
	
		// monologhi
		for(int k = 0; k<currentAct.currentAmbiente.monologues.Count; k++) {
			// The monologue is made inactive at once and compared with currentActiveMonologue, so
			// passes run before it ends do not start it again. There is no return, so triggers and
			// one other element can still start in the same pass.
			if(!currentAct.currentAmbiente.monologues[k].done && currentAct.currentAmbiente.monologues[k].active && currentAct.currentAmbiente.monologues[k] != currentActiveMonologue){
				InputManager.raycastEnabled = false;
				_interface.ShowGui(false);
				currentActiveMonologue = currentAct.currentAmbiente.monologues[k];
				currentAct.currentAmbiente.monologues[k].active = false;
				GameObject.Find("LogicManager").GetComponent<LogicManager>().LoadMonologueNonStatic();
				StopCoroutine("EnableRaycastDelayed");
				// One monologue a pass: the next starts on a later pass, once this one is done.
				break;
			}
		}

		// Trigger
		for(int k = 0; k<currentAct.currentAmbiente.triggers.Count; k++) {
			// Every active trigger that is not done runs in the same pass, each becoming current
			// in turn; the last one stays current only until a later step replaces it.
			if(currentAct.currentAmbiente.triggers[k].active && !currentAct.currentAmbiente.triggers[k].done){
				GameObject.Find("LogicManager").GetComponent<LogicManager>().ExecuteTrigger(currentAct.currentAmbiente.triggers[k]);
			}
		}
		
			
		// azioni
		for(int k = 0; k<currentAct.currentAmbiente.actions.Count; k++) {
			if(!currentAct.currentAmbiente.actions[k].done && currentAct.currentAmbiente.actions[k].active) {
				
				// Made current once queued, so a later pass, while it waits or plays, does not queue
				// it again.
				bool queued = currentActiveLogicElement == currentAct.currentAmbiente.actions[k];
				currentActiveLogicElement = currentAct.currentAmbiente.actions[k];
				InputManager.currentLayer = LayerMask.NameToLayer("DL");
				_interface.ShowGui(false);
				if(!queued) {
					GameObject.Find("LogicManager").GetComponent<LogicManager>().LoadAction();
				}
				// Returning here leaves the action current and skips hidden objects, dialogues and
				// the final reset, so an action holds back every later kind until EndAction marks
				// it done.
				return;
			}
		}
	
		// hidden object
		for(int k = 0; k < currentAct.currentAmbiente.hiddenObjects.Count; k++) { 
				
			// Unlike an action, the search is not made current here; StartHiddenObject picks it
			// after the delay, and the return keeps dialogues from starting meanwhile.
			if(currentAct.currentAmbiente.hiddenObjects[k].active && !currentAct.currentAmbiente.hiddenObjects[k].done) {
				
				InputManager.currentLayer = LayerMask.NameToLayer("HO");
				
				GameObject.Find("LogicManager").GetComponent<LogicManager>().LoadAmbienteNonStatic();
				return;
			}
		}
	
		// dialoghi
		for(int k = 0; k < currentAct.currentAmbiente.dialogues.Count; k++) { 
			// already done to avoid loops
			if(!currentAct.currentAmbiente.dialogues[k].done && currentAct.currentAmbiente.dialogues[k].active) {
				// Clearing active, not done, keeps the next pass from queueing it again; done is
				// set only by EndDialogue.
				currentAct.currentAmbiente.dialogues[k].active = false;
				currentActiveLogicElement = currentAct.currentAmbiente.dialogues[k];
				_interface.ShowGui(false);
				InputManager.currentLayer = LayerMask.NameToLayer("DL");
				GameObject.Find("LogicManager").GetComponent<LogicManager>().LoadDialogueNonStatic();
				return;
			}
		}

		// Raycasts go back to the location layer only when no dialogue or monologue is showing, so
		// a running one keeps its layer.
		if(!_dialogueManager.isDialogueActive && !_dialogueManager.isMonologueActive) {
			InputManager.currentLayer = LayerMask.NameToLayer("AM");
		}
		
		// fine
		if(currentAct != null && currentAct.currentAmbiente != null) {
			// Leaving the location current is what EndMonologue tests to decide whether to clear
			// the blur and apply the monologue's unlocks.
			currentActiveLogicElement = currentAct.currentAmbiente;
		}
	}
	
	public void ExecuteTrigger(LE_Trigger trigger) {
		currentActiveLogicElement = trigger;
		GameObject triggerGo = GameObject.Find(currentActiveLogicElement.id);
		if(triggerGo != null) {
			Trigger_AM script = triggerGo.GetComponent<Trigger_AM>();
			// A disabled Trigger_AM is not run; LoadAmbienteContinue disables the component of
			// triggers already done.
			if(script.enabled) {
				script.Execute();
			}
		}
	}
	/// <summary>
	/// Used while restoring a save: re-enables the component and calls its OnGameContinue instead
	/// of Execute.
	/// </summary>
	public void ExecuteTriggerContinue(LE_Trigger trigger) {
		currentActiveLogicElement = trigger;
		GameObject triggerGo = GameObject.Find(currentActiveLogicElement.id);
		if(triggerGo != null) {
			triggerGo.GetComponent<Trigger_AM>().enabled = true;
			triggerGo.GetComponent<Trigger_AM>().OnGameContinue();
		}
	}
	
	/// <summary>
	/// Each Load* wrapper starts a coroutine that waits before its Start* method runs: one second
	/// for actions, dialogues and hidden objects, half a second for monologues. Dialogues and
	/// monologues switch raycasts off before the wait.
	/// </summary>
	public void LoadDialogueNonStatic() {
		StartCoroutine(LoadDialoguDelayed());
	}
	public void LoadMonologueNonStatic() {
		StartCoroutine(LoadMonologueDelayed());
	}
	public void LoadAction() {
		StartCoroutine(LoadActionDelayed());
	}
	public IEnumerator LoadActionDelayed() {
		yield return new WaitForSeconds(1f);
		GameObject.Find("LogicManager").GetComponent<LogicManager>().StartAction();
	}
	public IEnumerator LoadDialoguDelayed() {
		InputManager.raycastEnabled = false;
		yield return new WaitForSeconds(1f);
		GameObject.Find("LogicManager").GetComponent<LogicManager>().StartDialogue();
	}
	public IEnumerator LoadMonologueDelayed() {
		InputManager.raycastEnabled = false;
		yield return new WaitForSeconds(0.5f);
		GameObject.Find("LogicManager").GetComponent<LogicManager>().StartMonologue();
	}
	
	/* HIDDEN OBJECTS */	
	public void LoadAmbienteNonStatic() {
		StartCoroutine(LoadAmbienteDelayed());
	}
	
	public IEnumerator LoadAmbienteDelayed() {		
		yield return new WaitForSeconds(1f);
		GameObject.Find("LogicManager").GetComponent<LogicManager>().StartHiddenObject();			
	}
	
	/* START LOADING SCENES */
	public static void LoadNextLogicScene() {
		// Stops every iTween, destroys the GUI instance and drops the act; with currentAct null,
		// CheckLogic and EndMonologue return early.
		iTween.Stop();
		DestroyImmediate(GameObject.Find("_GUI").GetComponent<Interface>().guiInstance);
		currentAct = null;
	}
	public void StartAct() {
		// A saved game reads the act and items from the continue XML, a new game from the fresh
		// XML; monologues and names load the same way either way.
		if(HOEngine.isLoadingAct) {
			currentAct = xmlReader.LoadContinueActXml(Application.loadedLevelName);
			xmlReader.LoadContinueItemsXml();
		}
		else {
			currentAct = xmlReader.LoadActXml(Application.loadedLevelName);
			xmlReader.LoadItemsXml();
		}
		xmlReader.LoadMonologueXml();
		xmlReader.LoadNamesXml(Application.loadedLevelName);
		
		
		// The list is rebuilt from scratch for each act. Every element of every location, and any
		// saved extra states, are added with their location as parent, in a fixed order of kinds
		// that decides which entry is found first when ids repeat.
		ActLogicElemetsList = new List<LogicElement>();
		
		currentActiveMonologue = null;
		
		foreach(LE_Ambiente loc in currentAct.Ambienti) {
			ActLogicElemetsList.Add(loc);
			foreach(LE_Dialogue lo in loc.dialogues) {
				lo.parent = loc;
				ActLogicElemetsList.Add(lo);
			}
			foreach(LE_Exit ex in loc.exits) {
				ex.parent = loc;
				ActLogicElemetsList.Add(ex);
			}
			foreach(LE_HiddenObject ho in loc.hiddenObjects) {
				ho.parent = loc;
				ActLogicElemetsList.Add(ho);
			}
			foreach(LE_Minigame mg in loc.minigames) {
				mg.parent = loc;
				ActLogicElemetsList.Add(mg);
			}
			foreach(LE_Monologue m in loc.monologues) {
				m.parent = loc;
				ActLogicElemetsList.Add(m);
			}
			foreach(LE_Object o in loc.objects) {
				o.parent = loc;
				ActLogicElemetsList.Add(o);
			}
			foreach(LE_Trigger t in loc.triggers) {
				t.parent = loc;
				ActLogicElemetsList.Add(t);
			}
			foreach(LE_VistaRavvicinata vr in loc.visteRavvicinate) {
				vr.parent = loc;
				ActLogicElemetsList.Add(vr);
			}
			foreach(LE_Action a in loc.actions) {
				a.parent = loc;
				ActLogicElemetsList.Add(a);
			}
			if(loc.states != null) {
				foreach(LogicElement le in loc.states) {
					le.parent = loc;
					ActLogicElemetsList.Add(le);
				}
			}
		}
		
		currentEnvironmentName = null;
		
		_interface.InitGui();
		Interface.EnableGuiRaycast(true);
		Interface.InitInventory();
		
		// The background track is chosen by the first five characters of the level name, so the
		// name needs at least five; ACT00 is mapped to the ACT06 track.
		string actNameForAriel = Application.loadedLevelName.Substring(0, 5);
		if(actNameForAriel == "ACT00") {
			actNameForAriel = "ACT06";
		}
		Ariel.Play(actNameForAriel, Ariel.SoundType.BACK, "Ariel", true, false);
		
		GameObject.Find("Cursor").renderer.enabled = true;
			
		// A gamma of 0.5 adds no correction component; any other value is applied equally to red,
		// green and blue.
		if(HOEngine.gammaCorrection != 0.5f) {			
			GammaCorrection gamma = Camera.main.gameObject.AddComponent<GammaCorrection>();                                                                    			
			gamma.color = new Color(HOEngine.gammaCorrection, HOEngine.gammaCorrection, HOEngine.gammaCorrection, 0);
			gamma.overlayShader = Shader.Find ("Hidden/GammaCorrectionOverlay");
		}
		
		if(HOEngine.isLoadingAct) { // If it is was a save game
			// Leaves currentEnvironmentName null, so the LoadAmbiente below shows the starting
			// location from scratch.
			LoadAmbienteContinue();
		}
		
		// A fresh act is saved once at its start, before the first pass takes the elements it
		// queues out of active. isLoadingAct is reset afterwards so later Trigger_AM_Done calls
		// take the normal path.
		if(!HOEngine.isLoadingAct) { // If it is was not a save game, save the act for Exit
			HOEngine.SaveAct();		
		}		
		LoadAmbiente(currentAct.startingAmbienteName);	
		HOEngine.isLoadingAct = false;
	}
	public void StartCutscene() {
	}
	/* END LOADING SCENES */

	/* START HIDDEN OBJECT */
	public void StartHiddenObject() {
		// Picks the first active search that is not done and not already current, loads its object
		// list, and opens the list GUI for its type: "object", "profile" or "mask". Any other type
		// loads the list but opens no GUI. At most one search starts per call.
		for(int k = 0; k < currentAct.currentAmbiente.hiddenObjects.Count; k++) { 
			// already done to avoid loops
			if(
				currentAct.currentAmbiente.hiddenObjects[k].active
				&& !currentAct.currentAmbiente.hiddenObjects[k].done
				&& currentAct.currentAmbiente.hiddenObjects[k] != currentActiveLogicElement
			) {
				if(
					currentAct.currentAmbiente.hiddenObjects.Count == 0 
					|| currentAct.currentAmbiente.hiddenObjects[k].done 
				) {				
					return;
				}
				if(currentActiveLogicElement != currentAct.currentAmbiente.hiddenObjects[k]){
					currentActiveLogicElement = currentAct.currentAmbiente.hiddenObjects[k];
				}
				xmlReader.LoadHiddenobjectXml(currentActiveLogicElement.id);
				Debug.Log(currentActiveLogicElement.id);
				InputManager.currentLayer = LayerMask.NameToLayer("HO");
				
				if(currentAct.currentAmbiente.hiddenObjects[k].type == "object") {
           	    	HOEngine.currentHiddenObjectType = HiddenObjectType.HO;             	
					_interface.OpenHOList();
				}
				else if(currentAct.currentAmbiente.hiddenObjects[k].type == "profile") {
					HOEngine.currentHiddenObjectType = HiddenObjectType.HP;          	
					_interface.OpenHPList();
				}
				else if(currentAct.currentAmbiente.hiddenObjects[k].type == "mask") {
					HOEngine.currentHiddenObjectType = HiddenObjectType.HM;				
					_interface.OpenHMList();
				}
				break;
			}
			
		}
	}
	/// <summary>
	/// These only close the list GUI; they do not mark the search done.
	/// </summary>
	public void EndHiddenObject() {
		_interface.CloseHOList();
	}
	public void EndHiddenProfile() {
		_interface.CloseHPList();
	}
	public void EndHiddenMask() {
		_interface.CloseHMList();
	}
	/* END HIDDEN OBJECT */
		
	/* START VISTA RAVVICINATA */
	public void StartVistaRavvicinata(String name) {
		// Builds the close-up id from the location and object name. A matching entry that is
		// inactive or done stops here; an id with no entry still opens, leaving the current
		// element unchanged.
		string id = currentAct.currentAmbiente.id + "_" + name;
		foreach(LE_VistaRavvicinata le in currentAct.currentAmbiente.visteRavvicinate) {
			if(le.id == id) {
				if(le.active && !le.done) {
					currentActiveLogicElement = le;
				}
				else {
					return;
				}
			}
		}
		InputManager.currentLayer = LayerMask.NameToLayer("VR");
		_interface.OpenVistaRavvicinata(id);
	}
	
	/// <summary>
	/// Static entry point for a solved close-up; _instance is set only by InstanceLogicManager.
	/// </summary>
	public static void VistaRavvicinata_Success(String name) {
		Ariel.Play("vistaSuccess_sfx",Ariel.SoundType.SFX,"OneshotSound",false, true);
		// Items are handed over before the delayed completion runs, so the GiveItem unlocks see
		// the close-up still marked active and not done. Their new pass may make another element
		// current, so the close-up is made current again.
		LogicElement vistaRavvicinata = currentActiveLogicElement;
		if(currentActiveLogicElement.unlockItem != null) {
			foreach(String item in currentActiveLogicElement.unlockItem) {
				_instance.GiveItem(item);
			}
		}
		currentActiveLogicElement = vistaRavvicinata;
		_instance.OnVistaRavvicinataSuccess(name);
		// The clicked object's collider is switched off at once, found by the part of the name
		// after the first underscore, while done is set only after the two-second wait.
		GameObject.Find(name.Split(new Char[] {'_'})[1]).collider.enabled = false;
	}
	public void OnVistaRavvicinataSuccess(String name) {
		InputManager.raycastEnabled = false;
		StartCoroutine(OnVistaRavvicinataDelayed(name));
	}
	
	public IEnumerator OnVistaRavvicinataDelayed(String name) {
		yield return new WaitForSeconds(2);
		// Marks whatever element is current after the wait, so the close-up must still be current
		// then; being done, its collider stays off in later passes.
		currentActiveLogicElement.active = false;
		currentActiveLogicElement.done = true;
		InputManager.raycastEnabled = true;
		GameObject.Find("_GUI").GetComponent<Interface>().CloseVistaRavvicinata(name);
	}
	/* END VISTA RAVVICINATA */
	
	/* START MINIGAME */
	public void StartMinigame() {
		// Opens the first active minigame of the location that is not done; with none, nothing
		// opens and the layer is unchanged.
		foreach(LE_Minigame loc in currentAct.currentAmbiente.minigames) {
			if(!loc.done && loc.active){
				currentActiveLogicElement = loc;
				InputManager.currentLayer.value = LayerMask.NameToLayer("MG");
				_interface.OpenMinigame();
				break;
			}
		}
	}
	
		/*ITEMS*/
	public void GiveItem(GameObject _item) {	
		// The item must exist in the act's inventory list, whose entry is marked active;
		// LoadAmbienteContinue reads that flag to remove the scene item after a restore. Only an
		// item that also has a logic element with unlock strings causes unlocks and a new pass.
		Debug.Log("Give Item: " + _item.name);	
		_interface.GiveItem(_item);
		LogicElement itemEle = FindLeInLogic(_item.name);
		LogicElement inventoryItemEle = FindItemInLogic(_item.name);
		inventoryItemEle.active = true;
		if(itemEle != null && itemEle.unlockLogic != null) {
			foreach(String itemLogic in itemEle.unlockLogic) {
				UnlockLogic(itemLogic);
			}
			StartByLogicPriority();
		}
	}
	
	public void GiveItem(string _item) {	
		// Same steps for an item given by name, as used by the unlockItem lists.
		Debug.Log("Give Item: " + _item);	
		_interface.GiveItem(_item);
		LogicElement itemEle = FindLeInLogic(_item);
		LogicElement inventoryItemEle = FindItemInLogic(_item);
		inventoryItemEle.active = true;
		if(itemEle != null && itemEle.unlockLogic != null) {
			foreach(String itemLogic in itemEle.unlockLogic) {
				UnlockLogic(itemLogic);
			}
			StartByLogicPriority();
		}
	}
	
	public void GiveItemSuccess(GameObject _item) {
		
	}
	
	public void Trigger_AM_Done() {
		// In normal play this gives the unlock items, marks the trigger done and lets CheckLogic
		// unlock and run a new pass. While a save is being restored it only marks it done and
		// applies its unlock strings, with no items and no pass.
		if(!HOEngine.isLoadingAct){
			// An item's unlocks run a new pass, which may make another element current.
			LogicElement trigger = currentActiveLogicElement;
			if(currentActiveLogicElement.unlockItem != null) {
				foreach(String item in currentActiveLogicElement.unlockItem) {
					_instance.GiveItem(item);
				}
			}
			currentActiveLogicElement = trigger;
			currentActiveLogicElement.active = false;
			currentActiveLogicElement.done = true;
			CheckLogic();
		}
		else {
			currentActiveLogicElement.active = false;
			currentActiveLogicElement.done = true;
			if(currentActiveLogicElement.done && currentActiveLogicElement.unlockLogic != null) {
				foreach(String leItemUnlock in currentActiveLogicElement.unlockLogic) {
					UnlockLogic(leItemUnlock);
				}
			}
		}
	}
/* START MINIGAME */
	public static void MinigameSuccess() {
		Ariel.Play("minigameSuccess_sfx",Ariel.SoundType.SFX,"OneshotSound",false, true);
		// An item's unlocks run a new pass, which may make another element current.
		LogicElement minigame = currentActiveLogicElement;
		if(currentActiveLogicElement.unlockItem != null) {
			foreach(String item in currentActiveLogicElement.unlockItem) {
				_instance.GiveItem(item);
			}
		}
		currentActiveLogicElement = minigame;
		GameObject minigameObj = GameObject.Find(currentActiveLogicElement.id);
		if(minigameObj != null && minigameObj.collider != null) {
			// The collider goes off at once so the minigame cannot be reopened during the
			// two-second wait before it is marked done.
			minigameObj.collider.enabled = false;
		}
		
		_instance.OnMinigameSuccess();
	}
	public void OnMinigameSuccess() {
		InputManager.raycastEnabled = false;
		StartCoroutine(OnMinigameSuccessDelayed());
	}
	
	public IEnumerator OnMinigameSuccessDelayed() {
		yield return new WaitForSeconds(2);
		Debug.Log(currentActiveLogicElement.id + " .done = true");
		// Only done is set, which is enough for the pass to keep the collider off; active is left
		// as is and no unlock strings are applied here.
		currentActiveLogicElement.done = true;
		InputManager.raycastEnabled = true;
		GameObject.Find("_GUI").GetComponent<Interface>().CloseMinigame();
	}
	/* END MINIGAME */
		
	public void StartDialogue() {
		Debug.Log("Starting Dialogue");
		// StartByLogicPriority made the queued dialogue current. Should another element have taken
		// its place meanwhile, this takes the first dialogue not yet done.
		for(int k = 0; k < currentAct.currentAmbiente.dialogues.Count && !currentAct.currentAmbiente.dialogues.Contains(currentActiveLogicElement as LE_Dialogue); k++) {
			if(!currentAct.currentAmbiente.dialogues[k].done) {
				currentActiveLogicElement = currentAct.currentAmbiente.dialogues[k];			
				break;
			}
		}
		// The dialogue XML is loaded by the id of whatever element is current after the check
		// above, then DialogueManager plays it on the dialogue layer.
		xmlReader.LoadDialogueXml(currentActiveLogicElement.id);
		InputManager.currentLayer = LayerMask.NameToLayer("DL");
		_dialogueManager.StartDialogue();
	}
	
	public void SetBlur() {
		blurFx = Camera.main.GetComponent<BlurEffect>();
	}
	public void EndDialogue() {
		Debug.Log(currentActiveLogicElement.id + ".done = true");
		// Marks the dialogue done; CheckLogic then applies its unlocks and runs a new pass.
		currentActiveLogicElement.done = true;
		CheckLogic();
	}
	
	public void EndMonologue() {
		// The monologue is marked done even when another element is current. Its unlocks apply
		// only while the location is still current and the raycast layer is not the minigame
		// layer.
		if(currentActiveMonologue == null){
			return;
		}
		currentActiveMonologue.done = true;
		isEndingAct = false;
		if(currentAct == null) {
			return;
		}
		if(currentActiveLogicElement == currentAct.currentAmbiente){
			Debug.Log(InputManager.currentLayer.value + " " + InputManager.currentLayer);
			blurFx = Camera.main.GetComponent<BlurEffect>();
			// Fades the blur from 1 back to 0.3 over 0.1 seconds, after which BlurFadeOutEnd
			// switches the effect off.
			blurHash = iTween.Hash("name", "blur" , "from", 0.3, "to", 1, "time", 0.1f, "onupdate", "BlurFadeIn");
			blurHash2 = iTween.Hash("name", "blur" , "from", 1, "to", 0.3, "time", 0.1f, "onupdate", "BlurFadeOut", "oncomplete", "BlurFadeOutEnd");
			blurFx.enabled = true;
			iTween.ValueTo(gameObject, blurHash2);
		}
		if(currentActiveMonologue.done && currentActiveMonologue.unlockLogic != null  && InputManager.currentLayer.value != LayerMask.NameToLayer("MG")  && currentActiveLogicElement == currentAct.currentAmbiente){
			foreach(String monLogic in currentActiveMonologue.unlockLogic) {
				UnlockLogic(monLogic);
			}
			if(!isEndingAct) {
				StartByLogicPriority();
			}	
		}
	}
	/// <summary>
	/// Called by iTween with the tweened value: 0.3 gives 1 iteration and a spread of 0.075, 1
	/// gives 5 iterations and a spread of 0.25.
	/// </summary>
	public void BlurFadeIn(float val) {
		if(blurFx != null ) {
			blurFx.iterations = (int)(val*5);
			blurFx.blurSpread = val/4f;
		}
	}
	public void BlurFadeOut(float val) {
		if(blurFx != null ) {
			// Same mapping with a factor of 7: 1 gives 7 iterations, 0.3 gives (int)2.1 = 2.
			blurFx.iterations = (int)(val*7f);
			blurFx.blurSpread = val/4f;
		}
	}
	public void BlurFadeOutEnd() {
		if(blurFx != null ) {
			blurFx.enabled = false;
		}
	}
	
	
	
	/*ACTIONS*/
	
	public void StartAction() {
		Debug.Log("Starting Action");
		// The first action that is active and not yet done: the one StartByLogicPriority queued.
		for(int k = 0; k < currentAct.currentAmbiente.actions.Count; k++) {
			if(!currentAct.currentAmbiente.actions[k].done && currentAct.currentAmbiente.actions[k].active) {
				currentActiveLogicElement = currentAct.currentAmbiente.actions[k];			
				break;
			}
		}
		Debug.Log("Starting action" + currentActiveLogicElement.id);
		// The action's scene object is found by the element id and must carry an Action component;
		// with no active action left, the element current before is used.
		GameObject.Find(currentActiveLogicElement.id).GetComponent<Action>().Execute();
		InputManager.currentLayer = LayerMask.NameToLayer("DL");
	}
	
	public void StartActionContinue(LE_Action ac) {		
		Debug.Log("Starting action" + ac.id);
		// Restore path: the action's OnGameContinue runs without making it current or changing the
		// layer.
		GameObject.Find(ac.id).GetComponent<Action>().OnGameContinue();
	}
	public void EndAction() {
		currentActiveLogicElement.done = true;
		// Shows the GUI again, which the pass hid when it queued the action, then applies the
		// unlocks and runs a new pass.
		_interface.ShowGui(true);
		CheckLogic();
	}
	
	public void StartMonologue() {
		// Plays the monologue with raycasts off and blurs the view, tweening from 0.3 to 1 in 0.1
		// seconds; EndMonologue fades it back.
		InputManager.raycastEnabled = false;
		Debug.Log("Starting Monologue");
		_dialogueManager.StartMonologue();
		blurFx = Camera.main.GetComponent<BlurEffect>();
		blurHash = iTween.Hash("name", "blur" , "from", 0.3, "to", 1, "time", 0.1f, "onupdate", "BlurFadeIn");
		blurHash2 = iTween.Hash("name", "blur" , "from", 1, "to", 0.3, "time", 0.1f, "onupdate", "BlurFadeOut", "oncomplete", "BlurFadeOutEnd");
		blurFx.enabled = true;
		iTween.ValueTo(gameObject, blurHash);
	}
	
	
	public void CheckLogic(){
		// Clearing the flag first means only an "ActEnd" among this element's unlocks can stop the
		// new pass. A current element that is not done gets no unlocks but still a pass.
		isEndingAct = false;
		if(currentAct == null) {
			return;
		}
		if(currentActiveLogicElement.done && currentActiveLogicElement.unlockLogic != null) {
			foreach(String leUnlock in currentActiveLogicElement.unlockLogic) {
				UnlockLogic(leUnlock);
			}
		}
		if(!isEndingAct) {
			StartByLogicPriority();
		}
	}
	
	public void UnlockLogic(String sLogic) {
		// Tests run in order, the last two by substring: an exact "ActEnd" ends the act, any
		// string containing "GOTO" switches location, any containing "LOCK" makes an element
		// inactive, and anything else counts as one activation of the element with that id.
		Debug.Log("++++ UNLOCK " + sLogic + " ++++");
		if(sLogic == "ActEnd") {
			isEndingAct = true;
			iTween.Stop();
			StopAllCoroutines();
			// Requests the next level, then tears down the GUI and the act; from then on
			// CheckLogic and EndMonologue return early.
			Application.LoadLevel(Application.loadedLevel + 1);
			LoadNextLogicScene();
		}
		else if(sLogic.Contains("GOTO")){
			// The target is the part after the first underscore: "GOTO_HALL" gives "HALL".
			// LoadAmbiente runs its own pass.
			string ambiente = sLogic.Split(new char[]{'_'})[1];
			Debug.Log(ambiente);
			LoadAmbiente(ambiente);
		}
		else if(sLogic.Contains("LOCK")){
			// The first element in the flat list with that id is made inactive; its done flag and
			// activation count are left alone, and an id with no match changes nothing.
			string leId = sLogic.Split(new char[]{'_'})[1];
			Debug.Log(leId);
			if(currentAct != null && currentAct.Ambienti != null) {
				foreach(LE_Ambiente loc in currentAct.Ambienti) {
					foreach(LogicElement logE in ActLogicElemetsList){
						if(logE.id == leId) {
							logE.active = false;
							return;
						}
					}
				}
			}	
		}
		else {
	     	if(currentAct != null && currentAct.Ambienti != null) {
				foreach(LE_Ambiente loc in currentAct.Ambienti) {
					foreach(LogicElement logE in ActLogicElemetsList){
						if(logE.id == sLogic) {
							// An element becomes active only when its count reaches its activation
							// value exactly. With activation 2, the first unlock gives count 1 and
							// does nothing, and the second gives 2 and activates it; further
							// unlocks push the count past 2 and set nothing.
							logE.activationCount++;
			Debug.Log("*** Activation Counter ++ *** " + logE.activationCount);
							if(logE.activationCount == logE.activation) {
				Debug.Log("*** Activation Trigger ***");
								logE.active = true;
							}
							return;
						}
					}
				}
			}
		}
	}
	
	public static void AddItemToinventory(string itemName) {
		
	}
	
	public static void GiveInfo(string infoName) {
		
	}
	
	
	// Update is called once per frame
	void Update () {		
	}
}
