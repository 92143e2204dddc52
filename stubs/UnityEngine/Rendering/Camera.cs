// Stand-in for Unity's UnityEngine.Camera: real orthographic and perspective projection for the
// screen, viewport and world conversions; Camera.main is the enabled camera tagged MainCamera.
namespace UnityEngine {
    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3 }

    public sealed class Camera : Behaviour {
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
        public bool orthographic;
        public float orthographicSize = 5f;
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public float depth;
        public Rect rect = new Rect(0f, 0f, 1f, 1f);

        public static Camera main {
            get {
                foreach (Object o in PlayerLoop.FindActive(typeof(Camera))) {
                    var c = (Camera)o;
                    if (c.isActiveAndEnabled && c.CompareTag("MainCamera")) return c;
                }
                return null;
            }
        }

        public int pixelWidth {
            get { return Mathf.RoundToInt(Screen.width * rect.width); }
        }

        public int pixelHeight {
            get { return Mathf.RoundToInt(Screen.height * rect.height); }
        }

        public float aspect {
            get { return pixelHeight == 0 ? 1f : (float)pixelWidth / pixelHeight; }
        }

        /// View space as Unity's: the camera looks down -Z, so the world's Z is flipped.
        public Matrix4x4 worldToCameraMatrix {
            get { return Matrix4x4.Scale(new Vector3(1f, 1f, -1f)) * Matrix4x4.TRS(transform.position, transform.rotation, Vector3.one).inverse; }
        }

        public Matrix4x4 projectionMatrix {
            get {
                if (orthographic) {
                    float h = orthographicSize, w = h * aspect;
                    return Matrix4x4.Ortho(-w, w, -h, h, nearClipPlane, farClipPlane);
                }
                return Matrix4x4.Perspective(fieldOfView, aspect, nearClipPlane, farClipPlane);
            }
        }

        public Vector3 WorldToViewportPoint(Vector3 position) {
            Vector3 view = worldToCameraMatrix.MultiplyPoint3x4(position);
            Vector4 clip = projectionMatrix * new Vector4(view.x, view.y, view.z, 1f);
            float w = Mathf.Abs(clip.w) < 1e-8f ? 1e-8f : clip.w;
            return new Vector3((clip.x / w + 1f) * 0.5f, (clip.y / w + 1f) * 0.5f, -view.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position) {
            Vector3 v = WorldToViewportPoint(position);
            // Unity's WorldToScreenPoint adds the pixel offset of the camera's rect. This stub
            // does not, so the result matches Unity only when rect starts at (0, 0).
            return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position) {
            Matrix4x4 inverse = (projectionMatrix * worldToCameraMatrix).inverse;
            float x = position.x * 2f - 1f, y = position.y * 2f - 1f;
            Vector3 near = inverse.MultiplyPoint(new Vector3(x, y, -1f));
            Vector3 far = inverse.MultiplyPoint(new Vector3(x, y, 1f));
            Vector3 forward = transform.forward;
            float dNear = Vector3.Dot(near - transform.position, forward);
            float dFar = Vector3.Dot(far - transform.position, forward);
            float t = Mathf.Approximately(dFar, dNear) ? 0f : (position.z - dNear) / (dFar - dNear);
            return Vector3.LerpUnclamped(near, far, t);
        }

        public Vector3 ScreenToViewportPoint(Vector3 position) {
            // This stub does not subtract the rect offset, unlike Unity, so it matches Unity only
            // for a camera whose rect starts at (0, 0).
            return new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z);
        }

        public Ray ViewportPointToRay(Vector3 position) {
            Vector3 near = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            Vector3 far = ViewportToWorldPoint(new Vector3(position.x, position.y, farClipPlane));
            return new Ray(near, far - near);
        }

        public Ray ScreenPointToRay(Vector3 position) {
            return ViewportPointToRay(ScreenToViewportPoint(position));
        }
    }
}
