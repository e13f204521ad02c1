using UnityEngine;

/// <summary>
/// Game-wide state of the world level: the colour mode, whether the glasses were found and the
/// respawn point index.
/// </summary>
public class World : MonoBehaviour
{
	public static int currentColor;
	public static int foundGlasses;
	public static int respawn;

	private int savedRespawn;

	public void Start()
	{
		foundGlasses = PlayerPrefs.GetInt("FoundGlasses");
		respawn = PlayerPrefs.GetInt("Respawn");
		savedRespawn = respawn;

		// Reaching the world level is what makes MainMenu offer CONTINUE.
		PlayerPrefs.SetInt("canContinue", 1);
	}

	public void Update()
	{
		// platformFinal reads the saved index on the next load.
		if(respawn != savedRespawn)
		{
			savedRespawn = respawn;
			PlayerPrefs.SetInt("Respawn", respawn);
		}
	}
}
