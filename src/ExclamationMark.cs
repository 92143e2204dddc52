/// <summary>
/// Pooled exclamation mark over a robot that spotted a target.
/// </summary>
public class ExclamationMark : PooledMark<ExclamationMark> {
}
