/// <summary>
/// Choice between music stored in one file or two files, with OneFile as the default.
/// </summary>
public enum MusicType
{
    OneFile = 0,
    TwoFile = 1
}
