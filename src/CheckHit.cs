using UnityEngine;

/// <summary>
/// Hit check of the rear analyzer. RearAnalyzerMinion declares one but never assigns or reads it,
/// so it carries no members.
/// </summary>
public class CheckHit {
}
