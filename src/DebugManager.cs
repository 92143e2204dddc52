/*
 * Developer shortcuts are read from the keyboard and mouse every frame in Update and drive other
 * singletons. They spawn a noise effect, toggle guards, ninjas, doors, HUD, overlay, camera,
 * splash screen, screenshots and language, and restart or load scenes. Most shortcuts are chords:
 * one key held (GetKey) plus one key pressed this frame (GetKeyDown), so each fires once per
 * press. Awake registers the singleton and then disables the component, so nothing runs until
 * other code enables it. Logging goes through iDebug, which points back at this object and prints
 * only when useDebug is on.
 */
using UnityEngine;
using System.Collections.Generic;
using SmartLocalization;
using UnityEngine.SceneManagement;

public class DebugManager : Singleton<DebugManager>, IDebug, IDebugable
{
	public bool useDebug;
	/// <summary>
	/// Set to this object in Awake. Every log call in the class goes through it, so output passes
	/// the useDebug and IsDebugable checks in Log.
	/// </summary>
	private IDebug iDebug;

	public GuardDebug guardDebug;

	[System.Serializable]
	public class GuardDebug
	{
		/// <summary>
		/// Only colliders on these layers can be hit by the N + left-click raycast.
		/// </summary>
		public LayerMask layerMask;	
	}

	void Awake()
	{
		iDebug = this;
		CacheSingleton(this);
		// Unity skips Update on a disabled behaviour, so every shortcut stays inactive until
		// something sets enabled back to true.
		enabled = false;
    }


