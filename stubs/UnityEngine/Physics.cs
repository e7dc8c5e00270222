// Stand-in for Unity's 2D/3D physics queries: Collider2D boxes hit by Physics2D.Raycast; no 3D colliders exist.
using System;

namespace UnityEngine {
    public class Collider2D : Behaviour {
        // Box size and centre offset in local units (scaled by the transform's lossy scale).
        public Vector2 size { get; set; } = Vector2.one;
        public Vector2 offset { get; set; } = Vector2.zero;

        internal bool Contains(Vector2 p) {
            Vector3 s = transform.lossyScale;
            Vector2 c = (Vector2)transform.position + new Vector2(offset.x * s.x, offset.y * s.y);
            float hw = Math.Abs(size.x * s.x) / 2f, hh = Math.Abs(size.y * s.y) / 2f;
            return p.x >= c.x - hw && p.x <= c.x + hw && p.y >= c.y - hh && p.y <= c.y + hh;
        }
    }

    public struct RaycastHit2D {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }

        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public static class Physics2D {
        // Returns the first enabled collider on the ray (origin first), nearest the camera when several overlap.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance) {
            float len = direction.magnitude;
            int steps = len == 0f || distance <= 0f ? 0 : (int)Math.Min(1000, Math.Ceiling(distance * 10f));
            for (int i = 0; i <= steps; i++) {
                Vector2 p = steps == 0 ? origin : origin + direction / len * (distance * i / steps);
                Collider2D best = null;
                foreach (Object o in EngineLoop.FindAll(typeof(Collider2D))) {
                    Collider2D c = (Collider2D)o;
                    if (!c.enabled || !c.Contains(p)) continue;
                    if (best == null || c.transform.position.z <= best.transform.position.z) best = c;
                }
                if (best != null) return new RaycastHit2D { collider = best, point = p };
            }
            return new RaycastHit2D();
        }
    }

    public struct Ray {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit { }

    public static class Physics {
        // The project has no 3D colliders, so a 3D ray never hits anything.
        public static bool Raycast(Ray ray, out RaycastHit hit) {
            hit = new RaycastHit();
            return false;
        }
    }
}
