/// <summary>
/// Picks the water materials that FPCSwimJS loads: the basic ones, the Pro ones, or the Pro ones
/// with the distortion component added to the main camera.
/// </summary>
public enum EffectType
{
	Indie,
	Pro,
	Pro_Indie
}
