/*
 * Controls a minion's appearance: materials chosen by colour ID, an x-ray effect while the minion
 * is partly hidden from the main camera, brightening while selected, materialize and dematerialize
 * animations and a death explosion. Initialize applies the living material and reads base
 * illuminance and x-ray values on its first call only. Update, skipped while paused, fades these
 * values each frame and writes them into the renderer's material. Show and Hide run one coroutine
 * at a time, which drives the Materialize animator bool and turns renderers and the component on
 * or off.
 */
using UnityEngine;
using System.Collections;

public delegate void OnDissolving();
public delegate void OnEnabling();

public class VisualMinion : BaseBehaviour, IPausable, IVisual, IDebugable
{

    #region Component references

    Transform tf;
    SkinnedMeshRenderer meshRenderer;
    IIdentificable iIdentificable;
    IKillable iKillable;
    ExplosionMinion explosionMinion;
    Animator animator;
    IDebug iDebug;
    #endregion

    #region Serialized fields

    public Transform particlePosition;
    public bool isDebugable;

    #region Materials

    /// <summary>
    /// One material per colour ID; the setters pick the entry matching IDHash.PINK, TURCUS or
    /// YELLOW.
    /// </summary>
    [System.Serializable]
    public class BaseMaterial
    {
        public Material pink;
        public Material yellow;
        public Material turcus;
    }

    [System.Serializable]
	public class DeathMaterial
	{
		public Material pink;
		public Material yellow;
		public Material turcus;
	}

	[System.Serializable]
	public class GhostMaterial
    {
        public Material pink;
        public Material yellow;
        public Material turcus;
    }

    [System.Serializable]
	public class DashMaterial
	{
		public Material pink;
		public Material yellow;
		public Material turcus;
	}

    public BaseMaterial baseMaterial;
    public GhostMaterial ghostMaterial;
    public DashMaterial dashMaterial;
    #endregion

    #region X-Ray

    public FadeableGraphicsFloatLEGACY xRayThickness;
    public FadeableGraphicsFloatLEGACY illuminance;
    public FadeableGraphicsSingleFloat xRaySmoothness;

    #endregion
    
    #endregion
    #region Private fields

    private bool isSelected;
    private bool isPaused;
    private bool isInitialized;

    #endregion
    #region Interface properties

    public bool IsPaused
    {
        get
        {
            return isPaused;
        }
    }

    public bool IsVisible
    {
        get
        {
            // Reads animator layer 4, the same layer IsHidden checks; true once Materialize has
            // completed there.
            AnimatorStateInfo state = animator.GetCurrentAnimatorStateInfo(4);
            return (state.IsAnimationComplete(AnimatorHash.Materialize));
        }
    }

    public bool IsHidden
    {
        get
        {
            AnimatorStateInfo state = animator.GetCurrentAnimatorStateInfo(4);
            return (state.IsAnimationComplete(AnimatorHash.DeMaterialize));
        }
    }

    /// <summary>
    /// Passed with boundsCollider's bounds to the camera's partly-hidden test that switches x-ray
    /// on.
    /// </summary>
    public LayerMask rendererToCameraMask;

    public Collider boundsCollider;
    #endregion
    #region IDebugable implementation
	
	public string Identifier
	{
		get
		{
			return "VisualMinion";
		}
	}
	
	public bool IsDebugable
	{
		get
		{
			return isDebugable;
		}
	}
	
	#endregion
	
	#region Main methods
	
	private void Awake()
	{
		tf = transform;
		meshRenderer = GetComponentInChildren<SkinnedMeshRenderer>();
		iIdentificable = GetComponent<IIdentificable>();
		iKillable = GetComponent<IKillable>();
	    animator = GetComponentInChildren<Animator>();
	    iDebug = GetComponent<IDebug>();
        CacheMeshRenderers();
    }
		
