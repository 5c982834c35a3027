/*
 * Plays one of three clips one-shot through a single AudioSource, and keeps the most recently
 * awakened instance in a static field.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	public static SoundManager instance;
	public AudioSource source;
	public AudioClip slotMachine;
	public AudioClip correct;
	public AudioClip keyboard;

	private void Awake ()
	{
		instance = this;
	}

	public void SlotMachine ()
	{
		source.PlayOneShot (slotMachine);
	}

	public void Correct ()
	{
		source.PlayOneShot (correct);
	}

	public void Keyboard ()
	{
		source.PlayOneShot (keyboard);
	}
}
