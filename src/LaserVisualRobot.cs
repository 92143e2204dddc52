/*
 * Draws a triangle of three point lasers plus three fan-shaped plane lasers, one spanning each
 * pair of points, and runs in edit mode as well. Each frame, every point laser casts along its
 * start's forward axis, up to the weapon range. Each laser is cut short at the first hit on
 * rayCastMask, but only while the main camera can see the laser. Each plane laser ends at the
 * midpoint of its pair's endpoints. Its end width eases toward the distance between those
 * endpoints. The plane alpha fades toward zero while the lasers are hidden, and toward the base
 * alphas otherwise. The scan methods and SetTime drive the animator and set the hidden flag, and
 * LookAt aims the head constraint.
 */
using UnityEngine;
using PathologicalGames;
using System.Collections.Generic;

[ExecuteInEditMode]
public class LaserVisualRobot : MonoBehaviour, ILookAtTransform, ILaserColor, IScan, ITimeToShootNormalized
{
	/// <summary>
	/// Supplies the range, which sets both the raycast length and the default endpoint distance.
	/// </summary>
	private IWeaponRange iWeaponRange;
	
	[System.Serializable]
	public class PointLaser
	{
		public bool enabled;
		public LineRenderer lineRenderer;
		public Transform start;
		/// <summary>
		/// Rebuilt every frame by MakeForwardRays from the start transform.
		/// </summary>
		public Ray ray;
		[HideInInspector]
		public RaycastHit hitInfo;
		public int id;
		[ShowOnly]
		public Vector3 endPosition;
	}
	
	[System.Serializable]
	public class PlaneLaser
	{
		public bool enabled;
		public LineRenderer lineRenderer;
		public Transform start;
		public int id;
		[ShowOnly]
		public Vector3 endPosition;
		[ShowOnly]
		public float endWidth;
	}
	
	[Header("References")]
	public Animator animator;
	public SmoothLookAtConstraint head;
	public PointLaser laser0;
	public PointLaser laser1;
	public PointLaser laser2;
	public PlaneLaser laser0to1;
	public PlaneLaser laser1to2;
	public PlaneLaser laser2to0;
	public Transform rayCastStart;
	public MeshRenderer[] renderers;
	
	[Header("Behaviour")]
	public float lookAtSpeed;
	public float fadeAlphaSpeed;
	public float hideAtTimeToShoot;
	public LayerMask rayCastMask;
	public Color startBaseColor;
	public Color endBaseColor;
	private RaycastHit hitInfo;
	public Color BaseColor
	{
		get
		{
			return endBaseColor;
		}
	}
	[SerializeField]
	[ShowOnly]
	private bool isOutsideFrustrum;
	
	[Header("Visuals")]
	public float startWidth = 0.8f;
	private Ray ray = new Ray();
	
	/// <summary>
	/// Filled in Awake in a fixed order: the point lasers 0, 1, 2, then the planes 0to1, 1to2,
	/// 2to0.
	/// </summary>
	private List<PointLaser> pointLasers;
	private List<PlaneLaser> planeLasers;
	private Transform currentTarget;
	public Transform target
	{
		get
		{
			return currentTarget;
		}
	}
	
	private Transform tf;
	private float startBaseAlpha;
	private float endBaseAlpha;
	private float currentStartAlpha;
	private float currentEndAlpha;
	private Color currentStartColor;
	private Color currentEndColor;
	/// <summary>
	/// While true, SetPlaneLaserAlpha fades both plane alphas toward zero.
	/// </summary>
	private bool isHidden;
	
	
	void Awake ()
	{
		tf = transform;
		iWeaponRange = GetComponent<IWeaponRange>();
		pointLasers = new List<PointLaser>();
		planeLasers = new List<PlaneLaser>();
		pointLasers.Add(laser0);
		pointLasers.Add(laser1);
		pointLasers.Add(laser2);
		
		planeLasers.Add(laser0to1);
		planeLasers.Add(laser1to2);
		planeLasers.Add(laser2to0);
		
		// With ExecuteInEditMode, this also runs in the editor. There, SetBaseColors sets the
		// working colors but leaves the renderers alone.
		SetBaseColors();
	}
	
