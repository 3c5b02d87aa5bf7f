// Stand-in for the Unity engine's UI (not Unity's code): the parts of UnityEngine.UI that the game
// reads and writes. Nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Slider : Behaviour
    {
        public float value;
    }
}
