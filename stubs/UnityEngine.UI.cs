// Stand-in for Unity's UI components (UnityEngine.UI): Text, Image and Button hold what the
// scripts set; nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public float fillAmount = 1f;
        public Color color = Color.white;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}
