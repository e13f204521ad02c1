using UnityEngine;

public class Music : MonoBehaviour 
{
	public AudioClip[] music;
	
	public void Start()
	{
		// The first track plays after 15 s. The repeat interval is drawn once, from 55 to 79 s.
		InvokeRepeating("PlayMusic", 15, Random.Range(55, 80));
	}
	
	public void PlayMusic()
	{
		// Picks any of the assigned clips.
		audio.clip = music[Random.Range(0, music.Length)];
		audio.Play ();
	}
}