	void OnEnable ()
	{
		// The base alphas are captured on every enable, so the fade targets follow the inspector
		// colors. They are read before SetBaseColors resets the working colors.
		startBaseAlpha = startBaseColor.a;
		endBaseAlpha = endBaseColor.a;
		
		SetBaseColors();
		StartScan();
	}
	
	void Update ()
	{
		MakeForwardRays();
		
		
		if (Camera.main)
		{
			// Only laser 0 is tested; the result decides raycasting for all three lasers.
			if (!Camera.main.IsObjectInFrustrum(pointLasers[0].ray.origin + pointLasers[0].ray.direction * iWeaponRange.Range) && 
			    !Camera.main.IsObjectInFrustrum(pointLasers[0].ray.origin))
			{
				isOutsideFrustrum = true;
			}
			else
			{
				isOutsideFrustrum = false;
			}
		}
		
		// While off screen no physics query runs, and MakePointLaserEndPosition uses the
		// full-range end.
		if (!isOutsideFrustrum)
		{
			CastRaysAgainstInfrastructure();
		}
		
		MakePointLaserEndPosition();
		SetPointLaserProperties();
		CalculatePlaneLaser();
		SetPlaneLaserProperties();
		SetPlaneLaserAlpha();
		// Runs last, so a renderer is switched on only after its positions, widths and colors are
		// set for this frame.
		EnableAllLasers();
	}
	
	void OnDisable ()
	{
		DisableAllLasers();
		// Clearing the target means target reads null until LookAt is called again.
		currentTarget = null;
		
		StopScan();
	}
	
	private void MakeForwardRays ()
	{
		for (int i = 0; i < pointLasers.Count; i++)
		{
			pointLasers[i].ray.origin = pointLasers[i].start.position;
			pointLasers[i].ray.direction = pointLasers[i].start.forward;
		}
	}
	
	private void CastRaysAgainstInfrastructure ()
	{
		for (int i = 0; i < pointLasers.Count; i++)
		{
			// The result is stored in each laser's own hitInfo. Trigger colliders are ignored, and
			// a miss leaves the collider null.
			Physics.Raycast(pointLasers[i].ray, out pointLasers[i].hitInfo, iWeaponRange.Range, rayCastMask, QueryTriggerInteraction.Ignore);
		}
	}
	
	private void MakePointLaserEndPosition ()
	{
		for (int i = 0; i < pointLasers.Count; i++)
		{
			if (isOutsideFrustrum)
			{
				pointLasers[i].endPosition = pointLasers[i].start.position + pointLasers[i].start.forward * iWeaponRange.Range;
			}
			else
			{
				// With no hit, the laser falls back to its full range along the forward axis.
				if (pointLasers[i].hitInfo.collider != null)
				{
					pointLasers[i].endPosition = pointLasers[i].hitInfo.point;
				}
				else
				{
					pointLasers[i].endPosition = pointLasers[i].start.position + pointLasers[i].start.forward * iWeaponRange.Range;
				}
			}
		}
	}
	
	/// <summary>
	/// Sets all three endpoints to the current target's position, so currentTarget must not be
	/// null.
	/// </summary>
	private void MakePointLaserEndPositionNinja ()
	{
		for (int i = 0; i < pointLasers.Count; i++)
		{
			pointLasers[i].endPosition = currentTarget.position;
		}
	}
	
