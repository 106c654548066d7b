// A plain stand-in for the Unity engine: vectors, box colliders, raycasts and an orthographic
// camera, with only the members that the project's scripts and its host call. Written from those
// callers; no physics engine beyond the ray tests.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static float Distance(Vector2 a, Vector2 b)
        {
            return MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 up => new Vector3(0f, 1f, 0f);
        public static Vector3 down => new Vector3(0f, -1f, 0f);
        public static Vector3 left => new Vector3(-1f, 0f, 0f);
        public static Vector3 right => new Vector3(1f, 0f, 0f);
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        public Transform transform;
    }

    // An axis-aligned box centred on its object's position
    public class BoxCollider : Component
    {
        public Vector3 size = new Vector3(1f, 1f, 1f);
    }

    public static class Physics
    {
        // Every live BoxCollider: added with its component, removed when its object is destroyed
        internal static readonly List<BoxCollider> colliders = new List<BoxCollider>();

        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity);
        }

        // The nearest box the ray enters within maxDistance; a box the ray starts inside is passed over
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            float length = MathF.Sqrt(direction.x * direction.x + direction.y * direction.y + direction.z * direction.z);
            float[] start = { origin.x, origin.y, origin.z };
            float[] step = { direction.x / length, direction.y / length, direction.z / length };
            float nearest = maxDistance;
            bool found = false;
            foreach(BoxCollider box in colliders)
            {
                Vector3 centre = box.transform.position;
                float[] middle = { centre.x, centre.y, centre.z };
                float[] half = { box.size.x / 2f, box.size.y / 2f, box.size.z / 2f };
                float enter = float.NegativeInfinity;
                float exit = float.PositiveInfinity;
                for(int axis = 0; axis < 3; axis++)
                {
                    float low = middle[axis] - half[axis];
                    float high = middle[axis] + half[axis];
                    if(step[axis] == 0f)
                    {
                        if(start[axis] < low || start[axis] > high)
                        {
                            exit = float.NegativeInfinity;
                        }
                        continue;
                    }
                    float first = (low - start[axis]) / step[axis];
                    float second = (high - start[axis]) / step[axis];
                    enter = MathF.Max(enter, MathF.Min(first, second));
                    exit = MathF.Min(exit, MathF.Max(first, second));
                }
                if(enter >= 0f && enter <= exit && enter <= nearest)
                {
                    nearest = enter;
                    hitInfo.transform = box.transform;
                    found = true;
                }
            }
            return found;
        }
    }

    // A plain orthographic camera looking along +z
    public class Camera : Component
    {
        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 camera = transform.position;
            return new Ray(new Vector3(camera.x + position.x, camera.y + position.y, camera.z), new Vector3(0f, 0f, 1f));
        }
    }
}
