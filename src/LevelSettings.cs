/*
 * Holds one level's camera, enemy avoidance, music, wind and push settings as a singleton. In play
 * mode, Start corrects the level's base camera height and distance and passes them to the camera
 * components. The first level loaded seeds GlobalSettings, and on later levels the global values
 * replace the level's own when useGlobalCameraSettings is set. The MoveCameraInstant overloads
 * place the main camera around a target at an angle, distance and height. Because of
 * ExecuteInEditMode, AlignCamera can use them from the context menu to preview a chosen framing in
 * the editor.
 */
using UnityEngine;

[System.Serializable]
public class PushDirectionWithID
{
  public int id;
  public Position position;
}

[ExecuteInEditMode]
public class LevelSettings : Singleton<LevelSettings>
{
  /// <summary>
  /// Returns the value of playMusicOnLevelComplete.
  /// </summary>
  public bool ObstructBasicMusicPlay {
    get {
      return playMusicOnLevelComplete;
    }
  }
  public OnLevelBeginEvent onLevelBeginAction;
  public OnLevelCompleteEvent onLevelCompleteAction;

  public ZoomAction zoomAction = ZoomAction.ZoomIn;
  [Range(0, 10)]
  public float zoomSpeed = 7F;

  public StaticCameraSettings originalSettings;
  public StaticCameraSettings showLevelSettingsStart;
  /// <summary>
  /// Start overwrites this in play mode, first from originalSettings and then from GlobalSettings
  /// when those are used, so values entered here do not last.
  /// </summary>
  [Header("DON'T TOUCH")]
  public StaticCameraSettings playerSettings;

  public MoveCameraSettings showLevelSettingsFinished;
  public MoveCameraSettings showGoalSettings;
  public MoveCameraSettings screenShotSettings;

  public AlignCameraTo alignCameraTo;

  public CameraType cameraViewType = CameraType.Perspective;
  public bool usePhysicsForGuardSpotlightRaycast;

  [Header("Avoidance settings")]
  public UnityEngine.AI.ObstacleAvoidanceType guardAvoidance =
     UnityEngine.AI.ObstacleAvoidanceType.GoodQualityObstacleAvoidance;
  public UnityEngine.AI.ObstacleAvoidanceType strongBombAvoidance;
  public UnityEngine.AI.ObstacleAvoidanceType weakBombAvoidance;
  public UnityEngine.AI.ObstacleAvoidanceType robotAvoidance;
  public UnityEngine.AI.ObstacleAvoidanceType bigRobotAvoidance;

  public bool playMusicOnLevelComplete;
  public bool useWind;

  public bool showRateUsPopup;

  /// <summary>
  /// GetForbiddenPushDirection searches this by id, and the first matching entry wins.
  /// </summary>
  public PushDirectionWithID[] forbiddenPushDirections;

  void Awake() {
    CacheSingleton(this);
    // Turns the component back on, since both MoveCameraInstant overloads turn it off.
    enabled = true;
  }

