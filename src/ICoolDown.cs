using UnityEngine;

/// <summary>
/// Cool-down after a skill; set the time first, then enable it to start counting.
/// </summary>
public interface ICoolDown {
	float CoolDownTime { set; }
	bool Enabled { set; }
}
