using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;

/// <summary>
/// Puts a tip on the loading screen. SetTip picks one of the tips of that level at random and shows
/// its localized text and sprite; Reset clears it. While a tip is shown, LoadingScreen stays up for
/// at least showTime so it can be read.
/// </summary>
public class TipManager : Singleton<TipManager>
{
	public Tip[] tips;

	public Text tipText;
	public Image tipImage;

	/// <summary>
	/// Seconds the loading screen stays up once shown, before a hide is carried out.
	/// </summary>
	public float showTime = 2f;

	private bool hasTip;


	public bool HasTip
	{
		get { return hasTip; }
	}

	private void Awake()
	{
		CacheSingleton(this);
	}

	/// <summary>
	/// level 0 is a tip about the game in general, 1 a tip in a level, 2 a tip in a level shown for
	/// the first time. With no tip of that level, none is shown.
	/// </summary>
	public void SetTip(int level)
	{
		int count = 0;
		for (int i = 0; i < tips.Length; i++)
		{
			if (tips[i].level == level) count++;
		}

		if (count == 0)
		{
			Reset();
			return;
		}

		int pick = Random.Range(0, count);
		for (int i = 0; i < tips.Length; i++)
		{
			if (tips[i].level != level) continue;
			if (pick-- > 0) continue;

			tipText.text = LanguageManager.Instance.GetTextValue(tips[i].textKey);
			tipText.enabled = true;
			tipImage.sprite = tips[i].sprite;
			// A tip without a sprite shows its text alone.
			tipImage.enabled = tips[i].sprite != null;
			hasTip = true;
			return;
		}
	}

	public void Reset()
	{
		tipText.text = string.Empty;
		tipText.enabled = false;
		tipImage.sprite = null;
		tipImage.enabled = false;
		hasTip = false;
	}
}
