// Stand-in for the Unity engine: the UI components the menus use, keeping what is set on them.
// Not the engine; see README.md.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}