	void Update () 
	{	

		#region leftmouse
		if(Input.GetKey(KeyCode.N) && Input.GetMouseButtonDown(0))
		{
			// The ray runs from the camera through the mouse's screen position. ScreenPointToRay
			// uses only the x and y of the point.
			Ray ray = Singleton<MainCamera>.Instance.Cam.ScreenPointToRay(
				new Vector3(
					Input.mousePosition.x,
					Input.mousePosition.y,
					2000
					));
			
			// Checks at most 300 units along the ray, and only against guardDebug.layerMask.
			RaycastHit[] hits = Physics.RaycastAll(ray, 300, guardDebug.layerMask);
			if(hits.Length > 0){
				// RaycastAll does not sort its hits, so they are sorted to make hits[0] the closest one.
				System.Array.Sort(hits, (a, b) => a.distance.CompareTo(b.distance));
				Vector3 worldPos = hits[0].point;
				
				// The effect is placed and enabled only when Claim returns a live object;
				// otherwise the click does nothing.
				NoiseMinionEffect effect = Singleton<EffectsPool>.Instance.Claim<NoiseMinionEffect>();
				
				if(effect)
				{
					effect.SetPosition(worldPos);
					effect.SetSize(5);
					effect.enabled = true;
				}
			}
						
		}
		#endregion
		
		#region Ninja
		// This checks only M, so pressing M as part of the N+M chord further down also allows
		// noise in the same frame. It needs a current minion, and that minion must carry a
		// NoiseMinion component.
		if(Input.GetKeyDown(KeyCode.M) && Singleton<MinionManager>.Instance.currentMinion )
		{
			Singleton<MinionManager>.Instance.currentMinion.GetComponent<NoiseMinion>().AllowNoise();
			if(useDebug) iDebug.Log(this, "Allowing noise on current ninja");
		}
		#endregion
		#region Guards
		if(Input.GetKey(KeyCode.G) && Input.GetKeyDown(KeyCode.D))
		{	
            
			Singleton<GuardManager>.Instance.DisableAllEnemies();
			if(useDebug) iDebug.Log(this, "Disabling guards");
		}
		if(Input.GetKey(KeyCode.G) && Input.GetKeyDown(KeyCode.A))
		{
			Singleton<GuardManager>.Instance.EnableRelevantEnemies();	
			if(useDebug) iDebug.Log(this, "Enabling guards");
		}
		#endregion
		#region Ninja action
		// In the Linux or Windows editor only, the right mouse button and Space stand in for the
		// on-screen action button. Each press sends pointer-down and each release sends
		// pointer-up.
		if(Application.platform == RuntimePlatform.LinuxEditor || Application.platform == RuntimePlatform.WindowsEditor)
		{	
			if(Input.GetMouseButtonDown(1))
			{	
				Singleton<InputEventManager>.Instance.OnPointerDownActionButton();
				if(useDebug) iDebug.Log(this, "Pressing action button");
			}
			if(Input.GetMouseButtonUp(1))
			{	
				Singleton<InputEventManager>.Instance.OnPointerUpActionButton();
				if(useDebug) iDebug.Log(this, "Releasing action button");
			}

			if(Input.GetKeyDown(KeyCode.Space))
			{	
				Singleton<InputEventManager>.Instance.OnPointerDownActionButton();
				if(useDebug) iDebug.Log(this, "Pressing action button");
			}
			if(Input.GetKeyUp(KeyCode.Space))
			{	
				Singleton<InputEventManager>.Instance.OnPointerUpActionButton();
				if(useDebug) iDebug.Log(this, "Releasing action button");
			}
		}
		#endregion
		#region Camera
		// The C chords: R releases the camera, A turns off the screenshot sequence and moves the
		// camera back to the ninja, and D toggles the debug overlay.
		if(Input.GetKey(KeyCode.C) && Input.GetKeyDown(KeyCode.R))
		{
			Singleton<MasterCamera>.Instance.ReleaseCamera();
			if(useDebug) iDebug.Log(this, "Releasing camera");
		}
		if(Input.GetKey(KeyCode.C) && Input.GetKeyDown(KeyCode.A))
		{
            Singleton<ScreenshotSequence>.Instance.enabled = false;
			Singleton<MasterCamera>.Instance.MoveToNinja();
			if(useDebug) iDebug.Log(this, "Attaching camera");
		}
		if(Input.GetKey(KeyCode.C) && Input.GetKeyDown(KeyCode.D))
		{
			Singleton<DebugOverlay>.Instance.Toggle();
		}




		#endregion
		#region Doors
		// With D held, O opens all doors and C force-closes them. Holding C and pressing D toggles
		// the overlay instead, so the key held first decides the action.
		if(Input.GetKey(KeyCode.D) && Input.GetKeyDown(KeyCode.O))
		{
			Singleton<DoorManager>.Instance.OpenAll();
			if(useDebug) iDebug.Log(this, "Open all doors");
		}
		if(Input.GetKey(KeyCode.D) && Input.GetKeyDown(KeyCode.C))
		{
			Singleton<DoorManager>.Instance.ForceCloseAll();
			if(useDebug) iDebug.Log(this, "Closing all doors");
		}
		#endregion
		

		#region skip camera
		// C+S is checked twice. The same press asks GameplayManager to skip the camera here and
		// enables ScreenshotSequence further down.
		if(Input.GetKey(KeyCode.C) && Input.GetKeyDown(KeyCode.S))
		{
			Singleton<GameplayManager>.Instance.skipCameraRequest = true;
			if(useDebug) iDebug.Log(this, "Skip camera");	
		}
		#endregion
		#region Invincibility
		if(Input.GetKey(KeyCode.N) && Input.GetKeyDown(KeyCode.I))
		{
			Singleton<MinionManager>.Instance.SetImmortal(true);		
			if(useDebug) iDebug.Log(this, "Ninjas are immortal");	
		}
		if(Input.GetKey(KeyCode.N) && Input.GetKeyDown(KeyCode.M))
		{
			Singleton<MinionManager>.Instance.SetImmortal(false);
			if(useDebug) iDebug.Log(this, "Ninjas are mortal");	
		}
		#endregion

		#region Undetectable ninjas
		if(Input.GetKey(KeyCode.N) && Input.GetKeyDown(KeyCode.U))
		{
			Singleton<MinionManager>.Instance.SetDetectable(false);
			if(useDebug) iDebug.Log(this, "Ninjas are indetectable");	
		}
		#endregion
		#region moveCameraToInstantly
		//FF Front instantly
		if(Input.GetKey(KeyCode.F) && Input.GetKeyDown(KeyCode.I))
		{
            // Settings of its own, so MasterCamera's shared moveToStartSettings keep their values.
            RetractCameraSettings cameraSettings = new RetractCameraSettings();
			// Copies the level's originalSettings into the new object, then moves the camera to
			// the FocusBeginLevelPerspective position using those settings.
			cameraSettings.CopyPropertiesFrom(Singleton<LevelSettings>.Instance.originalSettings);

			Singleton<MasterCamera>.Instance.MoveToPosition(
				Singleton<FocusBeginLevelPerspective>.Instance.transform.position,
				cameraSettings);
		}

		//FF Overview instantly
		if(Input.GetKey(KeyCode.F) && Input.GetKeyDown(KeyCode.O))
		{
            RetractCameraSettings cameraSettings = new RetractCameraSettings();
			// Same as F+I, but the camera uses the level's showLevelSettingsStart values.
			cameraSettings.CopyPropertiesFrom(Singleton<LevelSettings>.Instance.showLevelSettingsStart);
			Singleton<MasterCamera>.Instance.MoveToPosition(
				Singleton<FocusBeginLevelPerspective>.Instance.transform.position,
				cameraSettings);
		}
		#endregion
		#region Detectable ninjas
		if(Input.GetKey(KeyCode.N) && Input.GetKeyDown(KeyCode.D))
		{
			Singleton<MinionManager>.Instance.SetDetectable(true);
			if(useDebug) iDebug.Log(this, "Ninjas are detectable");	
		}
		#endregion
		
		#region Splashscreen 
		// H+C forces the splash screen to continue, and H+P forces it to play.
		if(Input.GetKey(KeyCode.H) && Input.GetKeyDown(KeyCode.C))
		{
			Singleton<SplashScreen>.Instance.ForceContinue();
		}
		
		if(Input.GetKey(KeyCode.H) && Input.GetKeyDown(KeyCode.P))
		{
			Singleton<SplashScreen>.Instance.ForcePlay();
		}
		#endregion
		#region Restart
		// The !C check stops a C+G+R press from restarting; with C held, R only releases the
		// camera. The restart is sent with KillType.ManualRestart.
		if(!Input.GetKey(KeyCode.C) && Input.GetKey(KeyCode.G) && Input.GetKeyDown(KeyCode.R))
		{
			Singleton<GameplayManager>.Instance.Restart(false, true, KillType.ManualRestart, null);
		}
		#endregion
		
		#region Level editor
		if(Input.GetKey(KeyCode.L) && Input.GetKeyDown(KeyCode.P))
		{
			// Loads the scene by name with SceneManager. Unity can only load it if the scene is in
			// the build settings.
			SceneManager.LoadScene("_proTileMapEditor");
		}
		#endregion
		#region DoorActivators
		
		if(Input.GetKey(KeyCode.U) &&Input.GetKeyDown(KeyCode.A))
		{
			// U+A enables the door activators through DoorManager.
			Singleton<DoorManager>.Instance.EnableDoorActivators();
		}
		#endregion
		
		// HUD

		if(Input.GetKey(KeyCode.H) && Input.GetKeyDown(KeyCode.Alpha1))
		{
			// The H, E and N chords with 1 or 0 show or hide the HUD, enemies and ninja through
			// the debug hooks on FreezeManager and LevelManager.
			Singleton<FreezeManager>.Instance.DebugShowHUD();
		}
		
		if(Input.GetKey(KeyCode.H) && Input.GetKeyDown(KeyCode.Alpha0))
		{
			Singleton<FreezeManager>.Instance.DebugHideHUD();
		}
		
		// Enemies
		if(Input.GetKey(KeyCode.E) && Input.GetKeyDown(KeyCode.Alpha1))
		{
			Singleton<LevelManager>.Instance.DebugEnableEnemies();
		}
		if(Input.GetKey(KeyCode.E) && Input.GetKeyDown(KeyCode.Alpha0))
		{
			Singleton<LevelManager>.Instance.DebugDisableEnemies();
		}
		
		// NINJA
		
		if(Input.GetKey(KeyCode.N) && Input.GetKeyDown(KeyCode.Alpha1))
		{
			Singleton<LevelManager>.Instance.DebugEnableNinja();
		}
		if(Input.GetKey(KeyCode.N) && Input.GetKeyDown(KeyCode.Alpha0))
		{
			Singleton<LevelManager>.Instance.DebugDisableNinja();
		}
		
		// SCREENSHOTS
		if(Input.GetKey(KeyCode.C) && Input.GetKeyDown(KeyCode.S))
		{
			Singleton<ScreenshotSequence>.Instance.enabled = true;
		}

		if(Input.GetKey(KeyCode.S) && Input.GetKeyDown(KeyCode.Alpha0))
		{
			// S+0 disables every Skyline component that FindObjectsOfType returns, which covers
			// only active objects.
			Skyline[] skylines = FindObjectsOfType<Skyline>();
			 foreach(Skyline skyline in skylines)
			 {
			 	skyline.enabled = false;
			 }
		}
		
		if(Input.GetKey(KeyCode.S) && Input.GetKeyDown(KeyCode.Alpha1))
		{
			Singleton<ScreenshotSequence>.Instance.DebugHideLogo();
		}
		
		if(Input.GetKey(KeyCode.S) && Input.GetKeyDown(KeyCode.Alpha5))
		{
			// S+5 switches to a 1440x1080 window at a 60 Hz refresh rate.
			Screen.SetResolution(1440, 1080, false, 60);
		}
		
		DetectLanguageChange();

        // Keyboard Camera Motion
        Vector3 transVector = new Vector3(
			Input.GetAxis("Horizontal"),
            0f,
			Input.GetAxis("Vertical")
        );
		// Moves the camera only when a MasterCamera already exists, checked without a search.
		if(Singleton<MasterCamera>.ExistsNoSearch){
       		Singleton<MasterCamera>.Instance.MoveCameraWithKeyboard(transVector);
		}
    }