  void Start() {
    // ExecuteInEditMode also runs Start in the editor, and this guard keeps the camera and global
    // setup to play mode.
    if (Application.isPlaying) {
      // The correction happens before any other use, so SkylineCamera, playerSettings and
      // SmoothFollow all get the corrected height and distance.
      originalSettings.Height = GlobalSettings.Instance.GetCorrectedHeightDistance(originalSettings.Height);
      originalSettings.Distance = GlobalSettings.Instance.GetCorrectedHeightDistance(originalSettings.Distance);

      if (SkylineCamera.ExistsNoSearch)
        SkylineCamera.Instance.SetBaseHeightDistance(originalSettings.Height, originalSettings.Distance);
      MasterCamera.Instance.SetWindState(useWind);
      MainCamera.Instance.SetCameraType(cameraViewType);
      playerSettings.CopyPropertiesFrom(originalSettings);

      // When the begin event is skipped, the level opens at the gameplay field of view; otherwise
      // it opens at the intro framing's size.
      if (onLevelBeginAction == OnLevelBeginEvent.Skip)
        MainCamera.Instance.Cam.fieldOfView = originalSettings.Size;
      else
        MainCamera.Instance.Cam.fieldOfView = showLevelSettingsStart.Size;

      // Only the first level to start copies its player settings into GlobalSettings; later levels
      // read from it instead when global camera settings are on.
      if (!GlobalSettings.Instance.hasInitialized) {
        GlobalSettings.Instance.CopyPropertiesFrom(playerSettings);
        GlobalSettings.Instance.hasInitialized = true;
      } else {
        if (GlobalSettings.Instance.useGlobalCameraSettings) {
          originalSettings.CopyPropertiesFrom(GlobalSettings.Instance);
          playerSettings.CopyPropertiesFrom(GlobalSettings.Instance);
        }
      }

      // SmoothFollow is set after the global step, so it uses the global values whenever they
      // replaced the level's.
      SmoothFollow.Instance.Distance = originalSettings.Distance;
      SmoothFollow.Instance.Height = originalSettings.Height;
      SmoothFollow.Instance.Angle = originalSettings.Angle;

      ZoomIn.Instance.perspectiveZoomSpeed = zoomSpeed;
    }
  }

  /// <summary>
  /// Rotates Vector3.forward by Angle about the up axis and puts the camera Distance along that
  /// direction from the target, at an absolute height. For example, Angle 90 gives the direction
  /// (1,0,0), so with Distance 10 and Height 5 the camera sits at (target.x+10, 5, target.z)
  /// looking at the target.
  /// </summary>
  void MoveLocalCameraInstant(Vector3 targetPosition, StaticCameraSettings cameraSettings) {
    Vector3 newPosition;

    // 2. Determine new position
    var positionDifferece = Vector3.forward;
    positionDifferece = Quaternion.AngleAxis(cameraSettings.Angle, Vector3.up) * positionDifferece;

    newPosition.x = targetPosition.x + positionDifferece.x * cameraSettings.Distance;
    newPosition.y = 1 * cameraSettings.Height;
    newPosition.z = targetPosition.z + positionDifferece.z * cameraSettings.Distance;

    Camera.main.transform.position = newPosition;
    Camera.main.transform.rotation = Quaternion.LookRotation(targetPosition - Camera.main.transform.position);

    // Size is written to both orthographicSize and fieldOfView, so it takes effect under either
    // projection.
    Camera.main.orthographicSize = cameraSettings.Size;
    Camera.main.fieldOfView = cameraSettings.Size;
  }
  /// <summary>
  /// Modes LevelDefined and None use the level's originalSettings angle, and Override uses this
  /// setting's own angle. Any other mode leaves the direction at forward, which is angle 0.
  /// </summary>
  void MoveLocalCameraInstant(Vector3 targetPosition, MoveCameraSettings cameraSettings) {
    Vector3 newPosition;

    // 2. Determine new position

    var positionDifferece = Vector3.forward;

    if (cameraSettings.CameraAngleMode == CameraAngleMode.LevelDefined) {
      positionDifferece = Quaternion.AngleAxis(Singleton<LevelSettings>.Instance.originalSettings.Angle, Vector3.up) * positionDifferece;
    } else if (cameraSettings.CameraAngleMode == CameraAngleMode.None) {
      positionDifferece = Quaternion.AngleAxis(Singleton<LevelSettings>.Instance.originalSettings.Angle, Vector3.up) * positionDifferece;
    } else if (cameraSettings.CameraAngleMode == CameraAngleMode.Override) {
      positionDifferece = Quaternion.AngleAxis(cameraSettings.Angle, Vector3.up) * positionDifferece;
    }

    newPosition.x = targetPosition.x + positionDifferece.x * cameraSettings.Distance;
    newPosition.y = 1 * cameraSettings.Height;
    newPosition.z = targetPosition.z + positionDifferece.z * cameraSettings.Distance;

    Camera.main.transform.position = newPosition;
    Camera.main.transform.rotation = Quaternion.LookRotation(targetPosition - Camera.main.transform.position);

    // If the size mode is not Override, the size falls back to originalSettings.Size.
    if (cameraSettings.CameraSizeMode == CameraSizeMode.Override) {
      Camera.main.orthographicSize = cameraSettings.Size;
      Camera.main.fieldOfView = cameraSettings.Size;
    } else {
      Camera.main.orthographicSize = originalSettings.Size;
      Camera.main.fieldOfView = originalSettings.Size;
    }
  }

