/*
 * Serializable record: 50 unlock flags and best times, an initially empty stars array, camera
 * orthographic size, joystick and plummet flags, and volumes.
 */
using System;

[Serializable]
public class PlayerData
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
