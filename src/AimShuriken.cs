/*
 * Draws an aim line from this object either to a locked target or to where a forward raycast ends,
 * and exposes the resulting shot direction and target to whatever fires. Each Update asks the
 * AimManager singleton for a target within maxAngleToTarget. The visible end eases toward the
 * chosen point in unscaled time. The line is drawn straight, or as a quadratic Bezier curve when
 * curveAim is on and a target is locked, and that drawing also sets Direction. Finding or losing a
 * target swaps the idle and locked animations on this object and on a pooled crosshair, which
 * OnEnable claims once and then keeps.
 */
using UnityEngine;

public class AimShuriken : MonoBehaviour, IHideable, IFireDirection, IFireTarget{
	Transform tf;
	LineRenderer lineRenderer;
	/// <summary>
	/// Smoothed end of the line; it trails the real aim point and is reset to this object's
	/// position in OnEnable, so the line grows out from here.
	/// </summary>
	Vector3 endPosition;

	CrosshairAimShuriken crosshairAimShuriken;
	Aimable lastAimable;
	Aimable aimable;

	[Header("Settings")]
	public float maxAimLength;
	public float maxAngleToTarget;
	public LayerMask rayCastMask;
	public float snapSpeed;
	[Tooltip ("textures/meter")]
	public float xTiling = 1f;
	/// <summary>
	/// Cached 1/xTiling, set in Awake, so SetTiling can multiply; an xTiling of 2 gives 0.5, so a 6
	/// m line tiles 3 times.
	/// </summary>
	float xTilingReciprodual;
	public bool curveAim;
	/// <summary>
	/// Range that the normalized target angle is mapped into to get the sideways bulge of the
	/// curved line.
	/// </summary>
	public MinMax curvature;
	public int segments = 10;

	Animation legacyAnimation;

	[Header("Animations")]
	public AnimationClip idleAimShuriken;
	public AnimationClip lockedAimShuriken;
	[Range(1, 20)]public float animationSpeed;

	[ShowOnly]public float yTiling;
	[ShowOnly]public float xOffset;
	[ShowOnly]public float yOffset;

	[Header("Controlled by animation")]
	public Color startColor = Color.magenta;
	public Color endColor = Color.magenta;
	/// <summary>
	/// Records which of the two animations was last started, so they are only switched when the
	/// lock state changes.
	/// </summary>
	bool isIdleAnim;
	int waitForFramesCnt;
	/// <summary>
	/// Number of Updates after enabling before the line and crosshair are shown; with 2 they appear
	/// on the third Update, after the end has already begun easing.
	/// </summary>
	public int waitForFrames = 2;

	Material material;

	Vector3 shootDirection;

	/// <summary>
	/// Vector from the first to the second drawn point; it is not normalized, so its length depends
	/// on distance and segment count.
	/// </summary>
	public Vector3 Direction {
		get {
			return shootDirection;
		}
	}

	/// <summary>
	/// Transform of the currently locked aimable, or null while nothing is locked.
	/// </summary>
	public Transform target {
		get {
				return aimable != null ? aimable.Tf : null;
		}
	}

	void Awake() {
		tf = transform;
		lineRenderer = GetComponent<LineRenderer>();
		legacyAnimation = GetComponent<Animation>();
		// The clips are looked up by name in the Animation component, so both must be added to it.
		legacyAnimation[idleAimShuriken.name].speed = animationSpeed;
		legacyAnimation[lockedAimShuriken.name].speed = animationSpeed;

		material = lineRenderer.sharedMaterial;

		xTilingReciprodual = 1f / xTiling;

	}
	void OnEnable() {
		// The crosshair is claimed from the pool only on the first enable and kept afterwards;
		// OnDisable only disables it.
		if (crosshairAimShuriken == null) {
			crosshairAimShuriken = Singleton<EffectsPool>.Instance.Claim<CrosshairAimShuriken>();
		}

		endPosition = tf.position;

		crosshairAimShuriken.SetPosition(endPosition);

		isIdleAnim = true;

		legacyAnimation.Play(idleAimShuriken.name);
		crosshairAimShuriken.SetIdleState();

		waitForFramesCnt = 0;
	}
	// Update is called once per frame
	void Update() {

		Vector3 realEndPosition;


		Ray ray = new Ray();
		float angleToAimable;

		// The out angle to the target is kept to scale the curve later.
		aimable = Singleton<AimManager>.Instance.GetTarget(tf, maxAngleToTarget, out angleToAimable, rayCastMask);

		if (aimable != null) {
			realEndPosition = aimable.Position;

			// Going from idle to locked plays the lock sound; retargeting from one aimable
			// straight to another only replays the sound.
			if (isIdleAnim) {
				legacyAnimation.Play(lockedAimShuriken.name);
				crosshairAimShuriken.SetActiveState();
				Singleton<UIAudioManager>.Instance.PlayLockAim();
				isIdleAnim = false;

			}
			else if (aimable != lastAimable) {
				Singleton<UIAudioManager>.Instance.PlayLockAim();
			}
		}
		else {
			// Zeroed because no target was found; the curved path is only drawn with a target, so
			// the straight line is used here.
			angleToAimable = 0f;

			if (!isIdleAnim) {
				// The lose-aim sound plays only while the locked animation is still running.
				if (legacyAnimation.isPlaying) {
					Singleton<UIAudioManager>.Instance.PlayLoseAim();
				}
				
				legacyAnimation.Play(idleAimShuriken.name);
				crosshairAimShuriken.SetIdleState();
				isIdleAnim = true;
			}

			ray.origin = tf.position;
			ray.direction = tf.forward;
			realEndPosition = CheckCollisionAgainstWorld(ray);
		}

		// Flattens the aim point to this object's height so the line stays level.
		realEndPosition.y = tf.position.y;

		if (waitForFramesCnt < waitForFrames) {
			waitForFramesCnt++;
		}
		else if (waitForFramesCnt == waitForFrames) {
			lineRenderer.enabled = true;
			crosshairAimShuriken.enabled = true;
			waitForFramesCnt++;
		}

		// The step is capped at snapSpeed times unscaled delta, e.g. 20 at 0.05 s moves at most 1
		// unit, and unscaled time keeps it moving when time scale is changed.
		endPosition = Vector3.MoveTowards(endPosition, realEndPosition, snapSpeed * Time.unscaledDeltaTime);

		crosshairAimShuriken.SetPosition(endPosition);

		SetLineRendererPositions(tf.position, endPosition, angleToAimable, aimable != null && curveAim);
		// Tiling uses only the horizontal length of the line.
		SetTiling(Mathm.XZPlane(tf.position - endPosition).magnitude);
		SetColors();

		lastAimable = aimable;
	}
	void OnDisable() {
		legacyAnimation.Stop();

		lineRenderer.enabled = false;
		if (crosshairAimShuriken != null) {
			crosshairAimShuriken.enabled = false;
		}

		// Clearing both makes the first target after re-enabling count as new.
		aimable = null;
		lastAimable = null;

		isIdleAnim = false;
	}

