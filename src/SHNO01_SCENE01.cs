/*
 * Builds a fixed cutscene timeline once in Awake, plays it frame by frame in Update, and leaves
 * the scene when it ends or when the right mouse button is released. Awake loads dialogue lines
 * from XML and trims them. It then appends a long list of cutscene states, each given an offset
 * derived from one running float h, and hands the finished list to a CutSceneReader. Update relies
 * on that reader existing, which Awake ensures because Unity runs it before any Update. Leaving
 * goes to the MENU scene when HOEngine.isVideoExtra is set, otherwise to the next scene by build
 * index.
 */
using UnityEngine;
using System.Collections.Generic;

public class SHNO01_SCENE01 : MonoBehaviour 
{
	private XMLReader _xmlReader;
	private CutSceneUtility _utility;
	/// <summary>
	/// Created at the end of Awake from the complete state list. Update calls Play on it every
	/// frame, so it must be set before the first Update.
	/// </summary>
	public CutSceneReader reader;
	
	/// <summary>
	/// Dialogue entries from the CS00_INTRO XML. Awake reads indices 0 through 35, each once and in
	/// increasing order, so the file must supply at least 36 entries or an
	/// ArgumentOutOfRangeException is thrown while the list is built.
	/// </summary>
	private List<fraseDialogo> ListaDialoghiCS;
	public int idxSceneList = -1;
	
