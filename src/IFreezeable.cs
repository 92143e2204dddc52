/// <summary>
/// Something that can be frozen in place and released again.
/// </summary>
public interface IFreezeable {
	bool Frozen { get; set; }
}
