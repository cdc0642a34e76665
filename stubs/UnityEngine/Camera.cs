// Stand-in for the Unity engine: perspective cameras and the gaze ray against sphere colliders.
using System;

namespace UnityEngine
{
    /// <summary>
    /// A perspective camera looking along its own +z. Viewport x and y run from 0 at the bottom
    /// left to 1 at the top right; viewport z is the distance in front of the camera.
    /// </summary>
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public float aspect = 1;

        /// <summary>The enabled camera on an active object tagged MainCamera, or null once there is none.</summary>
        public static Camera main
        {
            get
            {
                foreach (var component in Engine.components)
                    if (component is Camera camera && camera.enabled && camera.gameObject.tag == "MainCamera" && camera.gameObject.activeInHierarchy)
                        return camera;
                return null;
            }
        }

        float HalfHeight(float distance) => (float)Math.Tan(fieldOfView * Math.PI / 360) * distance;

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float halfHeight = HalfHeight(local.z);
            return new Vector3(0.5f + local.x / (2 * halfHeight * aspect), 0.5f + local.y / (2 * halfHeight), local.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float halfHeight = HalfHeight(position.z);
            var local = new Vector3((position.x - 0.5f) * 2 * halfHeight * aspect, (position.y - 0.5f) * 2 * halfHeight, position.z);
            return transform.position + transform.rotation * local;
        }

        public Ray ViewportPointToRay(Vector3 position) => new Ray(transform.position, ViewportToWorldPoint(new Vector3(position.x, position.y, 1)) - transform.position);
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction / direction.magnitude;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public class Collider : Component
    {
    }

    /// <summary>A sphere of radius times the object's largest scale, about the object's position.</summary>
    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public static class Physics
    {
        /// <summary>The nearest sphere collider of an active object that the ray meets.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            float nearest = float.MaxValue;
            foreach (var component in Engine.components)
            {
                if (!(component is SphereCollider sphere) || !sphere.gameObject.activeInHierarchy)
                    continue;
                Vector3 scale = sphere.transform.lossyScale;
                float radius = sphere.radius * Math.Max(Math.Abs(scale.x), Math.Max(Math.Abs(scale.y), Math.Abs(scale.z)));
                Vector3 toCentre = sphere.transform.position - ray.origin;
                float along = Vector3.Dot(toCentre, ray.direction);
                float inside = radius * radius - (Vector3.Dot(toCentre, toCentre) - along * along);
                if (inside < 0)
                    continue;
                float distance = along - (float)Math.Sqrt(inside);
                if (distance < 0)
                    distance = along + (float)Math.Sqrt(inside);
                if (distance >= 0 && distance < nearest)
                {
                    nearest = distance;
                    hitInfo.collider = sphere;
                }
            }
            return hitInfo.collider != null;
        }
    }
}
