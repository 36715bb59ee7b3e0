// A stand-in for the Unity engine (not Unity itself): the UI components and pointer events the scripts use.
namespace UnityEngine.UI
{
    using UnityEngine.EventSystems;

    public class Image : Behaviour
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class Text : Behaviour
    {
        public string text { get; set; }
        public int fontSize { get; set; } = 14;
        public Color color { get; set; } = Color.white;
    }

    public class Button : Behaviour
    {
    }

    /// <summary>
    /// The content rests at the centre between drags and follows the pointer while it drags.
    /// </summary>
    public class ScrollRect : MonoBehaviour
    {
        public RectTransform content;

        protected virtual void Start()
        {
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
            SetContentAnchoredPosition(eventData.position - eventData.pressPosition);
        }

        public virtual void OnEndDrag(PointerEventData eventData)
        {
            SetContentAnchoredPosition(Vector2.zero);
        }

        protected virtual void SetContentAnchoredPosition(Vector2 position)
        {
            content.anchoredPosition = position;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position { get; set; }
        public Vector2 pressPosition { get; set; }
    }
}

namespace UnityEngine.SceneManagement
{
    // Only here so that the namespace that the scripts name exists; they call nothing in it.
    static class SceneManager
    {
    }
}