	private void CalculatePlaneLaser ()
	{
		PointLaser startPointLaser = null;
		PointLaser endPointLaser = null;
		float newEndWidth = 0f;
		for (int i = 0; i < planeLasers.Count; i++)
		{
			// A disabled plane keeps its previous width and end position.
			if (!planeLasers[i].enabled)
				continue;
			
			// The id picks a pair of point lasers: 0 gives 0 and 1, 1 gives 1 and 2, and 2 gives 2
			// and 0, which closes the triangle.
			if (planeLasers[i].id == 0)
			{
				startPointLaser = GetPointLaserWithId(0);
				endPointLaser = GetPointLaserWithId(1);
			}
			else if (planeLasers[i].id == 1)
			{
				startPointLaser = GetPointLaserWithId(1);
				endPointLaser = GetPointLaserWithId(2);
			}
			else if (planeLasers[i].id == 2)
			{
				startPointLaser = GetPointLaserWithId(2);
				endPointLaser = GetPointLaserWithId(0);
			}
			
			if (!isOutsideFrustrum)
			{
				// Example: endpoints 4 apart and a current width of 1. At 60 frames a second the
				// width grows by about 0.25 per frame and reaches 4 after 12 frames.
				newEndWidth = Vector3.Distance(startPointLaser.endPosition, endPointLaser.endPosition);
			}
			else
			{
				// Off screen, the target width is the current width, so the width stays frozen.
				newEndWidth = planeLasers[i].endWidth;
			}
			planeLasers[i].endWidth = Mathf.MoveTowards(planeLasers[i].endWidth, newEndWidth, Time.deltaTime * 15f);
			// Both branches place the plane's end at the midpoint between its pair's endpoints.
			if (target == null)
			{
				planeLasers[i].endPosition = Vector3.Lerp(startPointLaser.endPosition, endPointLaser.endPosition, 0.5f);
			}
			else
			{
				planeLasers[i].endPosition = Vector3.Lerp(startPointLaser.endPosition, endPointLaser.endPosition, 0.5f);
			}
		}
	}
	
	private void SetPointLaserProperties ()
	{
		for (int i = 0; i < pointLasers.Count; i++)
		{
			pointLasers[i].lineRenderer.SetPosition(0, pointLasers[i].start.position);
			pointLasers[i].lineRenderer.SetPosition(1, pointLasers[i].endPosition);
		}
	}
	
	private void SetPlaneLaserProperties ()
	{
		for (int i = 0; i < planeLasers.Count; i++)
		{
			planeLasers[i].lineRenderer.SetPosition(0, planeLasers[i].start.position);
			planeLasers[i].lineRenderer.SetPosition(1, planeLasers[i].endPosition);
			// startWidth is applied to every plane each frame, so changes in the inspector take
			// effect live.
			planeLasers[i].lineRenderer.startWidth = startWidth;
			planeLasers[i].lineRenderer.endWidth = planeLasers[i].endWidth;
		}
	}
	
	private void SetPlaneLaserAlpha ()
	{
		float startToAlpha, endToAlpha;
		if (isHidden)
		{
			startToAlpha = 0f;
			endToAlpha = 0f;
		}
		else
		{
			startToAlpha = startBaseAlpha;
			endToAlpha = endBaseAlpha;
		}
		
		// The fade moves at fadeAlphaSpeed per second. Example: a base alpha of 0.6 at speed 2
		// fades out in 0.3 seconds.
		if (!Mathm.Approx(currentStartColor.a, startToAlpha, 0.001f))
		{
			currentStartColor.a = Mathf.MoveTowards(currentStartColor.a, startToAlpha, Time.deltaTime * fadeAlphaSpeed);
		}
		
		if (!Mathm.Approx(currentEndColor.a, endToAlpha, 0.001f))
		{
			currentEndColor.a = Mathf.MoveTowards(currentEndColor.a, endToAlpha, Time.deltaTime * fadeAlphaSpeed);
		}
		
		for (int i = 0; i < planeLasers.Count; i++)
		{
			// The RGB comes from SetBaseColors or SetRGB, and only the alpha is animated here.
			planeLasers[i].lineRenderer.startColor = currentStartColor;
			planeLasers[i].lineRenderer.endColor = currentEndColor;
		}
	}
	
	private void EnableAllLasers ()
	{
		for (int i = 0; i < pointLasers.Count; i++)
		{
			// Only lasers whose enabled flag is set are switched on. A laser flagged false is
			// never turned on here.
			if (pointLasers[i].enabled && !pointLasers[i].lineRenderer.enabled)
			{
				pointLasers[i].lineRenderer.enabled = true;	
			}
		}
		
		for (int i = 0; i < planeLasers.Count; i++)
		{
			if (planeLasers[i].enabled && !planeLasers[i].lineRenderer.enabled)
			{
				planeLasers[i].lineRenderer.enabled = true;	
			}
		}
	}
	
