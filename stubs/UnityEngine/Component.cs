// Engine stand-in (not Unity): components and the scripts' base class, whose Awake, OnEnable,
// Start and Update the host calls (see Host).
namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public string tag
        {
            get { return gameObject.tag; }
            set { gameObject.tag = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }
    }

    /// <summary>
    /// Behaviour has no enabled flag here, so a script runs whenever its object is active.
    /// </summary>
    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool enabledInScene;
        internal bool started;

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }
}
