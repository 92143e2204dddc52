/*
 * Serializable record with the same fields and defaults as PlayerData: 50 unlock flags and best
 * times, empty stars, orthographic size and volumes.
 */
using System;

[Serializable]
public class PlayerDataXX
{
	public bool[] unlockedLevels = new bool[50];
    public bool visibleJoystick;
	public float[] bestTimes = new float[50];
	public bool canPlummet;
	public int[] stars 		= new int[0];
	public float orthographicSize;
	public float musicVolume;	// 0 - 1
	public float sfxVolume;		// 0 - 1
}