	private void DisableAllLasers ()
	{
		for (int i = 0; i < pointLasers.Count; i++)
		{
			// Turns off every active renderer, whatever its enabled flag.
			if (pointLasers[i].lineRenderer.enabled)
			{
				pointLasers[i].lineRenderer.SafeDisable();
			}
		}
		
		for (int i = 0; i < planeLasers.Count; i++)
		{
			if (planeLasers[i].lineRenderer.enabled)
			{
				planeLasers[i].lineRenderer.SafeDisable();
			}
		}
	}
	
	private PointLaser GetPointLaserWithId (int id)
	{
		for (int i = 0; i < pointLasers.Count; i++)
		{
			if (pointLasers[i].id == id)
			{
				return pointLasers[i];
			}
		}
		// A missing id logs an error and returns null.
		Debug.LogError("No point laser with id " + id + " found");
		return null;
	}
	
	private PlaneLaser GetPlaneLaserWithId (int id)
	{
		for (int i = 0; i < planeLasers.Count; i++)
		{
			if (planeLasers[i].id == id)
			{
				return planeLasers[i];
			}
		}
		Debug.LogError("No plane laser with id " + id + " found");
		return null;
	}
	
	private void SetBaseColors ()
	{
		currentStartColor = startBaseColor;
		currentEndColor = endBaseColor;
		
		// The renderers get the end color at full opacity, but only in play mode.
		if (Application.isPlaying)
		{
			Color opaqueColor = endBaseColor;
			opaqueColor.a = 1f;
			
			renderers.SetColor(opaqueColor);
		}
	}
	
	public void LookAt (Transform transform)
	{
		// Sets the head constraint's target and speed, and enables the constraint.
		currentTarget = transform;
		head.target = currentTarget;
		head.speed = lookAtSpeed;
		head.noTargetMode = UnityConstraints.NO_TARGET_OPTIONS.IGNORE;
		head.enabled = true;
	}
	
	public void StopLooking ()
	{
		// Clears only the head's target. currentTarget stays set, and the head constraint stays
		// enabled.
		head.target = null;
	}
	
	public void SetRGB (Color color)
	{
		Color startColor = color;
		Color endColor = color;
		// The current alphas are kept, so a fade in progress is not interrupted. Only the RGB
		// changes.
		startColor.a = currentStartColor.a;
		endColor.a = currentEndColor.a;
		
		currentStartColor = startColor;
		currentEndColor = endColor;
		
		color.a = 1f;
		renderers.SetColor(color);
	}
	
	public void StartScan ()
	{
		isHidden = false;
		// Resetting the time to 1 un-hides the lasers, as long as hideAtTimeToShoot is below 1.
		SetTime(1f);
		
		if (animator.gameObject.activeInHierarchy)
		{
			animator.SetBool(AnimatorHash.Scan, true);
			animator.SetBool(AnimatorHash.Wide, false);
		}
	}
	
	public void StopScan ()
	{
		// While hidden, the plane lasers fade out on the following frames, for as long as Update
		// keeps running.
		isHidden = true;
		
		if (animator.IsHealthy())
		{
			animator.SetBool(AnimatorHash.Scan, false);
			animator.SetBool(AnimatorHash.Wide, false);
		}
	}
	
	public void StartWideScan ()
	{
		isHidden = false;
		SetTime(1f);
		if (animator.gameObject.activeInHierarchy)
		{
			animator.SetBool(AnimatorHash.Scan, false);
			animator.SetBool(AnimatorHash.Wide, true);
		}
	}
	
	public void SetTime (float timeToShoot)
	{
		if (animator.gameObject.activeInHierarchy)
		{
			animator.SetFloat(AnimatorHash.TimeToShootNormalized, timeToShoot);
		}
		
		// Example: with hideAtTimeToShoot at 0.3, SetTime(0.5) shows the lasers and SetTime(0.3)
		// hides them.
		if (timeToShoot <= hideAtTimeToShoot)
		{
			isHidden = true;
		}
		else
		{
			isHidden = false;
		}
	}
}
