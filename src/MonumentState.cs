/// <summary>
/// Monument's states, stored as int. The order matters: Reset asks only the states after Emerging
/// (Active and Rotating) to turn back, and Hidden is 0, the state a level starts in.
/// </summary>
public enum MonumentState
{
	Hidden = 0,
	Emerging,
	Active,
	Rotating
}
