// Stand-in for Unity's immediate-mode GUI (GUI, GUIStyle) and the text enums TextAnchor and FontStyle (Unity engine): OnGUI code runs each frame, but nothing is drawn; the labels a behaviour's last OnGUI drew are kept.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

    public class GUIStyleState
    {
        public Color textColor = new Color(0f, 0f, 0f, 1f);
    }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public static class GUI
    {
        private static readonly Dictionary<Object, List<string>> labels = new Dictionary<Object, List<string>>();
        private static Object drawing;

        /// <summary>The engine loop starts a behaviour's OnGUI.</summary>
        internal static void Begin(Object owner)
        {
            drawing = owner;
            labels[owner] = new List<string>();
        }

        public static void Label(Rect position, string text, GUIStyle style) { if (drawing != null) labels[drawing].Add(text); }

        /// <summary>The labels that the behaviour's last OnGUI drew.</summary>
        public static List<string> LabelsOf(Object owner)
        {
            List<string> drawn;
            return labels.TryGetValue(owner, out drawn) ? drawn : new List<string>();
        }
    }
}
