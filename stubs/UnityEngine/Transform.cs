// Stand-in for the Unity engine: the hierarchy, with world positions and rotations over the parent's.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keeps a parent and child hierarchy with world values built on the parent's. World position
    /// is the parent's position plus localPosition, ignoring the parent's rotation and scale,
    /// unlike Unity, which applies both.
    /// </summary>
    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Transform parent { get; private set; }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        public Vector3 up { get { return rotation * new Vector3(0, 1, 0); } }
        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform p)
        {
            Vector3 world_position = position;
            Quaternion world_rotation = rotation;
            attach(p);
            position = world_position;
            rotation = world_rotation;
        }

        //Moves under p, keeping the local values
        internal void attach(Transform p)
        {
            detach();
            parent = p;
            if (p == null) GameObject.roots.Add(gameObject);
            else p.children.Add(this);
        }

        internal void detach()
        {
            if (parent == null) GameObject.roots.Remove(gameObject);
            else parent.children.Remove(this);
        }

        public void SetSiblingIndex(int index)
        {
            if (parent == null) return;
            parent.children.Remove(this);
            parent.children.Insert(System.Math.Clamp(index, 0, parent.children.Count), this);
        }
    }

    public class RectTransform : Transform
    {
    }
}
