using UnityEngine;
using System.Collections;

/// <summary>
/// Sits on the player. A game over (health at 0) or a fall into a trigger tagged Respawn brings the
/// player back to respawn point World.respawn behind a fade and turns the final steps blue again.
/// The flags stay up until control returns.
/// </summary>
public class Respawn : MonoBehaviour
{
	public static bool gameOver;
	public static bool respawnBack;

	public Transform[] respawnPoints;

	public void Update()
	{
		if(FPCStatusJS.health <= 0 && !gameOver && !respawnBack)
		{
			gameOver = true;
			StartCoroutine(RespawnPlayer());
		}
	}

	public void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Respawn" && !gameOver && !respawnBack)
		{
			respawnBack = true;
			StartCoroutine(RespawnPlayer());
		}
	}

	public IEnumerator RespawnPlayer()
	{
		FPCCharacterMotorJS.canControl = false;
		Fade.fadeOut = false;
		Fade.fadeIn = true;
		yield return new WaitForSeconds(1);

		transform.position = respawnPoints[World.respawn].position;
		transform.rotation = respawnPoints[World.respawn].rotation;
		((FPCCharacterMotorJS)GetComponent(typeof(FPCCharacterMotorJS))).SetVelocity(Vector3.zero);
		if(gameOver) FPCStatusJS.health = 100;
		Final_Steps.resetColor = true;

		Fade.fadeIn = false;
		Fade.fadeOut = true;
		yield return new WaitForSeconds(1);

		FPCCharacterMotorJS.canControl = true;
		gameOver = false;
		respawnBack = false;
	}
}
