/// <summary>
/// Contract for elements driven by a normalized time value passed as a float.
/// </summary>
internal interface ITimedElement
{
    void SetNormalizedTime(float normalizedTime);
}
