/*
 * Holds camera placement values (size, distance, height, angle) twice over: one set for an
 * orthographic main camera and one for a perspective one. Every getter, setter and
 * CopyPropertiesFrom overload checks IsOrthographic at the moment of the call and touches only the
 * matching set, so the other set keeps its values. StaticCameraSettings stands alone with its own
 * camera lookup. RetractCameraSettings and MoveCameraSettings derive from the abstract
 * CameraSettings and add timing, size-mode, angle-mode and rotation values. Callers such as
 * FocusCamera pass Move or Retract settings to the camera mover and copy values between objects
 * through the shared interfaces.
 */
using UnityEngine;

/// <summary>
/// Base for the settings handed to camera movement; subclasses supply every value, and the base
/// supplies only the projection check.
/// </summary>
public abstract class CameraSettings
{
    /// <summary>
    /// Obtengo la cámara actual
    /// </summary>
    protected Camera cam;

    public abstract CameraSizeMode CameraSizeMode { get; }
    public abstract CameraAngleMode CameraAngleMode { get; }
    public abstract bool AlterRotation { get; }
    public abstract float Size { get; }
    public abstract float Distance { get; set; }
    public abstract float Height { get; set; }
    public abstract float Angle { get; }
    public abstract float SmoothTime { get; }
    public abstract float MaxSpeed { get; }
    public abstract bool UseInterpolation { get; }
    public abstract InterpolationType InterpolType { get; }

    /// <summary>
    /// Looks up Camera.main on the first call and caches it in cam. Later calls reuse that camera
    /// as long as it is not destroyed, even if another camera becomes main. With no main camera,
    /// reading orthographic on the null reference throws.
    /// </summary>
    protected bool IsOrthographic()
    {
        if (cam == null)
            cam = Camera.main;

        return cam.orthographic;
    }
}

/// <summary>
/// These settings are given when the camera is stopped.
/// </summary>
[System.Serializable]
public class StaticCameraSettings : ICameraFullProperties, ICameraTranslation, ICameraSizeGet, ICameraAngle, ICameraHeightDistance
{
    /// <summary>
    /// Obtengo la cámara actual
    /// </summary>
    Camera cam;

    /// <summary>
    /// Orthographic values; Size reports orthographicSize while the main camera is orthographic.
    /// </summary>
    [Header("Orthographic")]

    [SerializeField]
    float orthographicSize = 13f;

    /// <summary>
    /// Both can be overwritten at runtime through the Distance and Height setters, which pick this
    /// field or its perspective twin by the current projection.
    /// </summary>
    [SerializeField]
    float orthoDistance = 119f;
    [SerializeField]
    float orthoHeight = 130f;
    [SerializeField, Tooltip("225 is base value. Higher tilts to left, lower to right")]
    float orthoAngle = 225f;

    /// <summary>
    /// Perspective values; the same Size accessor returns fieldOfView here, so Size means
    /// orthographic size or field of view depending on the camera.
    /// </summary>
    [Header("Perspective")]

    [SerializeField]
    float fieldOfView = 8.2f;

    [SerializeField]
    float perspectiveDistance = 95f;
    [SerializeField]
    float perspectiveHeight = 105f;
    [SerializeField, Tooltip("225 is base value. Higher tilts to left, lower to right")]
    float perspectiveAngle = 225f;

    /// <summary>
    /// Parameterless constructor; all values come from the field initializers or from Unity's
    /// serialized data.
    /// </summary>
    public StaticCameraSettings () { }
    
    /// <summary>
    /// Throws exception when called while the application is quitting.
    /// </summary>
    private bool IsOrthographic ()
    {
        // Same lazy lookup as CameraSettings.IsOrthographic, kept separately because this class
        // does not derive from CameraSettings.
        if (cam == null)
            cam = Camera.main;

        return cam.orthographic;
    }

    public float Size
    {
        get { return IsOrthographic () ? orthographicSize : fieldOfView; }
    }
    
    /// <summary>
    /// Example: with an orthographic main camera, Distance reads 119 by default, and writing 60
    /// changes only orthoDistance; perspectiveDistance stays 95.
    /// </summary>
    public float Distance
    {
        get { return IsOrthographic () ? orthoDistance : perspectiveDistance; }
        set
        {
            if (IsOrthographic ())
                orthoDistance = value;
            else
                perspectiveDistance = value;
        }
    }

