/*
 * Maps the power-saving flag to a frame-rate cap, 30 when on and 60 when off, applying the saved
 * value at Start and storing then applying each new toggle value.
 */
using UnityEngine;

public class TogglePowerSaving : MonoBehaviour
{
	private void Start()
	{
			if (DataManager.Instance.inGamePlayerData.powerSavingMode)
			{
				Application.targetFrameRate = 30;
			}
			else
			{
				Application.targetFrameRate = 60;
			}
	}
	public void OnValueChanged(bool value)
	{
		DataManager.Instance.inGamePlayerData.powerSavingMode = value;

			if (value)
			{
				Application.targetFrameRate = 30;
			}
			else
			{
				Application.targetFrameRate = 60;
			}
	}
}
