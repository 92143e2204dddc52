using UnityEngine;

/// <summary>
/// Plays the interface and ninja cues. Each cue puts its clip on its source and plays it, so a new
/// cue on a source cuts the one before; the per-ninja cues pick their clip by ninja id (0 pink,
/// 1 turquoise, 2 yellow). The time-warp sound loops on its own source until stopped.
/// </summary>
public class UIAudioManager : Singleton<UIAudioManager>
{
	[Header("Sources")]
	public AudioSource interfaceSource;
	public AudioSource ninjaSource;
	public AudioSource timeWarpSource;

	[Header("Interface")]
	public AudioClip userInterfaceButton;
	public AudioClip userInterfaceSelect;
	public AudioClip levelButton;
	public AudioClip openWindow;
	public AudioClip closeWindow;
	public AudioClip selectContainer;
	public AudioClip actionButtonDown;
	public AudioClip lockAim;
	public AudioClip loseAim;
	public AudioClip timeWarp;

	[Header("Per ninja id")]
	public AudioClip[] headButton = new AudioClip[3];
	public AudioClip[] headButtonUp = new AudioClip[3];
	public AudioClip[] skillNinja = new AudioClip[3];
	public AudioClip[] deathNinja = new AudioClip[3];
	public AudioClip[] fallNinja = new AudioClip[3];
	public AudioClip leaveNinjaBehind;


	private void Awake()
	{
		CacheSingleton(this);
	}

	private static void Play(AudioSource source, AudioClip clip)
	{
		source.clip = clip;
		source.Play();
	}

	#region Interface
	public void PlayUserInterfaceButton()
	{
		Play(interfaceSource, userInterfaceButton);
	}

	public void PlayUserInterfaceSelect()
	{
		Play(interfaceSource, userInterfaceSelect);
	}

	public void PlayLevelButton()
	{
		Play(interfaceSource, levelButton);
	}

	public void PlayOpenWindow()
	{
		Play(interfaceSource, openWindow);
	}

	public void PlayCloseWindow()
	{
		Play(interfaceSource, closeWindow);
	}

	public void PlaySelectContainer()
	{
		Play(interfaceSource, selectContainer);
	}

	public void PlayActionButtonDown()
	{
		Play(interfaceSource, actionButtonDown);
	}

	public void PlayLockAim()
	{
		Play(interfaceSource, lockAim);
	}

	public void PlayLoseAim()
	{
		Play(interfaceSource, loseAim);
	}
	#endregion

	#region Ninjas
	public void PlayHeadButton(int id)
	{
		Play(ninjaSource, headButton[id]);
	}

	public void PlayHeadButtonUp(int id)
	{
		Play(ninjaSource, headButtonUp[id]);
	}

	public void PlaySkillNinja(int id)
	{
		Play(ninjaSource, skillNinja[id]);
	}

	public void PlayDeathNinja(int id)
	{
		Play(ninjaSource, deathNinja[id]);
	}

	public void PlayFallNinja(int id)
	{
		Play(ninjaSource, fallNinja[id]);
	}

	public void PlayLeaveNinjaBehind()
	{
		Play(ninjaSource, leaveNinjaBehind);
	}
	#endregion

	#region Time warp
	public void PlayTimeWarp()
	{
		timeWarpSource.clip = timeWarp;
		timeWarpSource.loop = true;
		timeWarpSource.Play();
	}

	public void StopTimeWarp()
	{
		timeWarpSource.Stop();
	}
	#endregion
}