	/// <summary>
	/// X-ray values change only while the transform is in the main camera's frustum; otherwise the
	/// material keeps its last values. Illuminance fades in every unpaused frame and is written as
	/// grey, for example 0.8 gives (0.8, 0.8, 0.8, 1).
	/// </summary>
	private void Update()
	{
        if (isPaused)
        {
            return;
        }
        if (Camera.main && Camera.main.IsObjectInFrustrum(tf))
        {
            if (Camera.main.IsObjectPartlyHidden(boundsCollider.bounds, rendererToCameraMask))
            {
                xRayThickness.FadeIn(Time.deltaTime);
                xRaySmoothness.FadeIn(Time.deltaTime);
                // Reading meshRenderer.material gives this renderer its own material instance, so
                // these writes affect only this minion.
                meshRenderer.material.SetFloat("_XrayThickness", xRayThickness.CurrentValue);
                meshRenderer.material.SetFloat("_XraySmoothness", xRaySmoothness.CurrentValue);
            }
            else
            {
                xRayThickness.FadeOut(Time.deltaTime);
                xRaySmoothness.FadeOut(Time.deltaTime);
                meshRenderer.material.SetFloat("_XrayThickness", xRayThickness.CurrentValue);
                meshRenderer.material.SetFloat("_XraySmoothness", xRaySmoothness.CurrentValue);
            }
        }
	    if (isSelected)
	    {
	        illuminance.FadeIn(Time.deltaTime);
	    }
	    else
	    {
	        illuminance.FadeOut(Time.deltaTime);
	    }
        meshRenderer.material.SetColor("_Color", new Color(illuminance.CurrentValue, illuminance.CurrentValue, illuminance.CurrentValue));
    }

	/// <summary>
	/// Base brightness is the red channel of the current _Color, and the fade is limited between
	/// that value and DeselectedValue. Display starts at DeselectedValue, as for an unselected
	/// minion.
	/// </summary>
	private void SetBaseIlluminanceValues()
	{
		illuminance.SetBaseValue(meshRenderer.material.GetColor("_Color").r);
		illuminance.SetLimits(illuminance.BaseValue, illuminance.DeselectedValue);
		illuminance.CurrentValue = illuminance.DeselectedValue;
	    meshRenderer.material.SetColor("_Color", new Color(illuminance.DeselectedValue, 
            illuminance.DeselectedValue, illuminance.DeselectedValue));
    }
	
	/// <summary>
	/// Base values come from the base material of the matching ID; an unknown ID only logs an
	/// error. Smoothness is limited between its base value and 0, and both values start at base.
	/// </summary>
	private void SetBaseXRayValues()
	{
	    if (iIdentificable.ID == IDHash.PINK)
		{
			xRayThickness.SetBaseValue(baseMaterial.pink.GetFloat("_XrayThickness"));
			xRaySmoothness.BaseValue = baseMaterial.pink.GetFloat("_XraySmoothness");
		}
		else if(iIdentificable.ID == IDHash.TURCUS)
		{
			xRayThickness.SetBaseValue(baseMaterial.turcus.GetFloat("_XrayThickness"));
			xRaySmoothness.BaseValue = baseMaterial.turcus.GetFloat("_XraySmoothness");
		}
		else if(iIdentificable.ID == IDHash.YELLOW)
		{
			xRayThickness.SetBaseValue(baseMaterial.yellow.GetFloat("_XrayThickness"));
			xRaySmoothness.BaseValue = baseMaterial.yellow.GetFloat("_XraySmoothness");
		}
		else
		{
			Debug.LogError("Wrong ID");
		}
	    xRaySmoothness.SetLimits(xRaySmoothness.baseValue, 0);
	    xRayThickness.CurrentValue = xRayThickness.BaseValue;
	    xRaySmoothness.CurrentValue = xRaySmoothness.BaseValue;		
	}

    /// <summary>
    /// Writes thickness 1 and smoothness 0 directly, without going through the fades.
    /// </summary>
    private void ForceBaseXray()
    {
	    meshRenderer.material.SetFloat("_XrayThickness", 1);
	    meshRenderer.material.SetFloat("_XraySmoothness", 0);
    }

    #endregion

    #region State assignment methods

    /// <summary>
    /// Renderers are turned on before the animation so it can be seen. The component, and with it
    /// Update's writes, comes back only once layer 4 reports Materialize complete.
    /// </summary>
    private IEnumerator Materialize()
    {
        if (isDebugable)
        {
            iDebug.Log(this, "Materializing");
        }
        EnableMeshRenderers();
        animator.SetBool(AnimatorHash.Materialize, true);
        while (!IsVisible)
        {
            yield return null;
        }
        enabled = true;
    }

    /// <summary>
    /// Turned off first so Update stops writing to the material; renderers go off only after
    /// DeMaterialize completes.
    /// </summary>
    private IEnumerator DeMaterialize()
    {
	    enabled = false;
        if (isDebugable)
        {
            iDebug.Log(this, "DeMaterializing");
        }
        animator.SetBool(AnimatorHash.Materialize, false);
        while (!IsHidden)
        {
            yield return null;
        }
        DisableMeshRenderers();
    }
	
