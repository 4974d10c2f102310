/*
 * Keeps one on-screen cursor sprite whose look follows a static CursorType. SetCursorType is
 * static, so any code can switch the cursor; it swaps the sprite and, for EXIT, rotates the arrow
 * by where InputManager.lastObjHit sits. Update flips between two animation frames about once a
 * second and, for EXIT, plays a fade through step1–step3. A static method cannot stop an instance
 * coroutine, so SetCursorType raises the static stopExit flag and the next Update does the
 * stopping.
 */
using UnityEngine;
using System.Collections;

public class Cursor : MonoBehaviour
{
	public enum CursorType { DEFAULT, EXIT, ACTION, TALK, ZOOM, EQUIP, WAIT };
	/// <summary>
	/// This is static, so it outlives scene loads. OnLevelWasLoaded resets it to DEFAULT.
	/// </summary>
	static public CursorType currentCursorType = CursorType.DEFAULT;
	
	/// <summary>
	/// Shared by the static methods. It is set in Start and again after each scene load, and
	/// SetCursorType looks it up by name if it is still null.
	/// </summary>
	static tk2dSprite CursorSprite;
    public GameObject cursorLight;
    public FadeObject step1;
    public FadeObject step2;
    public FadeObject step3;
    static bool stopExit = false;
    bool cursorLocked = false;
	
	/// <summary>
	/// Time.time of the last frame swap. Update swaps again once more than a second has passed
	/// since it.
	/// </summary>
	float _timer;
	/// <summary>
	/// Tracks which of the two frames is showing; true selects the "02" sprite.
	/// </summary>
	bool anim2 = false;

	// Use this for initialization
	void Start()
	{
		CursorSprite = gameObject.GetComponent<tk2dSprite>();
		_timer = Time.time;
	}
    public void LockCursor(bool bLock) {
        cursorLocked = bLock;
        // Locking only hides the renderer; Update keeps animating the hidden sprite.
        CursorSprite.renderer.enabled = !bLock;
    }
	
	// Update is called once per frame
	void Update() {

        if (stopExit)
        {
            // Stops the arrow sequence mid-way and hides all three steps, since their fades may be
            // half done.
            StopCoroutine("ExitAnimation");
            step1.renderer.enabled = false;
            step2.renderer.enabled = false;
            step3.renderer.enabled = false;
            stopExit = false;
            // No rotation; the matching reset in SetCursorType uses the same value.
            CursorSprite.transform.rotation = Quaternion.identity;
        }

		// DEFAULT has no animation, so the timer is neither checked nor reset for it.
		if (currentCursorType == CursorType.DEFAULT)
			return;
		
		if (_timer + 1f < Time.time)
		{
			// Example: ACTION shown as cursor_action01 becomes cursor_action02 after one second
			// and turns back after the next. WAIT has no branch, so for it only the flag toggles.
			anim2 = !anim2;
			
			if (currentCursorType == CursorType.ACTION) {
				if (anim2) CursorSprite.SetSprite("cursor_action02");
				else CursorSprite.SetSprite("cursor_action01");
			}
			else if (currentCursorType == CursorType.TALK) {
				if (anim2) CursorSprite.SetSprite("cursor_talk02");
				else CursorSprite.SetSprite("cursor_talk01");
			}
			else if (currentCursorType == CursorType.ZOOM) {
				if (anim2) CursorSprite.SetSprite("cursor_zoom02");
				else CursorSprite.SetSprite("cursor_zoom01");
			}
            else if (currentCursorType == CursorType.EQUIP)
            {
                if (anim2) CursorSprite.SetSprite("cursor_equip02");
                else CursorSprite.SetSprite("cursor_equip01");
            }
            else if (currentCursorType == CursorType.EXIT) {
                // This starts only on the swaps where anim2 turns true, so a new arrow sequence
                // begins about every two seconds. One run waits about 1.98 s, then step3 fades out
                // over a further 0.66 s.
                if (anim2) StartCoroutine("ExitAnimation");

            }

			_timer = Time.time;
		}
	}

    void HideCursorMobile()
    {
        CursorSprite.renderer.enabled = false;
    }

