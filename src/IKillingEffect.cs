/// <summary>
/// An effect that may kill what touches it; CanKill is off for harmless uses.
/// </summary>
public interface IKillingEffect {
	bool CanKill { get; set; }
}
