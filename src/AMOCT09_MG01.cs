using UnityEngine;
using Hayate;
using System;

[System.Serializable]
public class AMOCT09_MG01Circle {
	public Transform transform;
	public float rotation;
	/// <summary>
	/// Starts locked so presses do nothing until InitCircles has set the starting angles.
	/// </summary>
	public bool locked=true;
	public bool isOnGoal {
		get {
			// Euler z is read back in the range 0 to 360, so both sides of the wrap count as
			// upright, within 1 degree.
			return (transform.localRotation.eulerAngles.z<1 || transform.localRotation.eulerAngles.z>359);
		}
	}
	public void Update() {
		// The target stays unwrapped, for example 450, and Quaternion.Euler folds it, so the ring
		// eases along the shorter way.
		transform.localRotation=Quaternion.Lerp(transform.localRotation, Quaternion.Euler(0,0,rotation), 10*Time.deltaTime);
	}
	public void InitRotation(float rotZ) {
		rotation=rotZ;
		transform.localRotation=Quaternion.Euler(0,0,rotation);
	}
	public void Rotate(int index) {
		if(locked)
			return;
		// Mathf.Cos takes radians; the sign of the cosine fixes one turn direction per ring. For
		// index 0, cos(45 rad) is about 0.53, so each press adds 90.
		rotation+=90*Mathf.Sign(Mathf.Cos(index*45+45));
	}
}

public class AMOCT09_MG01 : Hayate.Game {

	public MinigameClock	clock;

	public AMOCT09_MG01Circle[]	circles;

	public EmitterParticlesAutokill	win_sparks;

	public AudioSource	loop_100pc;

	public AudioSource	loop_normal;

	public AudioSource	sfx_pressurevalve;

	public AudioSource	sfx_rotate;

	public AudioSource	sfx_win;

	[Header("Internal Vars")]
	public int		state;
	public bool		allSquaresOnGoal=false,lost=false,won=false;

	public override bool WasAttempted() {
		return false;
	}
	public override bool WasWon() {
		return won;
	}
	
	void Start() {	
		// Subscribe yourself to the events you want to listen:
		OnActivate-=OnActivateCallback;
		OnActivate+=OnActivateCallback;
		OnCountdownDone-=OnCountdownDoneCallback;
		OnCountdownDone+=OnCountdownDoneCallback;
		OnWin-=OnWinCallback;
		OnWin+=OnWinCallback;
		OnGameTimerExpired-=OnGameTimerExpiredCallback;
		OnGameTimerExpired+=OnGameTimerExpiredCallback;
		
		// Optional: call SetButton for your receive button:
		SetButton(ActionButtons.Receive, Game.SetButtonMode.Activate, "label_receive", ReceiveCallback);
		// Optional: Call SetButton for the 4 other buttons:
		{
			for(int i=0;i<circles.Length;i++) {
				int	index=i;
				// Copy the loop variable so each button keeps its own ring index rather than the
				// final value of i.
				SetButton(ActionButtons.Action1+i, Game.SetButtonMode.Deactivate, "label_action"+index, (i1,i2) => { Action(index); });
			}
		}
	}

	// Output the gears in their starting orientation
	void InitCircles(byte lut=0) {
		if(lut>3) {
			Debug.Log("OCT09_MG01 AAAARGH: LUT TOO BIG!!! LOAD IS "+lut);
			return;
		}
		int[] orientationLUT={2,0,1,1,0,-1,2,-1};
		float[] rotationLUT={0f,45f,90f,135f,180f,225f,270f,315f,360f,-45f,-90f,-135f,-180f,-225f,-270f,-325f};
		
		for(int i=0;i<circles.Length;i++) {
			// Orientation values run from -1 to 2 quarter turns and the table goes in 45 degree
			// steps, so 2*orientation, wrapped into 0 to 7, picks 270, 0, 90 or 180 degrees. With
			// lut 0, ring 0 reads 2, which is rotationLUT[4], 180 degrees.
			float		rot=rotationLUT[(8+2*orientationLUT[i+lut*3])%8];
			circles[i].InitRotation(rot);
			circles[i].locked=false;
		}
	}

	void Update () {
		if(state<3) {
			allSquaresOnGoal=true;
			for(int i=0;i<circles.Length;i++) {
				circles[i].Update();
				if(!circles[i].isOnGoal)
					allSquaresOnGoal=false;
			}
			// Checked here, once the rings have turned, so the press that brings the last ring
			// upright wins. Win raises OnWin once.
			if(allSquaresOnGoal && state==2) {
				Invoke("Win",0.03f);
			}
		}
	}

