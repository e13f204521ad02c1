/*
 * Plays this object's ParticleSystem each frame while Glasses.glasses is true, else stops and
 * clears it.
 */
using UnityEngine;

public class Render_Particles : MonoBehaviour 
{
	public ParticleSystem particles;

	public void Start()
	{
		particles = (ParticleSystem)this.GetComponent (typeof(ParticleSystem));
	}
	
	public void Update () 
	{
		if(Glasses.glasses == true)
		{
			particles.Play ();
		}
		else 
		{
			particles.Stop ();
			particles.Clear ();
		}
	}
}
