// Stand-in for the Unity engine: Camera projection (perspective and orthographic) from its transform; no rendering. Not the engine.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public float fieldOfView { get; set; } = 60f;
		float nearClipPlane => 0.3f;
		float aspect => (float)Screen.width / Screen.height;

		// Half the view's height at distance z ahead of the camera.
		float HalfHeight(float z) => orthographic ? orthographicSize : z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);

		// Viewport: (0,0) bottom left, (1,1) top right, z the distance along the camera's forward.
		public Vector3 WorldToViewportPoint(Vector3 position) {
			Vector3 q = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float h = HalfHeight(q.z);
			return new Vector3(0.5f + q.x / (2f * h * aspect), 0.5f + q.y / (2f * h), q.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position) {
			float h = HalfHeight(position.z);
			Vector3 q = new Vector3((position.x - 0.5f) * 2f * h * aspect, (position.y - 0.5f) * 2f * h, position.z);
			return transform.position + transform.rotation * q;
		}

		public Vector3 WorldToScreenPoint(Vector3 position) {
			Vector3 v = WorldToViewportPoint(position);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}

		public Vector3 ScreenToViewportPoint(Vector3 position) =>
			new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);

		// From the near plane: along forward (orthographic) or away from the camera (perspective).
		public Ray ScreenPointToRay(Vector3 position) {
			Vector3 v = ScreenToViewportPoint(position);
			Vector3 o = ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane));
			return new Ray(o, orthographic ? transform.forward : o - transform.position);
		}
	}
}