	/// <summary>
	/// Each L chord passes a fixed language code to the SmartLocalization LanguageManager. For
	/// example, L+Q selects "en" and L+C selects "ru".
	/// </summary>
	void DetectLanguageChange(){
		if(Input.GetKey(KeyCode.L) && Input.GetKeyDown(KeyCode.Q)){
			LanguageManager.Instance.ChangeLanguage("en");
		}
		if(Input.GetKey(KeyCode.L) && Input.GetKeyDown(KeyCode.W)){
			LanguageManager.Instance.ChangeLanguage("sv");
		}
		if(Input.GetKey(KeyCode.L) && Input.GetKeyDown(KeyCode.E)){
			LanguageManager.Instance.ChangeLanguage("fi");
		}
		if(Input.GetKey(KeyCode.L) && Input.GetKeyDown(KeyCode.R)){
			LanguageManager.Instance.ChangeLanguage("zh-CHT");
		}
		if(Input.GetKey(KeyCode.L) && Input.GetKeyDown(KeyCode.A)){
			LanguageManager.Instance.ChangeLanguage("zh-CHS");
		}
		if(Input.GetKey(KeyCode.L) && Input.GetKeyDown(KeyCode.S)){
			LanguageManager.Instance.ChangeLanguage("es");
		}
		if(Input.GetKey(KeyCode.L) && Input.GetKeyDown(KeyCode.D)){
			LanguageManager.Instance.ChangeLanguage("pt");
		}
		if(Input.GetKey(KeyCode.L) && Input.GetKeyDown(KeyCode.F)){
			LanguageManager.Instance.ChangeLanguage("ja");
		}
		if(Input.GetKey(KeyCode.L) && Input.GetKeyDown(KeyCode.Z)){
			LanguageManager.Instance.ChangeLanguage("ko");
		}
		if(Input.GetKey(KeyCode.L) && Input.GetKeyDown(KeyCode.X)){
			LanguageManager.Instance.ChangeLanguage("de");
		}
		if(Input.GetKey(KeyCode.L) && Input.GetKeyDown(KeyCode.C)){
			LanguageManager.Instance.ChangeLanguage("ru");
		}
		if(Input.GetKey(KeyCode.L) && Input.GetKeyDown(KeyCode.V)){
			LanguageManager.Instance.ChangeLanguage("it");
		}
		if(Input.GetKey(KeyCode.L) && Input.GetKeyDown(KeyCode.B)){
			LanguageManager.Instance.ChangeLanguage("fr");
		}
	}
	
