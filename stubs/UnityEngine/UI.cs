// Stands in for the Unity engine's UnityEngine.UI: Text and Image hold what the scripts set;
// nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour { }
}
