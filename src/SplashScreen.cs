/*
 * Drives the splash animator from saved player data and keeps menu music playing. The static
 * isSplashShown flag outlives this object, so the first OnEnable plays the splash while later ones
 * skip it and start level music. Update switches to level music once the animator reaches the
 * ForceContinue or ForcePlay state, which the two public methods trigger.
 */
using UnityEngine;
using SmartLocalization;

public class SplashScreen : Singleton<SplashScreen>
{
	public bool showLanguageScreen;
	public Animator animator;

	private static bool isSplashShown;


	private void Awake()
	{
		CacheSingleton(this);
	}

	private void Start()
	{
		LanguageManager.SetDontDestroyOnLoad();
	}

	private void OnEnable()
	{
		if (!isSplashShown)
		{
			isSplashShown = true;

			animator.SetBool(AnimatorHash.UseSplash, true);

			// Language selection is offered only when no language is saved; otherwise the flag
			// keeps its previous value.
			if (string.IsNullOrEmpty(DataManager.Instance.inGamePlayerData.currentLanguage))
			{
				animator.SetBool(AnimatorHash.SelectLanguage, showLanguageScreen);
			}

			// Continue is offered once progress exists, meaning a non-zero current level or a
			// completed game; FirstTime is the opposite, e.g. level 0 and not completed gives
			// UseContinue false and FirstTime true.
			animator.SetBool(AnimatorHash.UseContinue, (DataManager.Instance.inGamePlayerData.currentLevel != 0 || DataManager.Instance.inGamePlayerData.gameCompleted));
			animator.SetBool(AnimatorHash.FirstTime, !(DataManager.Instance.inGamePlayerData.currentLevel != 0 || DataManager.Instance.inGamePlayerData.gameCompleted));
			animator.SetTrigger(AnimatorHash.Enabled);
		}
		else
		{
			animator.SetBool(AnimatorHash.UseSplash, false);

			animator.SetBool(AnimatorHash.UseContinue, (DataManager.Instance.inGamePlayerData.currentLevel != 0 || DataManager.Instance.inGamePlayerData.gameCompleted));
			animator.SetBool(AnimatorHash.FirstTime, !(DataManager.Instance.inGamePlayerData.currentLevel != 0 || DataManager.Instance.inGamePlayerData.gameCompleted));
			animator.SetTrigger(AnimatorHash.Enabled);

			animator.SetBool(AnimatorHash.SelectLanguage, false);

			Singleton<MusicManager>.Instance.PlayLevelMusic(true);
		}
	}

	private void Update()
	{
		if (!Singleton<MusicManager>.Instance.IsPlayingAmbient)
		{
			Singleton<MusicManager>.Instance.PlayAmbientMusic();
		}

		if (animator.IsCurrentAnimation(AnimatorHash.ForceContinue) || animator.IsCurrentAnimation(AnimatorHash.ForcePlay))
		{
			if (!Singleton<MusicManager>.Instance.IsPlayingMain)
			{
				Singleton<MusicManager>.Instance.PlayLevelMusic(false);
			}
		}
	}

	private void OnDisable()
	{
	}

	[ContextMenu("Force continue")]
	public void ForceContinue()
	{
		// The trigger is set only outside that state and while layer 0 is not mid-transition, so
		// repeated calls do not queue it twice.
		if (!animator.IsCurrentAnimation(AnimatorHash.ForceContinue) && !animator.IsInTransition(0))
		{
			animator.SetTrigger(AnimatorHash.ForceContinue);
		}
	}

	[ContextMenu("Force play")]
	public void ForcePlay()
	{
		if (!animator.IsCurrentAnimation(AnimatorHash.ForcePlay) && !animator.IsInTransition(0))
		{
			animator.SetTrigger(AnimatorHash.ForcePlay);
		}
	}
}