	/// <summary>
	/// Writes the line points and sets shootDirection; the curve case bends the line sideways by an
	/// amount growing with the target angle.
	/// </summary>
	void SetLineRendererPositions(Vector3 startPosition, Vector3 endPosition, float angle, bool useCurveAim) {

		if (useCurveAim) {
			lineRenderer.numPositions = segments + 1;

			// Forces the curve flat at the start height.
			endPosition.y = startPosition.y;

			Vector3 center = Vector3.Lerp(startPosition, endPosition, 0.5f); //center between start and target

			// Rotating the center-to-end direction 90° about up gives the horizontal perpendicular
			// the curve bulges along.
			Vector3 normal = Quaternion.AngleAxis(90f, ValueHash.Vector3Up)
										* (endPosition - center).normalized; //normal

			// Example: an angle of 15 with maxAngleToTarget 30 gives 0.5, which Mathm.DeNormalize
			// turns into a bulge distance using the curvature range.
			float normalizedAngle = angle / maxAngleToTarget;
			float depthCurveValue = Mathm.DeNormalize(normalizedAngle, curvature);

			// Flips the bulge to the other side when the end lies to the right of this transform.
			switch (tf.TargetLocationLeftRight(endPosition)) {
				case Position.Left:
					break;
				case Position.Right:
					normal = -normal;
					break;
			}

			Vector3 depthCurve = center + normal * depthCurveValue;

			// Direction is the first segment of the curve, from t = 0 to t = 1/segments, so shots
			// leave along the curve's start rather than straight at the target.
			shootDirection = Mathm.QuadraticBezier(startPosition, depthCurve, endPosition, 1f / segments)
												- Mathm.QuadraticBezier(startPosition, depthCurve, endPosition, 0f / segments);

			// Writes segments + 1 points with t running from 0 to 1 inclusive.
			for (int i = 0; i <= segments; i++) {

				Vector3 lerpPosition = Mathm.QuadraticBezier(startPosition, depthCurve, endPosition, (float)i / (float)segments);
				lineRenderer.SetPosition(i, lerpPosition);
			}
		}
		else {
			lineRenderer.numPositions = 2;
			lineRenderer.SetPosition(0, startPosition);
			lineRenderer.SetPosition(1, endPosition);

			shootDirection = (endPosition - startPosition);
		}
	}
	/// <summary>
	/// Returns the first hit within maxAimLength, trigger colliders included, or the point
	/// maxAimLength straight ahead when nothing is hit.
	/// </summary>
	Vector3 CheckCollisionAgainstWorld(Ray ray) {
		RaycastHit hit;
		Vector3 endPosition;

		if (Physics.Raycast(ray, out hit, maxAimLength, rayCastMask, QueryTriggerInteraction.Collide)) {
			endPosition = hit.point;
		}
		else {
			endPosition = tf.position + tf.forward * maxAimLength;
		}

		return endPosition;
	}

	void Disable() {
		// The check on this skips the call once the component has been destroyed.
		if (this) {
			enabled = false;
		}
	}

	void SetTiling(float length) {
		float xTiling = length * xTilingReciprodual;
 		// The material is the shared one, so these scale and offset changes apply to every
 		// renderer using it.
 		material.mainTextureScale = new Vector2(xTiling, yTiling);
		material.mainTextureOffset = new Vector2(xOffset, yOffset);

	}

	void SetColors() {
		lineRenderer.startColor = startColor;
		lineRenderer.endColor = endColor;
	}
	#region IHidable

	public void Show() {

		enabled = true;
	}

	public void Hide() {
		enabled = false;
	}

	#endregion
}
