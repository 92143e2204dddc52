/// <summary>
/// Plain holder of angle and direction limits and a step; Reset zeroes every field.
/// </summary>
public class RayDistributorInfo {
	public float minAngle;
	public float maxAngle;
	public float deltaAngle;
	public float minDirection;
	public float maxDirection;
	public void Reset() {
		minAngle = 0;
		maxAngle = 0;
		deltaAngle = 0;
		minDirection = 0;
		maxDirection = 0;
	}
}