	#region debugMethods

	/// <summary>
	/// Splits all active rigidbodies by IsSleeping and logs the awake and sleeping names as two
	/// messages. The output appears only when useDebug is true.
	/// </summary>
	[ContextMenu("Find Rigidbodies")]
	void FindRigidbodies()
	{
		Rigidbody[] rigidbodies = FindObjectsOfType<Rigidbody>();

		List<Rigidbody> awakeRigidbodies = new List<Rigidbody>();
		List<Rigidbody> sleepingRigidbodies = new List<Rigidbody>();
		foreach(Rigidbody r in rigidbodies)
		{
			if(r.IsSleeping()){
				sleepingRigidbodies.Add(r);
			} else {
				awakeRigidbodies.Add(r);
			}
		}


		string output = string.Empty;
		output = "Active rigidbodies:";
		foreach(Rigidbody r in awakeRigidbodies)
		{
			output = output + "\n" + r.name;
		}
		iDebug.Log(this, output);
		output = "Sleeping rigidbodies:";
		foreach(Rigidbody r in sleepingRigidbodies)
		{
			output = output + "\n" + r.name;
		}
		iDebug.Log(this, output);
	}

	[ContextMenu("Find ParticleSystems")]
	void FindParticleSystems()
	{
		// IsAlive is true while a system is emitting or still has live particles, so a stopped
		// system with particles still fading counts as playing.
		ParticleSystem[] particleSystems = FindObjectsOfType<ParticleSystem>();
		
		List<ParticleSystem> playingParticleSystems = new List<ParticleSystem>();
		List<ParticleSystem> stoppedParticleSystems = new List<ParticleSystem>();
		foreach(ParticleSystem r in particleSystems)
		{
			if(!r.IsAlive()){
				stoppedParticleSystems.Add(r);
			} else {
				playingParticleSystems.Add(r);
			}
		}
		
		
		string output = string.Empty;
		output = "Playing particleSystems:";
		foreach(ParticleSystem r in playingParticleSystems)
		{
			output = output + "\n" + r.name;
		}
		iDebug.Log(this, output);
		output = "Stopped particleSystems:";
		foreach(ParticleSystem r in stoppedParticleSystems)
		{
			output = output + "\n" + r.name;
		}
		iDebug.Log(this, output);
	}
	
