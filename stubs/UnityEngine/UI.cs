// Stand-in for Unity's uGUI components (UnityEngine.UI): they keep what is set on them.
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour { public Color color = Color.white; }
    public class Text : Graphic { public string text = ""; }
    public class Image : Graphic { }
}
