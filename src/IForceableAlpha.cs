/// <summary>
/// Something whose alpha can be set at once, without a fade.
/// </summary>
public interface IForceableAlpha {
	void SetAlpha(float alpha);
}
