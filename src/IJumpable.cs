using UnityEngine;

/// <summary>
/// A jump that starts now or after a delay, and reports while it is in the air or landing.
/// </summary>
public interface IJumpable {
	void Jump();
	void JumpDelayed(float delay);
	bool IsJumping();
}
