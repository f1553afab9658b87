// Stand-in for TextMesh Pro (TMPro): a text label whose rendered width is computed from its text.
using UnityEngine;

namespace TMPro
{
    public enum HorizontalAlignmentOptions
    {
        Left = 0x1, Center = 0x2, Right = 0x4
    }

    public enum TextAlignmentOptions
    {
        Left = 0x201, Center = 0x202, Right = 0x204
    }

    public class TextMeshProUGUI : UnityEngine.EventSystems.UIBehaviour
    {
        public string text = "";
        public Color color = Color.black;
        public TextAlignmentOptions alignment = TextAlignmentOptions.Left;
        public float fontSize = 36;

        public Vector2 GetRenderedValues(bool onlyVisibleCharacters) => new Vector2(text.Length * fontSize * 0.5f, fontSize);
    }
}
