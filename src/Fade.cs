using UnityEngine;

/// <summary>
/// Full-screen black overlay. fadeIn raises alpha to 1 and fadeOut lowers it to 0, one unit a
/// second; fadeIn wins while both are set.
/// </summary>
public class Fade : MonoBehaviour
{
	public static bool fadeIn;
	public static bool fadeOut;
	public static float alpha;

	public Texture fadeTexture;

	public void Update()
	{
		if(fadeIn) alpha = Mathf.Min(1, alpha + Time.deltaTime);
		else if(fadeOut) alpha = Mathf.Max(0, alpha - Time.deltaTime);
	}

	public void OnGUI()
	{
		if(alpha > 0)
		{
			Color color = GUI.color;
			color.a = alpha;
			GUI.color = color;
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeTexture);
		}
	}
}
