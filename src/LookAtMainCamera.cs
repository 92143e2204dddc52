/*
 * Rotates this object toward the main camera, or away from it when inverse is set, each frame
 * while visible, or once through InstantLookAt.
 */
using UnityEngine;

public class LookAtMainCamera : MonoBehaviour 
{
	private Transform tf;
	public bool onlyAlignYAxis;
	public bool inverse;

	private void Awake()
	{
		tf = transform;
	}

	private void Update()
	{
		if(uteGLOBAL3dMapEditor.isEditorRunning){enabled=false;return;}

		if (!Singleton<MainCamera>.Exists) return;

		if (Singleton<MainCamera>.Instance.Cam && this)
		{
            // Objects outside the camera's view keep their current rotation.
            if (!Singleton<MainCamera>.Instance.Cam.IsObjectInFrustrum(tf, 0.1f))
                return;

			Vector3 dif = Singleton<MainCamera>.Instance.Cam.transform.position - tf.position;
			// Flattening the direction keeps the object upright, so it turns only about the
			// vertical axis.
			if(onlyAlignYAxis) dif.y=0;
			// A zero direction, such as the camera straight overhead with onlyAlignYAxis set,
			// gives no usable look rotation, so the rotation stays unchanged.
			if(Mathm.Approx(dif,ValueHash.Vector3Zero)) return;
			if(inverse) tf.rotation = Quaternion.LookRotation(-dif);
			else tf.rotation = Quaternion.LookRotation(dif);
		}
	}

	public void InstantLookAt()
	{
		// Unlike Update, this skips the frustum and map editor checks.
		if (!Singleton<MainCamera>.ExistsNoSearch) return;

		if (Singleton<MainCamera>.Instance.Cam && this)
		{
			Vector3 dif = Singleton<MainCamera>.Instance.Cam.transform.position - tf.position;
			if(onlyAlignYAxis) dif.y=0;
			if(Mathm.Approx(dif,ValueHash.Vector3Zero)) return;
			if(inverse) tf.rotation = Quaternion.LookRotation(-dif);
			else tf.rotation = Quaternion.LookRotation(dif);
		}
	}
}
