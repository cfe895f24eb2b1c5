// Engine stand-in (not Unity): the base of everything that lives in the scene or is loaded as an asset.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        // A destroyed object compares equal to null, as the scripts expect.
        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b))
            {
                return IsNull(a) && IsNull(b);
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && IsNull(this);
        }

        public override int GetHashCode()
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }

        public override string ToString()
        {
            return name;
        }

        /// <summary>
        /// Carried out at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            Host.Destroy(obj);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Instantiate(original, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            // Only a GameObject original works here: any other Object, such as a component, fails
            // this cast with an InvalidCastException. Unity instead clones the component's whole
            // GameObject and returns the copied component.
            return (T)(Object)Host.Clone((GameObject)(Object)original, parent);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Host.Live())
            {
                foreach (Component c in go.components)
                {
                    if (c is T t && go.activeInHierarchy)
                    {
                        return t;
                    }
                }
            }
            return null;
        }
    }
}
