// Stand-in for Unity's UnityEngine.RectTransform, Rect and RectTransformUtility (headless; anchors at the parent's centre).
namespace UnityEngine {
    public sealed class RectTransform : Transform {
        public enum Axis { Horizontal, Vertical }

        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);

        internal RectTransform() { }

        public Vector2 anchoredPosition {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        public Vector3 anchoredPosition3D {
            get { return localPosition; }
            set { localPosition = value; }
        }

        public Rect rect {
            get { return new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y); }
        }

        // Upper-right corner relative to the anchor; setting it keeps the lower-left corner in place.
        public Vector2 offsetMax {
            get { return anchoredPosition + Vector2.Scale(sizeDelta, Vector2.one - pivot); }
            set {
                Vector2 min = anchoredPosition - Vector2.Scale(sizeDelta, pivot);
                sizeDelta = value - min;
                anchoredPosition = min + Vector2.Scale(sizeDelta, pivot);
            }
        }

        public void SetSizeWithCurrentAnchors(Axis axis, float size) {
            Vector2 s = sizeDelta;
            if (axis == Axis.Horizontal) s.x = size; else s.y = size;
            sizeDelta = s;
        }
    }

    public struct Rect {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height) {
            this.x = x; this.y = y; this.width = width; this.height = height;
        }
    }

    public static class RectTransformUtility {
        // Turns a screen point into the rect's local space, through the camera's screen-to-world mapping.
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint) {
            // Unity casts the camera ray onto the rect's plane and returns false when it misses.
            // This stub passes the screen point, at z 0, to cam.ScreenToWorldPoint and always
            // returns true.
            Vector3 world = cam != null ? cam.ScreenToWorldPoint(screenPoint) : (Vector3)screenPoint;
            localPoint = rect.InverseTransformPoint(world);
            return true;
        }
    }
}
