// Engine stand-in (not Unity): the UI components. Nothing is drawn; each keeps what the scripts set.
using UnityEngine.Events;

namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
        public bool blocksRaycasts = true;
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;

        /// <summary>
        /// The alpha that CrossFadeAlpha last asked for, kept apart from color.
        /// </summary>
        public float crossFadeAlpha { get; private set; } = 1;

        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            crossFadeAlpha = alpha;
        }
    }

    public class Image : Graphic
    {
        public Sprite sprite;

        public void SetNativeSize()
        {
        }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Selectable : MonoBehaviour
    {
        public enum Transition
        {
            None,
            ColorTint
        }

        public Transition transition = Transition.ColorTint;
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();
    }
}