	void Awake()
	{
		// Looks the reader up by object name. With no object named XMLReader, or no XMLReader
		// component on it, this throws NullReferenceException and no cutscene reader is built.
		_xmlReader = GameObject.Find("XMLReader").GetComponent<XMLReader>();
		ListaDialoghiCS = _xmlReader.LoadCSDialogueXml("CS00_INTRO");
		
		CutSceneUtility utility = new CutSceneUtility();
		
		foreach (fraseDialogo frase in ListaDialoghiCS)
		{
			// Trims in place so the dialogue states below get the text without surrounding
			// whitespace. An entry whose text is null would throw here.
			frase.frase = frase.frase.Trim();
		}
		
		// Running offset for the whole timeline: every state's second argument is h or h plus or
		// minus a constant, and each h += starts the next shot, so changing one increment shifts
		// every later entry. Traced, h goes 0, 0.1, 7.1, 8.1, 30.1, 50.1, 70.1, 85.1, 105.1,
		// 135.1, 147.1, 171.1, 205.1, 225.1 and finally 245.1.
		float h = 0f;

		List<CutSceneState> stati = new List<CutSceneState>();


		stati.Add(new CutSceneState_changeCamera(string.Empty, 0,0,true));
		stati.Add(new CutSceneState_movecamera(string.Empty, 0,0,true,new Vector3(0,1,-10),true,0.9f));
		stati.Add(new CutSceneState_fade("fadein",h,3,true));
		// h += 0.1f updates h and passes the new value, so this load gets 0.1 and the camera move
		// below gets 0.2.
		stati.Add(new CutSceneState_loadprefab("SHNO01_TICONBLU",h+=0.1f,0));
		stati.Add(new CutSceneState_movecamera(string.Empty, h+0.1f, 20,true,new Vector3(0,1,-10),true,1));

		h += 7;
		stati.Add(new CutSceneState_changeCamera(string.Empty, h, 0,true));
		stati.Add(new CutSceneState_movecamera(string.Empty, h, 0,true,new Vector3(0,1.22f,-10),true,.4f));
		// List order differs from offset order here: with h at 7.1 this fade gets 5.1, earlier
		// than the camera entries added just above it.
		stati.Add(new CutSceneState_fade("fade",h-2,5,false));
		// h - 0.01 gives 7.09, just before the next load at 8.1. Every prefab loaded in this list
		// except SHNO01_SCENE01_10 is later passed to a destroyprefab with the same name string,
		// so renaming one means renaming both.
		stati.Add(new CutSceneState_destroyprefab("SHNO01_TICONBLU",h-0.01f,0));
		stati.Add(new CutSceneState_loadprefab("SHNO01_SCENE01_01_A",h+=1f,0));
		stati.Add(new CutSceneState_fade("fadein",h,5,true));	
		stati.Add(new CutSceneState_enablePostProcess(string.Empty, h	, 0, false,0.77f,0.1f));		
		stati.Add(new CutSceneState_movecamera(string.Empty, h+0.1f, 20,true,new Vector3(0,0.7418308f,-10),true,1));

		// Six objects share offset h + 8 (16.1 with h at 8.1). The group at h + 8.15, with the
		// sparkle pair at h + 8.2, names the same objects with each boolean reversed, so the flags
		// switch and switch back 0.15 to 0.2 later.
		stati.Add(new CutSceneState_fadeObj("Sophia_ppBlack_eye_open_right",h+8, 0.1f, true));
		stati.Add(new CutSceneState_fadeObj("Sophia_ppBlack_eye_open_left",h+8, 0.1f, true));
		stati.Add(new CutSceneState_fadeObj("Sophia_ppBlack_eye_right",h+8, 0.1f, false));
		stati.Add(new CutSceneState_fadeObj("Sophia_ppBlack_eye_left",h+8, 0.1f, false));
		stati.Add(new CutSceneState_fadeObj("Sophia_ppBlack_sparkle_right",h+8, 0.1f, true));
		stati.Add(new CutSceneState_fadeObj("Sophia_ppBlack_sparkle_left",h+8, 0.1f, true));
		
		
		stati.Add(new CutSceneState_fadeObj("Sophia_ppBlack_eye_open_right",h+8.15f, 0.1f, false));
		stati.Add(new CutSceneState_fadeObj("Sophia_ppBlack_eye_open_left",h+8.15f, 0.1f, false));
		stati.Add(new CutSceneState_fadeObj("Sophia_ppBlack_eye_right",h+8.15f, 0.1f, true));
		stati.Add(new CutSceneState_fadeObj("Sophia_ppBlack_eye_left",h+8.15f, 0.1f, true));
		stati.Add(new CutSceneState_fadeObj("Sophia_ppBlack_sparkle_right",h+8.2f, 0.1f, false));
		stati.Add(new CutSceneState_fadeObj("Sophia_ppBlack_sparkle_left",h+8.2f, 0.1f, false));
		
		
		
		// The same pair of reversed groups again, at h + 14 (22.1) and h + 14.15 / 14.2.
		stati.Add(new CutSceneState_fadeObj("Sophia_ppBlack_eye_open_right",h+14, 0.1f, true));
		stati.Add(new CutSceneState_fadeObj("Sophia_ppBlack_eye_open_left",h+14, 0.1f, true));
		stati.Add(new CutSceneState_fadeObj("Sophia_ppBlack_eye_right",h+14, 0.1f, false));
		stati.Add(new CutSceneState_fadeObj("Sophia_ppBlack_eye_left",h+14, 0.1f, false));
		stati.Add(new CutSceneState_fadeObj("Sophia_ppBlack_sparkle_right",h+14, 0.1f, true));
		stati.Add(new CutSceneState_fadeObj("Sophia_ppBlack_sparkle_left",h+14, 0.1f, true));

		
		stati.Add(new CutSceneState_fadeObj("Sophia_ppBlack_eye_open_right",h+14.15f, 0.1f, false));
		stati.Add(new CutSceneState_fadeObj("Sophia_ppBlack_eye_open_left",h+14.15f, 0.1f, false));
		stati.Add(new CutSceneState_fadeObj("Sophia_ppBlack_eye_right",h+14.15f, 0.1f, true));
		stati.Add(new CutSceneState_fadeObj("Sophia_ppBlack_eye_left",h+14.15f, 0.1f, true));
		stati.Add(new CutSceneState_fadeObj("Sophia_ppBlack_sparkle_right",h+14.2f, 0.1f, false));
		stati.Add(new CutSceneState_fadeObj("Sophia_ppBlack_sparkle_left",h+14.2f, 0.1f, false));
		
		
		
		// No later entry reverses these flags before the prefab holding them is removed at 30.09.
		stati.Add(new CutSceneState_fadeObj("Sophia_ppBlack_eye_open_right",h+18, 0.3f, true));
		stati.Add(new CutSceneState_fadeObj("Sophia_ppBlack_eye_open_left",h+18, 0.3f, true));
		stati.Add(new CutSceneState_fadeObj("Sophia_ppBlack_eye_right",h+18, 0.3f, false));
		stati.Add(new CutSceneState_fadeObj("Sophia_ppBlack_eye_left",h+18, 0.3f, false));
		stati.Add(new CutSceneState_fadeObj("Sophia_ppBlack_sparkle_right",h+18, 	0.1f, true));
		stati.Add(new CutSceneState_fadeObj("Sophia_ppBlack_sparkle_left",h+18, 	0.1f, true));
		
		
		
		
		
		// Dialogue offsets use the same h, giving 10.1, 14.1, 18.1 and 23.1. They interleave with
		// the groups above and all fall before the shot change at h + 22.
		stati.Add(new CutSceneState_dialogue(string.Empty, h + 2f, 5, ListaDialoghiCS[0].frase));
		stati.Add(new CutSceneState_dialogue(string.Empty, h + 6f, 7, ListaDialoghiCS[1].frase));
		stati.Add(new CutSceneState_dialogue(string.Empty, h + 10f, 9, ListaDialoghiCS[2].frase));
		stati.Add(new CutSceneState_dialogue(string.Empty, h + 15f, 11, ListaDialoghiCS[3].frase));
		
		
		// h becomes 30.1. The block below sets the pattern most later shots repeat: fade at h - 3,
		// camera and prefab removal just under h, the new prefab at h, fade-in at h + 0.1.
		h+=22;
		
		
		// With h at 30.1 this fade gets 27.1. Removal and camera change get 30.09, camera
		// placement 30.0, the load 30.1 and the fade-in 30.2.
		stati.Add(new CutSceneState_fade("fade",h-3,5,false));
		stati.Add(new CutSceneState_destroyprefab("SHNO01_SCENE01_01_A",h-0.01f,0));
		stati.Add(new CutSceneState_changeCamera(string.Empty, h-0.01f, 0,false));
		stati.Add(new CutSceneState_movecamera(string.Empty, h-0.1f,0,true,new Vector3(4,1,-10),true,1));
		
		stati.Add(new CutSceneState_enablePostProcess(string.Empty, h-0.01f	, 0, true,0.77f,0.1f));	
		
		stati.Add(new CutSceneState_loadprefab("SHNO01_SCENE01_01_B",h,0));
		stati.Add(new CutSceneState_movecamera(string.Empty, h+0.1f, 20,true,new Vector3(-3,1,-10),false,1));
		stati.Add(new CutSceneState_fade("fadein",h+0.1f,5,true));
		
		stati.Add(new CutSceneState_dialogue(string.Empty, h + 2f, 5, ListaDialoghiCS[4].frase));
		stati.Add(new CutSceneState_dialogue(string.Empty, h + 8f, 7, ListaDialoghiCS[5].frase));
		stati.Add(new CutSceneState_dialogue(string.Empty, h + 15f, 9, ListaDialoghiCS[6].frase));
		
		h+=20;
		
		stati.Add(new CutSceneState_fade("fade",h-3,5,false));
		stati.Add(new CutSceneState_destroyprefab("SHNO01_SCENE01_01_B",h-0.01f,0));
		stati.Add(new CutSceneState_changeCamera(string.Empty, h-0.01f, 0,false));
		
		stati.Add(new CutSceneState_enablePostProcess(string.Empty, h-0.01f	, 0, true,0.4f,0.1f));
		
		stati.Add(new CutSceneState_loadprefab("SHNO01_SCENE01_01_C",h,0));
		stati.Add(new CutSceneState_movecamera(string.Empty, h+0.1f,0,true,new Vector3(0,3.9f,-10),false,1));
		// Two camera moves for this shot, at 50.2 and 50.3. The first has third argument 0 and the
		// start position, the second 20 and the end position.
		stati.Add(new CutSceneState_movecamera(string.Empty, h+0.2f, 20,true,new Vector3(0,-0.8f,-10),false,1));
		stati.Add(new CutSceneState_fade("fadein",h+0.1f,5,true));
		
		
		stati.Add(new CutSceneState_dialogue(string.Empty, h + 6f, 5, ListaDialoghiCS[7].frase));
		stati.Add(new CutSceneState_dialogue(string.Empty, h + 13f, 7, ListaDialoghiCS[8].frase));
		
		h+=20;
		
		
		stati.Add(new CutSceneState_fade("fade",h-3,5,false));
		stati.Add(new CutSceneState_destroyprefab("SHNO01_SCENE01_01_C",h-0.01f,0));
		stati.Add(new CutSceneState_changeCamera(string.Empty, h-0.01f, 0,true));
		stati.Add(new CutSceneState_movecamera(string.Empty, h-0.1f,0,true,new Vector3(0,1,-10),true,1));
		stati.Add(new CutSceneState_loadprefab("SHNO01_SCENE01_02",h,0));
		stati.Add(new CutSceneState_movecamera(string.Empty, h+0.1f, 12,true,new Vector3(0,1,-10),true,1.2f));
		stati.Add(new CutSceneState_fade("fadein",h+0.1f,5,true));
		
		
		stati.Add(new CutSceneState_dialogue(string.Empty, h + 2f, 5, ListaDialoghiCS[9].frase));
		stati.Add(new CutSceneState_fadeObj("snake_eye",h + 3, 1.0f, false));
		
		
		// FadePlane gets two entries 0.2 apart with opposite flags (79.0 and 79.2 with h at 70.1).
		// A post-process entry shares the first offset.
		stati.Add(new CutSceneState_fadeObj("FadePlane",h + 8.9f, 0.2f, false));
		stati.Add(new CutSceneState_enablePostProcess(string.Empty, h+8.9f, 0, true,0.5f,0.1f));
		stati.Add(new CutSceneState_fadeObj("FadePlane",h + 9.1f, 0.5f, true));
		
		
		
		// These three entries share offset 79.1, between the two FadePlane entries.
		stati.Add(new CutSceneState_fadeObj("snake_eye",h + 9, 1.0f, true));
		stati.Add(new CutSceneState_fadeObj("snake",h + 9, 1.0f, true));
		stati.Add(new CutSceneState_fadeObj("massone",h + 9, 2, false));
		
		
		h+=15;
		
		
		stati.Add(new CutSceneState_fade("fade",h-3,5,false));
		stati.Add(new CutSceneState_changeCamera(string.Empty,h-0.01f, 0,false));
		stati.Add(new CutSceneState_movecamera(string.Empty, h-0.1f,0,true,new Vector3(0.02448273f,1.571702f,-10),true,1));
		stati.Add(new CutSceneState_enablePostProcess(string.Empty, h-0.01f	, 0, false,0.5f,0.1f));		
		stati.Add(new CutSceneState_destroyprefab("SHNO01_SCENE01_02",h-0.01f,0));
		stati.Add(new CutSceneState_loadprefab("SHNO01_SCENE01_03",h,0));
		stati.Add(new CutSceneState_movecamera(string.Empty, h+0.1f, 15,true,new Vector3(0.3867464f,0.1684713f,-10),true,1));
		stati.Add(new CutSceneState_fade("fadein",h+0.1f,5,true));
		
		
		stati.Add(new CutSceneState_dialogue(string.Empty, h + 2f, 5, ListaDialoghiCS[10].frase));
		stati.Add(new CutSceneState_dialogue(string.Empty, h + 6f, 7, ListaDialoghiCS[11].frase));
		
		stati.Add(new CutSceneState_fadeObj("august",h + 7, 1.0f, false));
		
		stati.Add(new CutSceneState_dialogue(string.Empty, h + 10f, 9, ListaDialoghiCS[12].frase));
		stati.Add(new CutSceneState_dialogue(string.Empty, h + 14f, 11, ListaDialoghiCS[13].frase));
		
		h+=20;
		
		stati.Add(new CutSceneState_fade("fade",h-3,5,false));
		stati.Add(new CutSceneState_changeCamera(string.Empty,h-0.01f, 0,true));
		stati.Add(new CutSceneState_movecamera(string.Empty, h-0.1f,0,true,new Vector3(-0.075f,1.5f,-10),true,1));
		stati.Add(new CutSceneState_destroyprefab("SHNO01_SCENE01_03",h-0.01f,0));
		stati.Add(new CutSceneState_loadprefab("SHNO01_SCENE01_04",h,0));
		
		stati.Add(new CutSceneState_enablePostProcess(string.Empty, h+0.1f, 0, true,0.6f,0.1f));	
		
		stati.Add(new CutSceneState_movecamera(string.Empty, h+0.1f, 29,true,new Vector3(0.1f,1,-10),true,1));
		stati.Add(new CutSceneState_fade("fadein",h+0.1f,5,true));

		
		stati.Add(new CutSceneState_dialogue(string.Empty, h + 2f, 5, ListaDialoghiCS[14].frase));
		stati.Add(new CutSceneState_dialogue(string.Empty, h + 8f, 7, ListaDialoghiCS[15].frase));
		stati.Add(new CutSceneState_dialogue(string.Empty, h + 14f, 9, ListaDialoghiCS[16].frase));
		stati.Add(new CutSceneState_dialogue(string.Empty, h + 20f, 11, ListaDialoghiCS[17].frase));

		h+=30;
		
		
		stati.Add(new CutSceneState_fade("fade",h-3,5,false));
		stati.Add(new CutSceneState_changeCamera(string.Empty, h-0.01f, 0,true));
		stati.Add(new CutSceneState_movecamera(string.Empty, h-0.01f,0,true,new Vector3(0,1,-10),true,1));
		stati.Add(new CutSceneState_destroyprefab("SHNO01_SCENE01_04",h-0.01f,0));
		stati.Add(new CutSceneState_loadprefab("SHNO01_SCENE01_05",h,0));
		stati.Add(new CutSceneState_enablePostProcess(string.Empty, h+0.1f, 0, false,0.6f,0.1f));	
		stati.Add(new CutSceneState_fade("fadein",h+0.1f,5,true));
		
		stati.Add(new CutSceneState_dialogue(string.Empty, h + 2f, 5, ListaDialoghiCS[18].frase));
		
		stati.Add(new CutSceneState_fadeObj("Sophia_torsoHair_eye_jewel",h + 3, 2.0f, true));
		
		stati.Add(new CutSceneState_dialogue(string.Empty, h + 6f, 7, ListaDialoghiCS[19].frase));
		
		// Listed after the dialogue, but its offset h + 5 (140.1) comes before that dialogue at
		// 141.1. The short-hair entry below gets 139.6, and the jewel entry above gets 138.1.
		stati.Add(new CutSceneState_fadeObj("Sophia_torsoHair_eye_hair",h + 5f, 2.0f, true));
		stati.Add(new CutSceneState_fadeObj("Sophia_torsoHair_eye_shorthair", h + 4.5f, 2, false));

		h+=12;
		
		
		stati.Add(new CutSceneState_fade("fade",h-3,5,false));
		stati.Add(new CutSceneState_destroyprefab("SHNO01_SCENE01_05",h-0.01f,0));
		stati.Add(new CutSceneState_loadprefab("SHNO01_SCENE01_05_A",h,0));
		stati.Add(new CutSceneState_fade("fadein",h+0.1f,5,true));		
		// Each of these three camera moves starts at the previous offset plus the previous third
		// argument. 1.1 + 11 = 12.1 and 12.1 + 4 = 16.1, giving 148.2, 159.2 and 163.2 with h at
		// 147.1.
		stati.Add(new CutSceneState_movecamera(string.Empty, h+1.1f,11,false,new Vector3(0,6.6508f,-10),true,0.65f));
		
		stati.Add(new CutSceneState_movecamera(string.Empty, h+12.1f,4,false,new Vector3(0,6.6508f,-10),true,.75f));
		stati.Add(new CutSceneState_movecamera(string.Empty, h+16.1f,5.9f,false,new Vector3(0,6.6508f,-10),true,.55f));
		
		// This is the only camera entry given an extra Vector3 array. Its offset 147.2 precedes
		// the three entries above, and offset plus third argument, 147.2 + 23 = 170.2, stays
		// before the next shot at 171.1.
		stati.Add(new CutSceneState_movecamera(string.Empty, h+0.1f, 23,true,new Vector3(0,6.6508f,-10),false,0.5f,new Vector3[]{new Vector3(0.2981787f,3.927549f,-10),new Vector3(0.1f,6.6508f,-10)}));
		stati.Add(new CutSceneState_dialogue(string.Empty, h + 2f, 5, ListaDialoghiCS[20].frase));
		stati.Add(new CutSceneState_dialogue(string.Empty, h + 10f, 7, ListaDialoghiCS[21].frase));
		stati.Add(new CutSceneState_dialogue(string.Empty, h + 15f, 9, ListaDialoghiCS[22].frase));
		

		h+=24;
		
		stati.Add(new CutSceneState_fade("fade",h-3,5,false));
		
		stati.Add(new CutSceneState_movecamera(string.Empty,h-0.1f,0,true,new Vector3(0,1.2f,-10),true,1));
		stati.Add(new CutSceneState_destroyprefab("SHNO01_SCENE01_05_A",h-0.01f,0));
		stati.Add(new CutSceneState_loadprefab("SHNO01_SCENE01_06",h,0));
		stati.Add(new CutSceneState_fade("fadein",h+0.1f,5,true));		
		stati.Add(new CutSceneState_enablePostProcess(string.Empty, h+0.1f, 0, true,0.55f,0.1f));
		stati.Add(new CutSceneState_movecamera(string.Empty, h+0.1f, 20,true,new Vector3(0,0.6f,-10),true,1));
		// Shares offset 171.2 with this shot's fade-in and camera move. The seven dialogue lines
		// that follow reach h + 28 (199.1).
		stati.Add(new CutSceneState_Stop(string.Empty,h+0.1f,0));
		
		stati.Add(new CutSceneState_dialogue(string.Empty, h + 2f, 5, ListaDialoghiCS[23].frase));
		stati.Add(new CutSceneState_dialogue(string.Empty, h + 6f, 7, ListaDialoghiCS[24].frase));
		stati.Add(new CutSceneState_dialogue(string.Empty, h + 10f, 9, ListaDialoghiCS[25].frase));
		stati.Add(new CutSceneState_dialogue(string.Empty, h + 14f, 5, ListaDialoghiCS[26].frase));
		stati.Add(new CutSceneState_dialogue(string.Empty, h + 20f, 7, ListaDialoghiCS[27].frase));
		stati.Add(new CutSceneState_dialogue(string.Empty, h + 24f, 9, ListaDialoghiCS[28].frase));
		stati.Add(new CutSceneState_dialogue(string.Empty, h + 28f, 5, ListaDialoghiCS[29].frase));
		
		// These fadeObj entries at h + 25 (196.1) and the coloryzeObj entries at h + 27 (198.1)
		// overlap the last two dialogue lines at 195.1 and 199.1. All three coloryze entries pass
		// the same half-alpha red, Color(1, 0, 0, 0.5).
		stati.Add(new CutSceneState_fadeObj("bg_tesori_sfondo", h + 25, 3.0f, true));
		stati.Add(new CutSceneState_fadeObj("bg_tesori_pavimento", h + 25, 3.0f, true));
		stati.Add(new CutSceneState_fadeObj("fg_tesori_lingotti", h + 25, 3.0f, true));
		stati.Add(new CutSceneState_coloryzeObj("tesori_cadavere_1", h + 27, 8f,new Color(1,0,0,0.5f)));
		stati.Add(new CutSceneState_coloryzeObj("tesori_cadavere_2", h + 27, 8f,new Color(1,0,0,0.5f)));
		stati.Add(new CutSceneState_coloryzeObj("tesori_cadavere_3", h + 27, 8f,new Color(1,0,0,0.5f)));
		
		
		// The longest shot gap, 34, because this shot's dialogue runs to h + 28. h becomes 205.1.
		h+=34;
		stati.Add(new CutSceneState_fade("fade",h-3,5,false));
		stati.Add(new CutSceneState_movecamera(string.Empty,h-0.1f,0,true,new Vector3(0,1,-10),true,1));
		stati.Add(new CutSceneState_destroyprefab("SHNO01_SCENE01_06",h-0.01f,0));
		stati.Add(new CutSceneState_loadprefab("SHNO01_SCENE01_07",h,0));
		stati.Add(new CutSceneState_fade("fadein",h+0.1f,5,true));
		
		stati.Add(new CutSceneState_dialogue(string.Empty, h + 2f, 5, ListaDialoghiCS[30].frase));
		stati.Add(new CutSceneState_dialogue(string.Empty, h + 6f, 7, ListaDialoghiCS[31].frase));
		stati.Add(new CutSceneState_dialogue(string.Empty, h + 13f, 9, ListaDialoghiCS[32].frase));
		
		h+=20;
		
		stati.Add(new CutSceneState_fade("fade",h-3,5,false));
		stati.Add(new CutSceneState_changeCamera(string.Empty,h-0.01f, 0,false));
		stati.Add(new CutSceneState_movecamera(string.Empty, h-0.1f,0,true,new Vector3(0,3.55f,-10),false,1));
		stati.Add(new CutSceneState_destroyprefab("SHNO01_SCENE01_07",h-0.01f,0));
		stati.Add(new CutSceneState_loadprefab("SHNO01_SCENE01_09",h,0));
		stati.Add(new CutSceneState_enablePostProcess(string.Empty, h+0.1f, 0, false,0.6f,0.1f));		
		stati.Add(new CutSceneState_movecamera(string.Empty, h+0.1f, 15,true,new Vector3(0,-0.5f,-10),false,1));
		
		stati.Add(new CutSceneState_fade("fadein",h+0.1f,5,true));

		stati.Add(new CutSceneState_dialogue(string.Empty, h + 2f, 5, ListaDialoghiCS[33].frase));
		stati.Add(new CutSceneState_dialogue(string.Empty, h + 6f, 7, ListaDialoghiCS[34].frase));
		
		// Unlike the other fadeObj entries in this list, this one passes a fifth argument, false.
		stati.Add(new CutSceneState_fadeObj("sophia",h + 9, 1.0f, false, false));
		
		stati.Add(new CutSceneState_dialogue(string.Empty, h + 10f, 9, ListaDialoghiCS[35].frase));
		
		
		h+=20;
		
		stati.Add(new CutSceneState_fade("fade",h-3,5,false));
		stati.Add(new CutSceneState_changeCamera(string.Empty,h-0.01f, 0,true));
		stati.Add(new CutSceneState_movecamera(string.Empty, h-0.01f,0,true,new Vector3(0,1,-10),true,1));
		stati.Add(new CutSceneState_destroyprefab("SHNO01_SCENE01_09",h-0.01f,0));
		// This shot has two post-process entries: one at 245.09 beside the removal, and one at
		// 245.2 after the load. Their fifth arguments are 0.5 and 0.25.
		stati.Add(new CutSceneState_enablePostProcess(string.Empty, h-0.01f, 0, true,0.5f,0.1f));	
		stati.Add(new CutSceneState_loadprefab("SHNO01_SCENE01_10",h,0));
		stati.Add(new CutSceneState_enablePostProcess(string.Empty, h+0.1f, 0, true,0.25f,0.1f));	
		stati.Add(new CutSceneState_fade("fadein",h+0.1f,5,true));
		
		
		// This is the last entry, at 255.1. No h increment follows, and SHNO01_SCENE01_10 gets no
		// destroyprefab in this list.
		stati.Add(new CutSceneState_fade("fadein",h+10,5,true));
		
		
		
		
		// Built last, so the list it receives already holds every entry above.
		reader = new CutSceneReader(stati);
	}

