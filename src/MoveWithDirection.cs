/*
 * Moves this object over the ground plane by a direction set through SetDirection, either one
 * direct step per frame or a SmoothDamp chase per axis when useSmoothTime is set, and pins its
 * height to SmoothFollow's Height.
 */
using UnityEngine;

[RequireComponent(typeof(SmoothFollow))]
public class MoveWithDirection : Singleton<MoveWithDirection> {
    private Transform tf;

    private SmoothFollow smoothFollow;
    private Vector3 direction;

    public float speed;
    public bool useSmoothTime;
    public float smoothTime;

    private float velocityX;
    private float velocityZ;

    void Awake () {
        tf = transform;
        smoothFollow = GetComponent<SmoothFollow>();
	}
	
	void LateUpdate () {
        if(direction == Vector3.zero) {
            return;
        }

        Vector3 newPosition = Vector3.zero;

        float factor;
        // Both axes nonzero means diagonal input, and 0.707 is about 1/√2, so (1,0,1) moves each
        // axis by 0.707 × speed and keeps the total step near speed.
        if(Mathf.Abs(direction.x) > 0.0001f && Mathf.Abs(direction.z) > 0.0001f) {
            factor = 0.707f;
        }
        else {
            factor = 1f;
        }

        if(!useSmoothTime) {
            newPosition.x = tf.position.x + direction.x * Time.deltaTime * speed * factor;
            newPosition.y = 1 * smoothFollow.Height;
            newPosition.z = tf.position.z + direction.z * Time.deltaTime * speed * factor;
        }
        else {
            // The target always sits speed × factor units ahead of the current position, so the
            // chase never settles while direction is nonzero.
            newPosition.x = Mathf.SmoothDamp(tf.position.x, tf.position.x + direction.x * speed * factor, ref velocityX, smoothTime);
            newPosition.y = 1 * smoothFollow.Height;
            newPosition.z = Mathf.SmoothDamp(tf.position.z, tf.position.z + direction.z * speed * factor, ref velocityZ, smoothTime);
        }

        tf.position = newPosition;
	}

    public void SetDirection(Vector3 direction) {
        this.direction = direction;
    }
}
