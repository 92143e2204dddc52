/*
 * Serializable base of a save-data chain: unlock flags and best times for 50 levels, an initially
 * empty stars array, volumes and option flags.
 */
using System;

[Serializable]
public class PlayerData0
{
	public bool[] unlockedLevels = new bool[50];
	public bool canPlummet;

    public float[] bestTimes = new float[50];
    public int[] stars 		= new int[0];

	public float musicVolume;
	public float sfxVolume;

    public bool visibleJoystick;
    public bool powerSavingMode;
    public bool gameCompleted;
}
