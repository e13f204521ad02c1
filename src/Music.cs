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
		// Picks an index from 0 to 8, so music needs at least nine clips.
		audio.clip = music[Random.Range(0, 9)];
		audio.Play ();
	}
}
