// Engine stand-in (not Unity): position, scale and angles, each carrying only its parent's offset
// (no parent rotation or scale), and the children in sibling order.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 angles;

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Vector3 localEulerAngles
        {
            get { return angles; }
            set { angles = new Vector3(Degrees(value.x), Degrees(value.y), Degrees(value.z)); }
        }

        public Vector3 eulerAngles
        {
            get { return parentTransform == null ? angles : parentTransform.eulerAngles + angles; }
            set { localEulerAngles = parentTransform == null ? value : value - parentTransform.eulerAngles; }
        }

        static float Degrees(float angle)
        {
            angle %= 360;
            return angle < 0 ? angle + 360 : angle;
        }

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value); }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform parent)
        {
            SetParent(parent, true);
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 world = position;
            if (parentTransform != null)
            {
                parentTransform.children.Remove(this);
            }
            parentTransform = parent;
            if (parent != null)
            {
                parent.children.Add(this);
            }
            // Only the world position is kept; local angles and scale are left as they were, so
            // world angles change with the new parent. Unity's worldPositionStays also keeps world
            // rotation and scale.
            if (worldPositionStays)
            {
                position = world;
            }
            Host.Refresh(gameObject);
        }

        public void Translate(float x, float y, float z)
        {
            localPosition += new Vector3(x, y, z);
        }
    }

    public class RectTransform : Transform
    {
    }
}
