/*
 * Serializable container for the whole player profile: stage unlock and completion counters for
 * the base game and three DLC sets, play time, current level, save time, per-level best times and
 * stars, audio volumes and option flags. The constructor sets up a fresh profile with one basic
 * stage unlocked and both volumes at full. ToString produces a multi-line text dump for logging.
 */
using System;

[Serializable]
public class CompletePlayerData
{
    public string currentLanguage = string.Empty;

	/// <summary>
	/// The DLC counters, play time and timeSaved are not set in the constructor, so a new profile
	/// keeps their defaults: 0 for the ints and DateTime.MinValue for timeSaved.
	/// </summary>
	public int unlockedBasicStages;
    public int completedBasicStages;
    public int unlockedDLC1Stages;
    public int completedDLC1Stages;
    public int unlockedDLC2Stages;
    public int completedDLC2Stages;
    public int unlockedDLC3Stages;
    public int completedDLC3Stages;

    public int playedTimeInSeconds;
    public int currentLevel;
    public DateTime timeSaved;

    /// <summary>
    /// Both arrays have room for 50 levels (indices 0 to 49) and start filled with 0.
    /// </summary>
    public float[] bestTimes = new float[50];
    public int[] stars = new int[50];

    public float musicVolume;
    public float sfxVolume;

    public bool visibleJoystick;
    public bool powerSavingMode;
    public bool gameCompleted;
    public bool canPlummet;
    public bool hasRated;

    public CompletePlayerData() {
        // Starting at 1 gives a new profile a first basic stage it can play, while the completed
        // count stays at 0.
        unlockedBasicStages = 1;
        completedBasicStages = 0;
        currentLevel = 0;
        visibleJoystick = false;
        gameCompleted = false;
        canPlummet = false;
        powerSavingMode = false;

        musicVolume = 1f;
        sfxVolume = 1f;
    }

    public override string ToString()
    {
        // The dump puts one field per line. It includes the stage counters, the joystick flag,
        // volumes, current level, completion flag and language; the times, arrays and the other
        // flags are not printed.
        return "UnlockedBasicStages = " + unlockedBasicStages + "\n" +
               "CompletedBasicStages = " + completedBasicStages + "\n" +
               "UnlockedDLC1Stages = " + unlockedDLC1Stages + "\n" +
               "CompletedDLC1Stages = " + completedDLC1Stages + "\n" +
               "UnlockedDLC2Stages = " + unlockedDLC2Stages + "\n" +
               "CompletedDLC2Stages = " + completedDLC2Stages + "\n" +
               "UnlockedDLC3Stages = " + unlockedDLC3Stages + "\n" +
               "Visible joystick = " + visibleJoystick + "\n" +
               "Music volume = " + musicVolume + "\n" +
               "SFX volume = " + sfxVolume + "\n" +

               "CurrentLevel = " + currentLevel + "\n" +
               "GameCompleted = " + gameCompleted + "\n" +
               "CurrentLanguage = " + currentLanguage + "\n";
    }
}
