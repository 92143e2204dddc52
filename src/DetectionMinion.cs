using UnityEngine;

/// <summary>
/// Whether enemies can detect this ninja. Skills and death switch IsDetectable; disabling the
/// component, as at the end of a level, makes the ninja undetectable whatever the flag says.
/// Guards and robots that see it aim at the ninja itself.
/// </summary>
public class DetectionMinion : MonoBehaviour, IDetectable, ITargetable
{
	[SerializeField, ShowOnly] private bool isDetectable = true;

	public bool IsDetectable {
		get { return enabled && isDetectable; }
		set { isDetectable = value; }
	}

	public Target GetTarget() {
		return new Target(transform);
	}
}
