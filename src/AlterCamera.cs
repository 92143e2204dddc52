/*
 * When a trigger is entered while the camera follows a ninja during play, this applies the
 * object's camera settings to SmoothFollow. With interactOnLeaderOnly set, only the current leader
 * counts. In that case the settings are also stored in static per-ninja slots for each active
 * ninja ID. UseAlterCameraForNinja later reapplies a stored slot, and Reset clears all three.
 */
using UnityEngine;

public class AlterCamera : MonoBehaviour
{
	public bool interactOnLeaderOnly;

	public AlterCameraProperty alterCameraSettings;

	/// <summary>
	/// These slots are shared by all AlterCamera instances, so the last leader-only trigger entered
	/// overwrites earlier values; each slot is null until assigned or after Reset.
	/// </summary>
	private static AlterCameraProperty purpleAlterCamera;
	private static AlterCameraProperty turcusAlterCamera;
	private static AlterCameraProperty yellowAlterCamera;

	private void OnTriggerEnter(Collider other)
	{
		// only applies when the on followable camera and is playing
		if (!Singleton<MasterCamera>.Instance.IsCameraFollowingNinja || !Singleton<GameplayManager>.Instance.IsPlaying)
			return;

		// Without leader-only mode, any collider applies the settings, whether or not it has an
		// ID.
		if (interactOnLeaderOnly) 
		{
			IIdentificable iSwitchNinja = other.GetComponent<IIdentificable>();
			if (iSwitchNinja != null) 
			{
				if (Singleton<MinionManager>.Instance.AmICurrent(iSwitchNinja.ID)) 
				{
					Singleton<SmoothFollow>.Instance.SetNewProperty(alterCameraSettings);
					AssignAlterCamerasToNinjas();
				}
			}
		}
		else
			Singleton<SmoothFollow>.Instance.SetNewProperty(alterCameraSettings);
	}

	private void AssignAlterCamerasToNinjas()
	{
		for (int i = 0; i < Singleton<DragManager>.Instance.ActiveNinjas.Count; i++) 
		{
			if (Singleton<DragManager>.Instance.ActiveNinjas[i] == IDHash.PINK)
				purpleAlterCamera = alterCameraSettings;

			else if (Singleton<DragManager>.Instance.ActiveNinjas[i] == IDHash.TURCUS)
				turcusAlterCamera = alterCameraSettings;

			else if (Singleton<DragManager>.Instance.ActiveNinjas[i] == IDHash.YELLOW)
				yellowAlterCamera = alterCameraSettings;
		}
	}

	public static void UseAlterCameraForNinja(int id)
	{
		if (id == IDHash.PINK)
			Singleton<SmoothFollow>.Instance.SetNewProperty(purpleAlterCamera);

		else if (id == IDHash.TURCUS)
			Singleton<SmoothFollow>.Instance.SetNewProperty(turcusAlterCamera);
			
		else if (id == IDHash.YELLOW)
			Singleton<SmoothFollow>.Instance.SetNewProperty(yellowAlterCamera);
	}

	public static void Reset()
	{
		purpleAlterCamera = null;
		turcusAlterCamera = null;
		yellowAlterCamera = null;
	}
}
