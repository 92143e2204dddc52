/*
 * Adds stage unlock and completion counters for the base game and three DLC sets, play time in
 * seconds and the save time, as in CompletePlayerData.
 */
using System;

[Serializable]
public class PlayerData2 : PlayerData1
{
	public int unlockedBasicStages;
    public int completedBasicStages;
    public int unlockedDLC1Stages;
    public int completedDLC1Stages;
    public int unlockedDLC2Stages;
    public int completedDLC2Stages;
    public int unlockedDLC3Stages;
    public int completedDLC3Stages;

    public int playedTimeInSeconds;
    public DateTime timeSaved;
}