	private void Start()
	{
		// Needs a scene object named Cursor that has a renderer. Hiding it in Start takes effect
		// before the first Update plays the timeline.
		GameObject.Find("Cursor").renderer.enabled = false;
	}
	
	void Update()
	{
		// Play is called once per frame. A false result is taken as the end of the timeline and
		// triggers leaving the scene.
		if(!reader.Play()) 
		{
				// isVideoExtra selects the exit. It is either the MENU scene, or LogicManager's
				// next logic scene followed by the scene one build index past the current one.
				if (HOEngine.isVideoExtra)
				{
					Application.LoadLevel("MENU");
				}
				else
				{
					LogicManager.LoadNextLogicScene();
		            // Application.loadedLevel + 1 relies on build settings placing the following
		            // scene directly after this one.
		            Application.LoadLevel(Application.loadedLevel + 1);
				}
				
		}
		// Releasing the right mouse button skips the rest of the cutscene through the same exit.
		// iTween.Stop() with no arguments first stops every running iTween tween.
		if (Input.GetMouseButtonUp(1))
		{
			iTween.Stop();
			if (HOEngine.isVideoExtra)
				{
					Application.LoadLevel("MENU");
				}
				else
				{
					LogicManager.LoadNextLogicScene();
		            Application.LoadLevel(Application.loadedLevel + 1);
				}
		}
	}
}
