/// <summary>
/// Impact sound choices with explicit values, where None comes last at value 2.
/// </summary>
public enum ImpactSoundClip
{
    Electricity = 0,
    Ping        = 1,
    None        = 2
}
