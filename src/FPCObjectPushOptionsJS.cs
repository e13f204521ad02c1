using System;
using UnityEngine;

/// <summary>
/// Per-object push settings. FPCStatusJS uses them instead of its own push and kick powers when
/// the pushed body carries this component.
/// </summary>
[Serializable]
public class FPCObjectPushOptionsJS : MonoBehaviour
{
	public bool useKey;
	public float pushPower;
	public float kickPushPower;
	public FPCObjectPushOptionsJS()
	{
		pushPower = 4f;
		kickPushPower = 10f;
	}
}