	/// <summary>
	/// Does nothing while iKillable is enabled. Otherwise it assigns the base material of this ID;
	/// an unknown ID logs an error and keeps the current material.
	/// </summary>
	public void SetLivingMaterial()
    {
		if(iKillable.Enabled)
		{
		    return;
		}
		if(iIdentificable.ID == IDHash.PINK)
		{
			meshRenderer.material = baseMaterial.pink;
		    return;
		}
		if(iIdentificable.ID == IDHash.TURCUS)
		{
			meshRenderer.material = baseMaterial.turcus;
		    return;
		}
		if(iIdentificable.ID == IDHash.YELLOW)
		{
			meshRenderer.material = baseMaterial.yellow;
		    return;
		}
	    Debug.LogError("Wrong ID");
    }
	
	/// <summary>
	/// Same guard and ID lookup as SetLivingMaterial, using the ghost set.
	/// </summary>
	public void SetGhostMaterial()
	{
		if(iKillable.Enabled)
		{
		    return;
		}
		if(iIdentificable.ID == IDHash.PINK)
		{
			meshRenderer.material = ghostMaterial.pink;
		    return;
		}
		if(iIdentificable.ID == IDHash.TURCUS)
		{
			meshRenderer.material = ghostMaterial.turcus;
		    return;
		}
		if(iIdentificable.ID == IDHash.YELLOW)
		{
			meshRenderer.material = ghostMaterial.yellow;
		    return;
		}
	    Debug.LogError("Wrong ID");
    }
	
    /// <summary>
    /// Same guard and ID lookup as SetLivingMaterial, using the dash set.
    /// </summary>
    public void SetDashMaterial()
	{
		if(iKillable.Enabled)
		{
		    return;
		}
		if(iIdentificable.ID == IDHash.PINK)
		{
			meshRenderer.material = dashMaterial.pink;
		    return;
		}
		if(iIdentificable.ID == IDHash.TURCUS)
		{
			meshRenderer.material = dashMaterial.turcus;
		    return;
		}
		if(iIdentificable.ID == IDHash.YELLOW)
		{
			meshRenderer.material = dashMaterial.yellow;
		    return;
		}
	    Debug.LogError("Wrong ID");
    }

    #endregion

    #region IVisual implementation

    /// <summary>
    /// The living material is applied on every call, but isInitialized keeps the base illuminance
    /// and x-ray values from the first call.
    /// </summary>
    public void Initialize()
    {
        SetLivingMaterial();
        if (!isInitialized)
        {
            SetBaseIlluminanceValues();
            SetBaseXRayValues();
            isInitialized = true;
        }
    }
	
	/// <summary>
	/// Claims an explosion only if none is held. It aims the explosion away from the killer, or
	/// along world forward when there is none, hides the mesh and plays it. For example, a minion
	/// at (0,0,5) and killer at (0,0,2) give forward (0,0,1).
	/// </summary>
	public void VisualKill()
	{
	    if (!explosionMinion)
	    {
            explosionMinion = Singleton<EffectsPool>.Instance.Claim<ExplosionMinion>();
        }

	    Vector3 forward;
        if (iKillable.Murderer != null)
	    {
	        forward = (tf.position - iKillable.Murderer.position).normalized;
        }
	    else
	    {
	        forward = Vector3.forward;
	    }
	    explosionMinion.Initialize(particlePosition.position, forward);
	    DisableMeshRenderers();
	    explosionMinion.Play();	
	}

	/// <summary>
	/// Drops the held explosion so the next kill claims a fresh one, then runs Initialize.
	/// </summary>
	public void VisualResurrect()
	{
        if (isDebugable)
        {
            iDebug.Log(this, "VisualResurrect");
        }

        if (explosionMinion)
	    {
	        explosionMinion = null;
	    }
	    Initialize();
	}

    /// <summary>
    /// Selection moves the lower limit of x-ray thickness to its base value, or to the deselected
    /// value otherwise; the upper limit stays 1. Update uses isSelected to fade illuminance.
    /// </summary>
    public void Select(bool isSelected)
    {
        this.isSelected = isSelected;
        if (isSelected)
        {
            xRayThickness.SetLimits(xRayThickness.BaseValue, 1);
        }
        else
        {
            xRayThickness.SetLimits(xRayThickness.DeselectedValue, 1);
        }
    }

    public void Show()
    {
        // Stops an earlier Hide, so it can no longer turn the renderers off after this.
        StopAllCoroutines();
        StartCoroutine(Materialize());
    }

    public void Hide()
    {
        // Stops a running Show, so its Materialize can no longer re-enable the component after
        // this hide.
        StopAllCoroutines();
        StartCoroutine(DeMaterialize());
    }
	#endregion
	#region IPausable implementation
	
	/// <summary>
	/// Only stops Update's fades; the coroutines and the animator keep running.
	/// </summary>
	public void Pause()
	{
	    isPaused = true;
	}
	public void UnPause()
	{
	    isPaused = false;
	}
	#endregion
}
