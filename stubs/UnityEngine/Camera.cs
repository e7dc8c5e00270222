// Stand-in for Unity's UnityEngine.Camera: an orthographic screen<->world mapping (default: world = screen pixels).
namespace UnityEngine {
    public class Camera : Behaviour {
        static Camera mainCamera;

        // Half the screen height in world units; Screen.height / 2 means 1 unit = 1 pixel.
        public float orthographicSize { get; set; } = Screen.height / 2f;

        /// <summary>
        /// Creates a camera on first use; Unity's Camera.main returns an existing enabled camera
        /// tagged MainCamera, or null.
        /// </summary>
        public static Camera main {
            get {
                if (mainCamera == null) {
                    GameObject go = new GameObject("Main Camera");
                    Object.DontDestroyOnLoad(go);
                    go.transform.position = new Vector3(Screen.width / 2f, Screen.height / 2f, -10f);
                    mainCamera = go.AddComponent<Camera>();
                }
                return mainCamera;
            }
        }

        float UnitsPerPixel { get { return 2f * orthographicSize / Screen.height; } }

        public Vector3 ScreenToWorldPoint(Vector3 p) {
            Vector3 c = transform.position;
            float k = UnitsPerPixel;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * k, c.y + (p.y - Screen.height / 2f) * k, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p) {
            Vector3 c = transform.position;
            float k = UnitsPerPixel;
            return new Vector3((p.x - c.x) / k + Screen.width / 2f, (p.y - c.y) / k + Screen.height / 2f, p.z - c.z);
        }

        public Ray ScreenPointToRay(Vector3 p) {
            Vector3 origin = ScreenToWorldPoint(p);
            return new Ray(new Vector3(origin.x, origin.y, transform.position.z), Vector3.forward);
        }
    }
}
