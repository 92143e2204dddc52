using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The ring around a wheel head that draws the player's eye to it: shown steadily, or blinking a few
/// times in real time before it stays on.
/// </summary>
public class HaloUI : MonoBehaviour
{
	public Image image;
	public int blinkCount = 3;
	public float blinkTime = 0.25f;

	public void Show()
	{
		StopAllCoroutines();
		image.enabled = true;
	}

	public void Blink()
	{
		StopAllCoroutines();
		StartCoroutine(BlinkRoutine());
	}

	/// <summary>
	/// Real time, so the blink keeps its pace while time is slowed.
	/// </summary>
	private IEnumerator BlinkRoutine()
	{
		for (int i = 0; i < blinkCount; i++)
		{
			image.enabled = true;
			yield return Yielders.GetRealTime(blinkTime);
			image.enabled = false;
			yield return Yielders.GetRealTime(blinkTime);
		}
		image.enabled = true;
	}
}
