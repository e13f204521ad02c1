using UnityEngine;

/// <summary>
/// Spins its transform around the vertical axis, in degrees a second, while enabled.
/// </summary>
public class Rotation : MonoBehaviour
{
	public float speed = 45f;

	public void Update()
	{
		transform.Rotate(new Vector3(0, speed * Time.deltaTime, 0));
	}
}
