using UnityEngine;

/// <summary>
/// Plays the game's music and sounds on the named object's audio source.
/// </summary>
public static class Ariel {

	public enum SoundType { BACK, SFX }

	public static void Play(string clip, SoundType type, string source, bool loop, bool oneShot) {
		AudioSource audio = GameObject.Find(source).audio;
		AudioClip sound = (AudioClip)Resources.Load("Audio/" + clip, typeof(AudioClip));
		Debug.Log("Ariel " + type + " " + clip);
		if(oneShot) {
			audio.PlayOneShot(sound);
			return;
		}
		audio.clip = sound;
		audio.loop = loop;
		audio.Play();
	}
}
