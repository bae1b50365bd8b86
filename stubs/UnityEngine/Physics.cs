// Part of the engine stand-in (stubs/UnityEngine): a plain replacement for the Unity engine, not the engine.
// Colliders, rays, rigidbodies and the camera: no gravity, no collisions.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        // Distance along the ray (origin, unit direction) to where it enters the collider, or -1.
        internal virtual float Hit(Vector3 origin, Vector3 direction) { return -1; }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        // Centred on its object's position; a ray that starts inside does not hit it.
        internal override float Hit(Vector3 origin, Vector3 direction)
        {
            Vector3 toCentre = transform.position - origin;
            float along = Vector3.Dot(toCentre, direction);
            float outside = toCentre.sqrMagnitude - radius * radius;
            float discriminant = along * along - outside;
            if (outside < 0 || along < 0 || discriminant < 0) return -1;
            return along - (float)Math.Sqrt(discriminant);
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;

        // Velocity grows by force times the frame time; the frame loop moves the body by its velocity.
        public void AddForce(Vector3 force) { velocity += force * Time.deltaTime; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
        public override string ToString() { return value.ToString(); }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask)
        {
            return Raycast(ray.origin, ray.direction, out hit, distance, layerMask);
        }

        // The nearest active collider that the ray meets within distance, on a layer in the mask.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int layerMask)
        {
            hit = new RaycastHit();
            direction = direction.normalized;
            foreach (Collider c in (Collider[])Object.FindObjectsOfType(typeof(Collider)))
            {
                float d = c.Hit(origin, direction);
                if (d >= 0 && d <= distance && (layerMask & 1 << c.gameObject.layer) != 0 && (hit.collider == null || d < hit.distance))
                    hit = new RaycastHit { collider = c, distance = d };
            }
            return hit.collider != null;
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        // The active camera tagged MainCamera.
        public static Camera main
        {
            get { return ((Camera[])FindObjectsOfType(typeof(Camera))).FirstOrDefault(c => c.gameObject.tag == "MainCamera"); }
        }

        public static Camera mainCamera { get { return main; } }

        // The direction, in camera space with z 1, through a pixel counted from the bottom left.
        Vector3 PixelDirection(Vector3 pixel)
        {
            float tan = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            return new Vector3((pixel.x / Screen.width * 2 - 1) * tan * Screen.width / Screen.height, (pixel.y / Screen.height * 2 - 1) * tan, 1);
        }

        public Ray ScreenPointToRay(Vector3 pixel) { return new Ray(transform.position, transform.rotation * PixelDirection(pixel)); }

        // The point point.z in front of the camera along that pixel's ray.
        public Vector3 ScreenToWorldPoint(Vector3 point) { return transform.position + transform.rotation * (PixelDirection(point) * point.z); }
    }
}