    public float Height
    {
        get { return IsOrthographic () ? orthoHeight : perspectiveHeight; }
        set
        {
            if (IsOrthographic ())
                orthoHeight = value;
            else
                perspectiveHeight = value;
        }
    }
    
    public float Angle
    {
        get { return IsOrthographic () ? orthoAngle : perspectiveAngle; }
    }

    /// <summary>
    /// Copies size, distance, height and angle into the set that matches the current projection;
    /// the other set is left as it was.
    /// </summary>
    public void CopyPropertiesFrom(ICameraFullProperties iCameraFullProperties)
    {
        if (IsOrthographic ())
        {
            orthographicSize = iCameraFullProperties.Size;
            orthoDistance = iCameraFullProperties.Distance;
            orthoHeight = iCameraFullProperties.Height;
            orthoAngle = iCameraFullProperties.Angle;
        }
        else
        {
            fieldOfView = iCameraFullProperties.Size;
            perspectiveDistance = iCameraFullProperties.Distance;
            perspectiveHeight = iCameraFullProperties.Height;
            perspectiveAngle = iCameraFullProperties.Angle;
        }
    }

    /// <summary>
    /// Takes only distance and height, leaving size and angle unchanged.
    /// </summary>
    public void CopyPropertiesFrom(ICameraHeightDistance iCameraHeightDistance)
    {
        if (IsOrthographic ())
        {
            orthoDistance = iCameraHeightDistance.Distance;
            orthoHeight = iCameraHeightDistance.Height;
        }
        else
        {
            perspectiveDistance = iCameraHeightDistance.Distance;
            perspectiveHeight = iCameraHeightDistance.Height;
        }
    }

    /// <summary>
    /// Takes distance, height and angle but keeps the current size or field of view.
    /// </summary>
    public void CopyPropertiesFrom(ICameraTranslation iCameraTranslation)
    {
        if (IsOrthographic ())
        {
            orthoDistance = iCameraTranslation.Distance;
            orthoHeight = iCameraTranslation.Height;
            orthoAngle = iCameraTranslation.Angle;
        }
        else
        {
            perspectiveDistance = iCameraTranslation.Distance;
            perspectiveHeight = iCameraTranslation.Height;
            perspectiveAngle = iCameraTranslation.Angle;
        }
    }

    /// <summary>
    /// The source Size is stored as orthographicSize or as fieldOfView depending only on this
    /// camera's projection, not on where the source value came from.
    /// </summary>
    public void CopyPropertiesFrom(ICameraSizeGet iCameraSizeGet)
    {
        if (IsOrthographic ())
            orthographicSize = iCameraSizeGet.Size;
        else
            fieldOfView = iCameraSizeGet.Size;
    }

    /// <summary>
    /// Only the angle for the active projection changes.
    /// </summary>
    public void CopyPropertiesFrom(ICameraAngle iCameraAngle)
    {
        if (IsOrthographic ())
            orthoAngle = iCameraAngle.Angle;
        else
            perspectiveAngle = iCameraAngle.Angle;
    }
}

/// <summary>
/// Retract settings for the camera. The only value used will depend on the camera rendering settings.
/// If the main camera is Orthographic, it will only use the ortho settings.
/// </summary>
[System.Serializable]
public class RetractCameraSettings : CameraSettings, ICameraFullProperties, ICameraTiming, ICameraTranslation, ICameraSizeGet, ICameraAngle, ICameraHeightDistance
{
    /// <summary>
    /// The timing values are the only serialized fields in this class, so they are the only ones
    /// shown and saved by the inspector.
    /// </summary>
    [Header("Timing")]

    [SerializeField]
    float smoothTime = 1.3f;
    [SerializeField]
    float maxSpeed = float.PositiveInfinity;
    [SerializeField]
    bool useInterpolation = true;
    [SerializeField]
    InterpolationType interpolationType = InterpolationType.Sinerp;

