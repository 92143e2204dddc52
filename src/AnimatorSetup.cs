/// <summary>
/// Layer indices of the characters' animator controllers.
/// </summary>
public static class AnimatorSetup
{
	public const int LAYER_DEFAULT = 0;
	public const int LAYER_EFFECT = 1;
}
