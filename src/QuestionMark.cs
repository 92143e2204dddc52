/// <summary>
/// Pooled question mark over a guard or robot that noticed something.
/// </summary>
public class QuestionMark : PooledMark<QuestionMark> {
}