    /// <summary>
    /// These projection values lack SerializeField, so Unity neither shows nor saves them. They
    /// start at these defaults and change only through the setters or CopyPropertiesFrom.
    /// </summary>
    float orthographicSize = 13f;

    float orthoDistance = 119f;
    float orthoHeight = 130f;
    float orthoAngle = 225f;

    float fieldOfView = 8.2f;

    float perspectiveDistance = 95f;
    float perspectiveHeight = 105f;
    float perspectiveAngle = 225f;

    public RetractCameraSettings () { }

    /// <summary>
    /// Same projection-split copy as in StaticCameraSettings. FocusCamera fills this object from
    /// the level's player settings right before retracting, so the retract target uses the player
    /// view values.
    /// </summary>
    public void CopyPropertiesFrom(ICameraFullProperties iCameraFullProperties)
    {
        if (IsOrthographic ())
        {
            orthographicSize = iCameraFullProperties.Size;
            orthoDistance = iCameraFullProperties.Distance;
            orthoHeight = iCameraFullProperties.Height;
            orthoAngle = iCameraFullProperties.Angle;
        }
        else
        {
            fieldOfView = iCameraFullProperties.Size;
            perspectiveDistance = iCameraFullProperties.Distance;
            perspectiveHeight = iCameraFullProperties.Height;
            perspectiveAngle = iCameraFullProperties.Angle;
        }
    }
    
    public void CopyPropertiesFrom(ICameraTranslation iCameraTranslation)
    {
        if (IsOrthographic ())
        {
            orthoDistance = iCameraTranslation.Distance;
            orthoHeight = iCameraTranslation.Height;
            orthoAngle = iCameraTranslation.Angle;
        }
        else
        {
            perspectiveDistance = iCameraTranslation.Distance;
            perspectiveHeight = iCameraTranslation.Height;
            perspectiveAngle = iCameraTranslation.Angle;
        }
    }

    public void CopyPropertiesFrom(ICameraHeightDistance iCameraHeightDistance)
    {
        if (IsOrthographic ())
        {
            orthoDistance = iCameraHeightDistance.Distance;
            orthoHeight = iCameraHeightDistance.Height;
        }
        else
        {
            perspectiveDistance = iCameraHeightDistance.Distance;
            perspectiveHeight = iCameraHeightDistance.Height;
        }
    }

    public void CopyPropertiesFrom(ICameraSizeGet iCameraSizeGet)
    {
        if (IsOrthographic ())
            orthographicSize = iCameraSizeGet.Size;
        else
            fieldOfView = iCameraSizeGet.Size;
    }

    public void CopyPropertiesFrom(ICameraAngle iCameraAngle)
    {
        if (IsOrthographic ())
            orthoAngle = iCameraAngle.Angle;
        else
            perspectiveAngle = iCameraAngle.Angle;
    }

    /// <summary>
    /// Both branches give CameraSizeMode.Override, so the mode does not depend on the projection.
    /// </summary>
    public override CameraSizeMode CameraSizeMode
    {
        get { return IsOrthographic () ? CameraSizeMode.Override : CameraSizeMode.Override; }
    }
    
    /// <summary>
    /// Likewise CameraAngleMode.Override for either projection.
    /// </summary>
    public override CameraAngleMode CameraAngleMode
    {
        get { return IsOrthographic () ? CameraAngleMode.Override : CameraAngleMode.Override; }
    }

    /// <summary>
    /// True for both projections.
    /// </summary>
    public override bool AlterRotation
    {
        get { return IsOrthographic () ? true : true; }
    }
    
    public override float Size
    {
        get { return IsOrthographic () ? orthographicSize : fieldOfView; }
    }
    
    /// <summary>
    /// The setter routes to orthoDistance or perspectiveDistance by the projection at the moment of
    /// the call.
    /// </summary>
    public override float Distance
    {
        get { return IsOrthographic () ? orthoDistance : perspectiveDistance; }
        set
        {
            if (IsOrthographic ())
                orthoDistance = value;
            else
                perspectiveDistance = value;
        }
    }

    public override float Height
    {
        get { return IsOrthographic () ? orthoHeight : perspectiveHeight; }
        set
        {
            if (IsOrthographic ())
                orthoHeight = value;
            else
                perspectiveHeight = value;
        }
    }

