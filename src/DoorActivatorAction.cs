/// <summary>
/// What a hit does to a door activator: switch it off, switch it on, or flip it. Off is 0 and the
/// default.
/// </summary>
public enum DoorActivatorAction
{
	Off = 0,
	On,
	Toggle
}
