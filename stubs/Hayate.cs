// Working replacement of the Hayate minigame framework (namespace Hayate), which can't be had here:
// only what AMOCT09_MG01 calls and what that needs to run. A game raises OnActivate once it is
// loaded, OnCountdownDone when the intro countdown runs out, OnGameTimerExpired when its clock runs
// out before a win; its buttons are children named after their ActionButtons value.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Hayate
{
	public enum ActionButtons { Receive, Action1, Action2, Action3, Action4 }

	public delegate void GameEvent(Game game);
	public delegate void ButtonCallback(ActionButtons button, UIButtonMessage.Trigger trigger);

	public class Game : MonoBehaviour
	{
		public enum SetButtonMode { Activate, Deactivate }

		public event GameEvent OnActivate, OnCountdownDone, OnWin, OnGameTimerExpired, OnEnd;
		// The game's named parts: its children by name.
		public Dictionary<string, MonoBehaviour> component;
		public float mainVolume = 1f, countdown = 3f;
		public string game_type;
		public int attempt_id;
		public bool result;
		readonly Dictionary<ActionButtons, ButtonCallback> buttons = new Dictionary<ActionButtons, ButtonCallback>();
		bool countingDown, won, expired;

		void Awake()
		{
			component = new Dictionary<string, MonoBehaviour>();
			foreach (Transform part in transform.children)
				if (part.GetComponent<MonoBehaviour>() != null) component[part.name] = part.GetComponent<MonoBehaviour>();
		}

		void OnEnable()
		{
			StartCoroutine(Round());
			StartCoroutine(Clicks());
		}

		IEnumerator Round()
		{
			// Once the game and all it holds are loaded, and its Start has subscribed.
			yield return null;
			MinigameClock clock = gameObject.GetComponentInChildren<MinigameClock>();
			while (true)
			{
				won = expired = false;
				attempt_id++;
				Raise(OnActivate);
				countingDown = true;
				for (float end = Time.time + countdown; countingDown && Time.time < end; ) yield return null;
				if (countingDown)
				{
					countingDown = false;
					Raise(OnCountdownDone);
				}
				while (!won && clock.progress < 1f) yield return null;
				if (won) yield break;
				expired = true;
				Raise(OnGameTimerExpired);
				// A click on the retry part shown starts the next round.
				while (expired) yield return null;
			}
		}

		IEnumerator Clicks()
		{
			while (true)
			{
				yield return null;
				RaycastHit hit;
				if (Input.GetMouseButtonUp(0) && Physics.Raycast(new Ray(Input.mousePosition, Vector3.forward), out hit, 100f, -1)) Click(hit.collider.gameObject);
			}
		}

		void Click(GameObject clicked)
		{
			MonoBehaviour retry;
			if (expired && component.TryGetValue("text_retry", out retry) && clicked == retry.gameObject && clicked.renderer.enabled) expired = false;
			foreach (KeyValuePair<ActionButtons, ButtonCallback> button in buttons.ToList())
			{
				if (clicked.transform.parent != transform || clicked.name != button.Key.ToString()) continue;
				if (button.Key == ActionButtons.Receive) countingDown = false;
				button.Value(button.Key, UIButtonMessage.Trigger.OnClick);
			}
		}

		void Raise(GameEvent e)
		{
			if (e != null) e(this);
		}

		public void SetButton(ActionButtons button, SetButtonMode mode, string label, ButtonCallback callback)
		{
			buttons[button] = callback;
			SetButton(button, mode);
		}

		public void SetButton(ActionButtons button, SetButtonMode mode)
		{
			Transform child = transform.Find(button.ToString());
			if (child != null) child.gameObject.SetActiveRecursively(mode == SetButtonMode.Activate);
		}

		// Raises the win once a round.
		public void Win()
		{
			if (won) return;
			won = true;
			Raise(OnWin);
		}

		public void SetResult(bool won) { result = won; }
		public void PlaySfx(AudioSource sfx) { sfx.Play(); }
		public virtual bool WasAttempted() { return attempt_id > 0; }
		public virtual bool WasWon() { return result; }

		public void EndMinigame()
		{
			Debug.Log("EndMinigame " + name);
			Raise(OnEnd);
		}
	}

	public class Event
	{
		readonly string text;
		Event(string text) { this.text = text; }
		public override string ToString() { return text; }

		public class Interaction : Event
		{
			public Interaction(string gameType, int attempt, string name, string value, bool correct)
				: base(string.Format("Interaction {0} #{1} {2} '{3}' {4}", gameType, attempt, name, value, correct)) { }
		}
	}

	public class Logger
	{
		public static readonly Logger Instance = new Logger();
		public void LogEvent(Event e) { Debug.Log(e); }
	}

	// The play time: progress runs from 0 to 1 over it.
	public class MinigameClock : MonoBehaviour
	{
		public float playTime = 60f;
		float start, frozen = -1f;
		public float progress { get { return frozen >= 0f ? frozen : Mathf.Clamp01((Time.time - start) / playTime); } }
		public void Init() { start = Time.time; frozen = -1f; }
		public void Freeze() { frozen = progress; }
	}

	public class EmitterParticlesAutokill : MonoBehaviour
	{
		public bool playing;
		public void Reset() { playing = false; }
		public void Play() { playing = true; }
	}

	// Turns the renderers of this part (itself and its children) on or off, all or the one at index.
	public class RendererSetActive : MonoBehaviour
	{
		List<Renderer> Renderers() { return gameObject.Tree().Select(g => g.renderer).Where(r => r != null).ToList(); }
		public void SetActive(bool on) { foreach (Renderer r in Renderers()) r.enabled = on; }
		public void SetActive(bool on, int index) { Renderers()[index].enabled = on; }
	}
}
