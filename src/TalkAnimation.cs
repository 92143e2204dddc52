/// <summary>
/// Talk animation moods from Calm to Unaware, with Calm as the zero default.
/// </summary>
public enum TalkAnimation
{
    Calm = 0,
    Tense,
    Agressive,
    Unaware
}
