// Stand-in for the Unity engine: colliders. There is no physics: no trigger or collision message
// is ever sent; the shapes only answer geometric questions.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;

        /// <summary>
        /// The point itself for a shape without extent.
        /// </summary>
        public virtual Vector3 ClosestPoint(Vector3 position) => position;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        /// <summary>
        /// The point of the box nearest to the position, worked out in the box's own space.
        /// </summary>
        public override Vector3 ClosestPoint(Vector3 position)
        {
            Vector3 local = transform.InverseTransformPoint(position) - center;
            Vector3 half = size / 2;
            local = new Vector3(Mathf.Clamp(local.x, -half.x, half.x), Mathf.Clamp(local.y, -half.y, half.y), Mathf.Clamp(local.z, -half.z, half.z));
            return transform.TransformPoint(local + center);
        }
    }

    public class CapsuleCollider : Collider
    {
    }
}