    public IEnumerator ExitAnimation()
    {
        // Each step fades in as the previous one fades out over the same 0.66 s, so the light
        // travels step1, step2, step3.
        step1.FadeIn(0.66f);
        yield return new WaitForSeconds(0.66f);
        step2.FadeIn(0.66f);
        step1.FadeOut(0.66f,false);
        yield return new WaitForSeconds(0.66f);
        step3.FadeIn(0.66f);
        step2.FadeOut(0.66f,false);
        yield return new WaitForSeconds(0.66f);
        step3.FadeOut(0.66f,false);


    }
	
	static public void ShowCursor(bool show)
	{
    	CursorSprite.renderer.enabled = show;
	}
	
	static public void SetCursorType(CursorType type)
	{
        // Leaving EXIT stops the arrow animation and clears the rotation.
        if (currentCursorType == CursorType.EXIT && type != CursorType.EXIT)
        {
            stopExit = true;
            CursorSprite.transform.rotation = Quaternion.identity;
        }
        // Re-selecting the current type does nothing, so repeated calls while hovering keep the
        // EXIT rotation and animation timing intact.
        if (currentCursorType == type)
            return;
        

        if (CursorSprite == null)
        {
            CursorSprite = GameObject.Find("Cursor").GetComponent<tk2dSprite>();
        }

		currentCursorType = type;
		
		if (type == CursorType.DEFAULT)
		{
			CursorSprite.SetSprite("cursor_default");
		}
        else if (type == CursorType.EXIT)
        {
            CursorSprite.SetSprite("cursor_exit");

            // With no hit object the arrow keeps the angle 0.
            float ang = 0f;
            if (InputManager.lastObjHit != null)
            {

                // A ForceExitDirection on the hit object overrides the position rules with its
                // ForceAngle.
                ForceExitDirection fed = InputManager.lastObjHit.GetComponent<ForceExitDirection>();
                if (fed != null)
                {
                    ang =  fed.ForceAngle;
                }
                else
                {
                    // Later tests overwrite earlier ones. x picks the side (90 left of -0.5, -90
                    // right of 0.5), then y below 0.5 or above 1.5 replaces that with a diagonal
                    // or straight value. Example: x = -1, y = 0.2 gives 90 then -225; x = 0.8, y =
                    // 1 stays -90; x = 0, y = 2 gives 0.
                    if (InputManager.lastObjHit.transform.position.x < -0.5f)
                    {
                        ang = 90f;
                    }
                    if (InputManager.lastObjHit.transform.position.x > 0.5f)
                    {
                        ang = -90f;
                    }
                    if (InputManager.lastObjHit.transform.position.y < 0.5f)
                    {
                        if (InputManager.lastObjHit.transform.position.x < -0.5f)
                        {
                            ang = -225f;
                        }
                        else if (InputManager.lastObjHit.transform.position.x > 0.5f)
                        {
                            ang = -135f;
                        }
                        else
                        {
                            ang = 180f;
                        }

                    }
                    if (InputManager.lastObjHit.transform.position.y > 1.5f)
                    {

                        if (InputManager.lastObjHit.transform.position.x < -0.5f)
                        {
                            ang = 45f;
                        }
                        else if (InputManager.lastObjHit.transform.position.x > 0.5f)
                        {
                            ang = -45f;
                        }
                        else
                        {
                            ang = 0f;
                        }
                    }
                }
            }

            // Rotate adds to the current rotation, which leaving EXIT resets to identity.
            CursorSprite.transform.Rotate(Vector3.forward, ang);

        }
		else if (type == CursorType.ACTION) {
            CursorSprite.SetSprite("cursor_action01");
        }
		else if (type == CursorType.TALK) {
            CursorSprite.SetSprite("cursor_talk01");
        }
        else if (type == CursorType.ZOOM)
        {
            CursorSprite.SetSprite("cursor_zoom01");
        }
        else if (type == CursorType.EQUIP)
        {
            CursorSprite.SetSprite("cursor_equip01");
        }
        else if (type == CursorType.WAIT)
        {
            // WAIT is a single sprite; Update has no frame pair for it.
            CursorSprite.SetSprite("cursor_wait");
        }
	}

    void OnLevelWasLoaded()
    {
        // The static sprite reference is taken from this object again after each scene load. If
        // the type is already DEFAULT, SetCursorType returns early and the sprite is not changed.
        CursorSprite = gameObject.GetComponent<tk2dSprite>();
        SetCursorType(CursorType.DEFAULT);
    }

}
