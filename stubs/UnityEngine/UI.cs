// Stand-in for the Unity engine's UI (UnityEngine.UI): the components keep what the scripts set; nothing is drawn.
namespace UnityEngine.UI
{
    public class UIBehaviour : MonoBehaviour { }

    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class RawImage : Graphic { }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable { }

    public class ScrollRect : UIBehaviour
    {
        public RectTransform content;
    }

    public class GridLayoutGroup : UIBehaviour { }

    public class LayoutElement : UIBehaviour { }
}