  /// <summary>
  /// Picks a target singleton from alignCameraTo and moves the camera onto it. For the begin and
  /// complete framings, cameraViewType decides whether the orthographic or the perspective focus
  /// object is used. The singleton for the chosen case must exist in the scene.
  /// </summary>
  [ContextMenu("Align camera")]
  void AlignCamera() {
    switch (alignCameraTo) {
      case AlignCameraTo.ShowGoal:
        MoveLocalCameraInstant(EndLevel.Instance.transform.position, showGoalSettings);
        break;
      case AlignCameraTo.ShowLevelBegin:
        if (cameraViewType == CameraType.Orthographic)
          MoveLocalCameraInstant(FocusBeginLevel.Instance.transform.position, showLevelSettingsStart);
        else
          MoveLocalCameraInstant(FocusBeginLevelPerspective.Instance.transform.position, showLevelSettingsStart);
        break;
      case AlignCameraTo.ShowLevelComplete:
        if (cameraViewType == CameraType.Orthographic)
          MoveLocalCameraInstant(FocusEndLevel.Instance.transform.position, showLevelSettingsFinished);
        else
          MoveLocalCameraInstant(FocusEndLevelPerspective.Instance.transform.position, showLevelSettingsFinished);
        break;
      case AlignCameraTo.ScreenShotFocus:
        if (cameraViewType == CameraType.Orthographic)
          MoveLocalCameraInstant(ScreenshotFocus.Instance.transform.position, screenShotSettings);
        else
          MoveLocalCameraInstant(ScreenshotFocus.Instance.transform.position, screenShotSettings);
        break;
      default:
        break;
    }
  }
	
  public void MoveCameraInstant(Vector3 targetPosition, StaticCameraSettings cameraSettings) {
    // Turns this component off before moving the camera, and only Awake turns it back on.
    this.enabled = false;

    MoveLocalCameraInstant(targetPosition, cameraSettings);
  }
	
  public void MoveCameraInstant(Vector3 targetPosition, MoveCameraSettings cameraSettings) {
    this.enabled = false;

    MoveLocalCameraInstant(targetPosition, cameraSettings);
  }

  /// <summary>
  /// Matches the exact generic type, so a subclass of a listed type does not match and reaches the
  /// error branch. That branch logs an error and returns NoObstacleAvoidance.
  /// </summary>
  public UnityEngine.AI.ObstacleAvoidanceType GetAvoidanceType<T>() where T : WaypointEnemy {
    if(typeof(T) == typeof(WaypointGuard)) {
      return guardAvoidance;
    } else if(typeof(T) == typeof(WaypointRobot)) {
      return robotAvoidance;
    } else if(typeof(T) == typeof(WaypointWeakBomb)) {
      return weakBombAvoidance;
    } else if (typeof(T) == typeof(WaypointStrongBomb)) {
      return strongBombAvoidance;
    } else if(typeof(T) == typeof(WaypointBigRobot)) {
      return bigRobotAvoidance;
    } else {
      Debug.LogError("Error it is");
      return UnityEngine.AI.ObstacleAvoidanceType.NoObstacleAvoidance;
    }
  }

  /// <summary>
  /// Scans the array in order and skips a null array or null entries. It returns Position.None when
  /// no id matches.
  /// </summary>
  public Position GetForbiddenPushDirection(int id) {
    var position = Position.None;
    if (forbiddenPushDirections != null) {
      for (int i = 0; i < forbiddenPushDirections.Length; i++) {
        if (forbiddenPushDirections[i] != null && forbiddenPushDirections[i].id == id) {
          return forbiddenPushDirections[i].position;
        }
      }
    }

    return position;
  }

}