    public override float Angle
    {
        get
        {
            return IsOrthographic () ? orthoAngle : perspectiveAngle;
        }
    }

    /// <summary>
    /// The timing getters return the serialized fields whatever the projection.
    /// </summary>
    public override float SmoothTime
    {
        get { return smoothTime; }
    }

    public override float MaxSpeed
    {
        get { return maxSpeed; }
    }

    public override bool UseInterpolation
    {
        get { return useInterpolation; }
    }

    public override InterpolationType InterpolType
    {
        get { return interpolationType; }
    }

    /// <summary>
    /// Builds a one-line description for logging. Each property it reads calls IsOrthographic, so
    /// it needs a main camera.
    /// </summary>
    public override string ToString()
    {
        return "[MoveCameraSettings: " +
            "CameraSizeMode=" + CameraSizeMode +
            ", CameraAngleMode=" + CameraAngleMode +
            ", AlterRotation=" + AlterRotation +
            ", Size=" + Size +
            ", Distance=" + Distance +
            ", Height=" + Height +
            ", Angle=" + Angle +
            ", SmoothTime=" + SmoothTime +
            ", MaxSpeed=" + MaxSpeed +
            ", UseInterpolation=" + UseInterpolation +
            ", InterpolType=" + InterpolType + "]";
    }
}

/// <summary>
/// Move settings for the camera. The only value used will depend on the camera rendering settings.
/// If the main camera is Orthographic, it will only use the ortho settings.
/// </summary>
[System.Serializable]
public class MoveCameraSettings : CameraSettings, ICameraFullProperties, ICameraTiming, ICameraTranslation, ICameraSizeGet, ICameraAngle, ICameraHeightDistance
{
    /// <summary>
    /// Interpolation is off by default here, while RetractCameraSettings turns it on.
    /// interpolationType keeps the enum's default value unless it is set in the inspector.
    /// </summary>
    [SerializeField]
    bool useInterpolation = false;
    [SerializeField]
    InterpolationType interpolationType;

    /// <summary>
    /// The angle mode is chosen per projection through CameraAngleMode.
    /// </summary>
    [SerializeField]
    CameraAngleMode orthoAngleMode;
    [SerializeField]
    CameraAngleMode perspectiveAngleMode;

    [Header("Timing")]

    [SerializeField]
    float smoothTime = 1f;
    [SerializeField]
    float maxSpeed = float.PositiveInfinity;

    /// <summary>
    /// Each projection has its own size mode, rotation flag and placement values, all editable in
    /// the inspector.
    /// </summary>
    [Header("Orthographic")]

    [SerializeField]
    CameraSizeMode orthographicMode = CameraSizeMode.Override;
    [SerializeField]
    float orthographicSize = 13f;
    
    [SerializeField]
    bool alterOrthographicRotation = true;

    [SerializeField]
    float orthoDistance = 119f;
    [SerializeField]
    float orthoHeight = 130f;
    [SerializeField, Tooltip("225 is base value. Higher tilts to left, lower to right")]
    float orthoAngle = 225f;

    [Header("Perspective")]

    [SerializeField]
    CameraSizeMode fieldOfViewMode = CameraSizeMode.Override;
    [SerializeField]
    float fieldOfView = 8.2f;

    [SerializeField]
    bool alterPerspectiveRotation = true;

    [SerializeField]
    float perspectiveDistance = 95f;
    [SerializeField]
    float perspectiveHeight = 105f;
    [SerializeField, Tooltip("225 is base value. Higher tilts to left, lower to right")]
    float perspectiveAngle = 225f;
    
    public MoveCameraSettings () { }

    /// <summary>
    /// Copies into the active projection's fields only. No overload ever changes the mode fields or
    /// the alter-rotation flags.
    /// </summary>
    public void CopyPropertiesFrom(ICameraFullProperties iCameraFullProperties)
    {
        if (IsOrthographic ())
        {
            orthographicSize = iCameraFullProperties.Size;
            orthoDistance = iCameraFullProperties.Distance;
            orthoHeight = iCameraFullProperties.Height;
            orthoAngle = iCameraFullProperties.Angle;
        }
        else
        {
            fieldOfView = iCameraFullProperties.Size;
            perspectiveDistance = iCameraFullProperties.Distance;
            perspectiveHeight = iCameraFullProperties.Height;
            perspectiveAngle = iCameraFullProperties.Angle;
        }
    }
    
