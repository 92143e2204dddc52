/*
 * Runs the end-of-game sequence when enabled. FSM stops play, saves progress and scores, freezes
 * enemies, then launches timed coroutines for the ninja walks, emoticons, legacy animation with
 * music, and the credits camera. It waits for CreditsManager to be enabled and finish animating,
 * then shows the loading screen until it fully blocks the view. Finally it marks the game
 * completed and loads the next level.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class FinalLevelSequence : Singleton<FinalLevelSequence>
{
    private Animation legacyAnimation;

    public FocusCamera firstFocusCamera;
    public FocusCamera creditsFocusCamera;

    public AudioClip musicClip;

    public Transform[] ninjaPositions0;
    public Transform[] ninjaPositions1;

    public float animationStartDelay;
    public float ninjaWalkStartDelay0;
    public float ninjaWalkStartDelay1;
    public float showCreditsDelay;
    public float moveCameraCreditsDelay;

    public Sprite emoticon;
    
    public float emoticonStartDelay;
    public float emoticonHideDelay;
    public float delayBetweenEmoticons;

    private void Awake()
    {
        CacheSingleton(this);
        legacyAnimation = GetComponent<Animation>();
    }

    private void OnEnable()
    {
        // Each time the component is enabled a new FSM run starts; FinalVat enables it on the
        // second vat break.
        StartCoroutine(FSM());
    }

    private IEnumerator FSM()
    {
        // MAKE NINJAS INDEPENDENT AND GOOD TO GO
        Singleton<MinionManager>.Instance.MakeAllNinjaIndependent();
        Singleton<MinionManager>.Instance.HidePickupMarkers();
        Singleton<GameplayManager>.Instance.IsPlaying = false;

        // UPDATE PROGRESS
        Singleton<DataManager>.Instance.UnlockNextLevel();
        Singleton<DataManager>.Instance.SetBestTime(SceneManager.GetActiveScene().buildIndex, Singleton<GameplayManager>.Instance.bestLevelTime);
        Singleton<IOSManager>.Instance.SubmitLeaderboardScore();
        Singleton<AndroidManager>.Instance.SubmitLeaderboardScore();

        // FADE OUT SNOW
        if (Singleton<Snow>.ExistsNoSearch)
            Singleton<Snow>.Instance.FadeOut();

        // DISABLE SWIPE AND FREEZE ENEMIES
        Singleton<PinchZoom>.Instance.CanPinchZoom = false;
        Singleton<FreezeManager>.Instance.FreezeAll();

        // WAIT TWO FRAMES
        yield return null;
        yield return null;

        // EXTERIOR FIRST SHOT
        firstFocusCamera.enabled = true;
        Singleton<LimitPositionCamera>.Instance.UseNormalBounds();

        // WALK NINJAS
        StartCoroutine(WalkNinjasAfterSeconds(ninjaPositions0, ninjaWalkStartDelay0));
        StartCoroutine(WalkNinjasAfterSeconds(ninjaPositions1, ninjaWalkStartDelay1));

        // START EMOTICONS
        StartCoroutine(ShowEmoticonsAfterSeconds());
        StartCoroutine(HideEmoticonsAfterSeconds());

        StartCoroutine(PlayAnimationAfterSeconds(animationStartDelay, legacyAnimation));
        // Only this call sets IsPlaying back to true, when the credits camera turns on; the
        // credits manager call below leaves it unchanged.
        StartCoroutine(SetMonoBehaviourStateAfterSeconds(moveCameraCreditsDelay, creditsFocusCamera, true, true));
        // Only this coroutine is awaited, so FSM resumes once CreditsManager is enabled after
        // showCreditsDelay. The walks, emoticons and animation keep running on their own timers,
        // all measured from the same start.
        yield return StartCoroutine(SetMonoBehaviourStateAfterSeconds(showCreditsDelay, Singleton<CreditsManager>.Instance, true, false));

        // If IsPlayingAnimation is already false when first checked, the loop ends at once.
        while (Singleton<CreditsManager>.Instance.IsPlayingAnimation)
            yield return null;

        // FULLY BLOCK THE VIEW
        Singleton<LoadingScreen>.Instance.Show();

        // The next level is loaded only after the loading screen fully hides the scene.
        while (!Singleton<LoadingScreen>.Instance.IsCompletelyBlocking)
            yield return null;

        // DISABLE MANAGER
        Singleton<CreditsManager>.Instance.enabled = false;

        // MARK GAME COMPLETED AND LOAD NEXT LEVEL
        Singleton<DataManager>.Instance.inGamePlayerData.gameCompleted = true;
        Singleton<GameplayManager>.Instance.LoadNextLevel();
    }

    /// <summary>
    /// positions needs at least three entries. Walk ninjas 0 to 2 get destinations 0 to 2 before
    /// being enabled, so each starts with its target already set.
    /// </summary>
    private IEnumerator WalkNinjasAfterSeconds(Transform[] positions, float seconds)
    {
        yield return Yielders.GetRealTime(seconds);
        Singleton<NinjaCache>.Instance.GetWalkNinja(0).SetDestination(positions[0]);
        Singleton<NinjaCache>.Instance.GetWalkNinja(1).SetDestination(positions[1]);
        Singleton<NinjaCache>.Instance.GetWalkNinja(2).SetDestination(positions[2]);

        Singleton<NinjaCache>.Instance.GetWalkNinja(0).enabled = true;
        Singleton<NinjaCache>.Instance.GetWalkNinja(1).enabled = true;
        Singleton<NinjaCache>.Instance.GetWalkNinja(2).enabled = true;
    }

    /// <summary>
    /// Shows the emoticon on dialogue ninjas 0, 1 and 2 in turn. For example, a start delay of 1 s
    /// and spacing of 0.5 s give shows at 1, 1.5 and 2 s.
    /// </summary>
    private IEnumerator ShowEmoticonsAfterSeconds()
    {
        yield return Yielders.GetRealTime(emoticonStartDelay);
        Singleton<NinjaCache>.Instance.GetDialogueNinja(0).ShowSymbol(emoticon);
        yield return Yielders.GetRealTime(delayBetweenEmoticons);
        Singleton<NinjaCache>.Instance.GetDialogueNinja(1).ShowSymbol(emoticon);
        yield return Yielders.GetRealTime(delayBetweenEmoticons);
        Singleton<NinjaCache>.Instance.GetDialogueNinja(2).ShowSymbol(emoticon);
    }

    /// <summary>
    /// Runs in parallel with the show coroutine and counts from the same start. So
    /// emoticonHideDelay must exceed emoticonStartDelay plus twice delayBetweenEmoticons (above 2 s
    /// in the example) for all three to appear before hiding.
    /// </summary>
    private IEnumerator HideEmoticonsAfterSeconds()
    {
        yield return Yielders.GetRealTime(emoticonHideDelay);
        Singleton<MinionManager>.Instance.HideDialogue(0);
        Singleton<MinionManager>.Instance.HideDialogue(1);
        Singleton<MinionManager>.Instance.HideDialogue(2);
    }

    /// <summary>
    /// setPlaying only ever turns IsPlaying on; passing false leaves it as it was.
    /// </summary>
    private IEnumerator SetMonoBehaviourStateAfterSeconds(float seconds, MonoBehaviour stateMono, bool state, bool setPlaying)
    {
        yield return Yielders.GetRealTime(seconds);
        if (setPlaying)
            Singleton<GameplayManager>.Instance.IsPlaying = true;
        
        stateMono.enabled = state;
    }

    private IEnumerator PlayAnimationAfterSeconds(float seconds, Animation legacyAnimation)
    {
        yield return Yielders.GetRealTime(seconds);
        legacyAnimation.Play();
        Singleton<MusicManager>.Instance.FadeInMusic(musicClip);
    }

    public void MoveNextAfterScreenShot()
    {
        Singleton<ScreenshotSequence>.Instance.enabled = false;
    }
}
