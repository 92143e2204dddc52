using UnityEngine;

/// <summary>
/// The markers on the floor around a ninja: the first marks the ninja the player steers, the
/// second shows while its skill charges.
/// </summary>
public class MarkerNinja : MonoBehaviour
{
	public GameObject firstMarker;
	public GameObject secondMarker;

	public void ShowFirst()
	{
		firstMarker.SetActive(true);
	}

	public void HideFirst()
	{
		firstMarker.SetActive(false);
	}

	public void ShowSecond()
	{
		secondMarker.SetActive(true);
	}

	public void HideSecond()
	{
		secondMarker.SetActive(false);
	}

	/// <summary>
	/// Both at once, as when the ninja dies or the level ends.
	/// </summary>
	public void ForceHideAll()
	{
		firstMarker.SetActive(false);
		secondMarker.SetActive(false);
	}
}