    public void CopyPropertiesFrom(ICameraTranslation iCameraTranslation)
    {
        if (IsOrthographic ())
        {
            orthoDistance = iCameraTranslation.Distance;
            orthoHeight = iCameraTranslation.Height;
            orthoAngle = iCameraTranslation.Angle;
        }
        else
        {
            perspectiveDistance = iCameraTranslation.Distance;
            perspectiveHeight = iCameraTranslation.Height;
            perspectiveAngle = iCameraTranslation.Angle;
        }
    }

    public void CopyPropertiesFrom(ICameraHeightDistance iCameraHeightDistance)
    {
        if (IsOrthographic ())
        {
            orthoDistance = iCameraHeightDistance.Distance;
            orthoHeight = iCameraHeightDistance.Height;
        }
        else
        {
            perspectiveDistance = iCameraHeightDistance.Distance;
            perspectiveHeight = iCameraHeightDistance.Height;
        }
    }

    public void CopyPropertiesFrom(ICameraSizeGet iCameraSizeGet)
    {
        if (IsOrthographic ())
            orthographicSize = iCameraSizeGet.Size;
        else
            fieldOfView = iCameraSizeGet.Size;
    }

    public void CopyPropertiesFrom(ICameraAngle iCameraAngle)
    {
        if (IsOrthographic ())
            orthoAngle = iCameraAngle.Angle;
        else
            perspectiveAngle = iCameraAngle.Angle;
    }

    /// <summary>
    /// Unlike the other overloads, this one ignores the projection: smoothing time, speed limit and
    /// interpolation settings are shared by both.
    /// </summary>
    public void CopyPropertiesFrom(ICameraTiming iCameraTiming)
    {
        smoothTime = iCameraTiming.SmoothTime;
        maxSpeed = iCameraTiming.MaxSpeed;
        useInterpolation = iCameraTiming.UseInterpolation;
        interpolationType = iCameraTiming.InterpolType;
    }

    /// <summary>
    /// Returns orthographicMode or fieldOfViewMode; both default to Override.
    /// </summary>
    public override CameraSizeMode CameraSizeMode
    {
        get { return IsOrthographic () ? orthographicMode : fieldOfViewMode; }
    }

    public override CameraAngleMode CameraAngleMode
    {
        get { return IsOrthographic () ? orthoAngleMode : perspectiveAngleMode; }
    }

    /// <summary>
    /// Chooses alterOrthographicRotation or alterPerspectiveRotation, both true unless changed in
    /// the inspector.
    /// </summary>
    public override bool AlterRotation
    {
        get { return IsOrthographic () ? alterOrthographicRotation : alterPerspectiveRotation; }
    }

    public override float Size
    {
        get { return IsOrthographic () ? orthographicSize : fieldOfView; }
    }

    /// <summary>
    /// Example: a perspective camera with perspectiveDistance 95 reads 95; assigning 80 stores it
    /// in perspectiveDistance, and orthoDistance stays 119.
    /// </summary>
    public override float Distance
    {
        get { return IsOrthographic () ? orthoDistance : perspectiveDistance; }
        set { if (IsOrthographic ()) orthoDistance = value; else perspectiveDistance = value; }
    }
    
    public override float Height
    {
        get { return IsOrthographic () ? orthoHeight : perspectiveHeight; }
        set { if (IsOrthographic ()) orthoHeight = value; else perspectiveHeight = value; }
    }
    
    public override float Angle
    {
        get { return IsOrthographic () ? orthoAngle : perspectiveAngle; }
    }
    
    public override float SmoothTime
    {
        get { return smoothTime; }
    }

    public override float MaxSpeed
    {
        get { return maxSpeed; }
    }
    
    public override bool UseInterpolation
    {
        get { return useInterpolation; }
    }

    public override InterpolationType InterpolType
    {
        get { return interpolationType; }
    }
}