	void OnActivateCallback(Game game) {
		// Called when the game AND EVERYTHING is load. Ready to run!
		state=1;
		// Reset everything
		lost=false;
		((RendererSetActive)component["backing"]).SetActive(false, 0);
		((RendererSetActive)component["backing"]).SetActive(true, 0);
		((RendererSetActive)component["text_retry"]).SetActive(false);
		// Reset the buttons:
		SetButton(ActionButtons.Receive,Game.SetButtonMode.Activate);
		SetButton(ActionButtons.Action1,Game.SetButtonMode.Deactivate);
		SetButton(ActionButtons.Action2,Game.SetButtonMode.Deactivate);
		SetButton(ActionButtons.Action3,Game.SetButtonMode.Deactivate);
		SetButton(ActionButtons.Action4,Game.SetButtonMode.Deactivate);
		
		InitCircles();
		loop_normal.mute=false;
		loop_100pc.mute=true;

		clock.Init();
		// Place particles in their reset position
		win_sparks.Reset();
	}

	void OnCountdownDoneCallback(Game game) {
		// Called when the intro timer expired. User can now play with the interface:
		state=2;
		
		// Set buttons on:
		SetButton(ActionButtons.Receive,Game.SetButtonMode.Deactivate);
		SetButton(ActionButtons.Action1,Game.SetButtonMode.Activate);
		SetButton(ActionButtons.Action2,Game.SetButtonMode.Activate);
		SetButton(ActionButtons.Action3,Game.SetButtonMode.Activate);
		SetButton(ActionButtons.Action4,Game.SetButtonMode.Activate);
	}
	
	void OnWinCallback(Game game) {
		clock.Freeze();
		
		state=3;
		SetResult(true);
		won=true;
		for(int i=0;i<circles.Length;i++) {
			circles[i].locked=true;
		}
		// Fire off the fireworks
		win_sparks.Reset();
		win_sparks.Play();
		loop_normal.mute=true;
		loop_100pc.mute=false;

		// Leaves 4 seconds for the sparks and music before the round ends.
		Invoke("EndMinigame",4);
	}
	
	void OnGameTimerExpiredCallback(Game game) {
		// Place your code here that is executed when the game timer expires. For example:
		state=3;
		lost=true;
		for(int i=0;i<circles.Length;i++) {
			// Locked rings ignore Rotate, so presses after time-out change nothing.
			circles[i].locked=true;
		}
		// Set buttons off:
		SetButton(ActionButtons.Receive,Game.SetButtonMode.Deactivate);
		SetButton(ActionButtons.Action1,Game.SetButtonMode.Deactivate);
		SetButton(ActionButtons.Action2,Game.SetButtonMode.Deactivate);
		SetButton(ActionButtons.Action3,Game.SetButtonMode.Deactivate);
		SetButton(ActionButtons.Action4,Game.SetButtonMode.Deactivate);

		loop_normal.mute=true;
		loop_100pc.mute=false;

		// Display retry splat
		((RendererSetActive)component["text_retry"]).SetActive(true);
	}

	void OnDestroy() {
		// Unsubscribe yourself from the events
		OnActivate-=OnActivateCallback;
		OnCountdownDone-=OnCountdownDoneCallback;
		OnWin-=OnWinCallback;
		OnGameTimerExpired-=OnGameTimerExpiredCallback;
	}
	
	void ReceiveCallback(ActionButtons action, UIButtonMessage.Trigger trigger) {
		// State 1 is loaded but counting down. Receive skips straight to play.
		if(state==1) {
			OnCountdownDoneCallback(null);
		}
	}
	
	void Action(int index) {
		if(state!=2)
			return;

		{
			Hayate.Logger.Instance.LogEvent(new Hayate.Event.Interaction(game_type,attempt_id,(ActionButtons.Action1+index).ToString(),"",false));

			// The sound plays before the range check, so an index past the rings still plays the
			// valve sound.
			if(index<circles.Length)
				PlaySfx(sfx_rotate);

			else
				PlaySfx(sfx_pressurevalve);
		}

		if(index<0 || index>=circles.Length) {
			Debug.LogError("OCT09_MG01 LOW SKILL!!! illegal circle index:"+index);
			return;
		}
		
		{
			circles[index].Rotate(index);
		}
		// The fancy 100% lerp
		if(clock.progress>0.8f) {
			float	perc=1f-clock.progress;
			// Past 80% progress perc falls from 0.2 to 0, and the *5 scales that to 1 to 0. At 0.9
			// the normal loop plays at half of mainVolume.
			loop_normal.gameObject.audio.volume=mainVolume*perc*5;
			
			loop_100pc.gameObject.audio.volume=mainVolume*(1-perc*5f);
		}
	}
}