	public void LogEnable(IDebugable iDebugable){
	}
	public void LogDisable(IDebugable iDebugable){
	}
	public void Log(IDebugable iDebugable, string text){
		// Both useDebug and the caller's IsDebugable must be true. The component's enabled flag is
		// not checked, so logging still works while Update is switched off.
		if(useDebug == false || iDebugable.IsDebugable == false) return;
		Debug.Log(
            Time.timeSinceLevelLoad + 
            " [" + iDebugable.Identifier + "] " + 
            text);
	}
	public void LogWarning(IDebugable iDebugable, string text){
		if(useDebug == false || iDebugable.IsDebugable == false) return;
		Debug.LogWarning(
            Time.timeSinceLevelLoad +
            " [" + iDebugable.Identifier + "] " + 
            text);
	}
	public void LogError(IDebugable iDebugable, string text){
		if(useDebug == false || iDebugable.IsDebugable == false) return; 
		Debug.LogError(
            Time.timeSinceLevelLoad +
            " [" + iDebugable.Identifier + "] " + 
            text);
    }
	#endregion

    #region IDebugable implementation

    public int ID
    {
        get
        {
            // Always -1; the setter throws away any value assigned.
            return -1;
        }

        set
        {
        }
    }

    public bool IsDebugable
    {
        get
        {
            return useDebug;
        }
    }

    public string Identifier
    {
        get
        {
            // The rich-text color tags make Unity's console show this prefix in yellow.
            return "<color=yellow>DEBUG MANGAER</color>";
        }
    }

    #endregion
}
