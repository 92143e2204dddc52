/// <summary>
/// The kind of door activator, so a lever and a stepper may share an ID.
/// </summary>
public enum DoorActivatorType
{
	Lever = 0,
	Stepper
}
