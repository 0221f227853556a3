// Stand-in for Unity's immediate-mode GUI (GUI, GUILayout, GUISkin, GUIStyle): each control is
// drawn as text on the host's screen (Host.cs), and the control that the host names is the one
// clicked. Not the mod.
using System;
using System.Linq;

namespace UnityEngine
{
    public class GUILayoutOption
    {
    }

    public class GUIStyleState
    {
        public Texture2D background;
    }

    public class GUIStyle
    {
        public GUIStyle()
        {
        }

        public GUIStyle(GUIStyle other)
        {
            normal.background = other.normal.background;
            onNormal.background = other.onNormal.background;
        }

        public GUIStyleState normal = new GUIStyleState();
        public GUIStyleState onNormal = new GUIStyleState();
    }

    public class GUISkin
    {
        public GUIStyle box = new GUIStyle();
        public GUIStyle window = new GUIStyle();
        public GUIStyle label = new GUIStyle();
    }

    public static class GUI
    {
        public delegate void WindowFunction(int id);

        public static GUISkin skin = new GUISkin();

        public static void DragWindow()
        {
        }
    }

    public static class GUILayout
    {
        /// <summary>
        /// Draws a title line and runs func once, where Unity calls it for each GUI event. The rect
        /// comes back unchanged, and DragWindow does nothing, so windows never move.
        /// </summary>
        public static Rect Window(int id, Rect screenRect, GUI.WindowFunction func, string text, GUIStyle style, params GUILayoutOption[] options)
        {
            Host.Draw("== " + text + " ==");
            func(id);
            return screenRect;
        }

        public static void Space(float pixels)
        {
        }

        public static void FlexibleSpace()
        {
        }

        public static GUILayoutOption ExpandWidth(bool expand)
        {
            return new GUILayoutOption();
        }

        public static void BeginVertical(GUIStyle style, params GUILayoutOption[] options)
        {
        }

        public static void EndVertical()
        {
        }

        public static void BeginHorizontal(params GUILayoutOption[] options)
        {
            Host.horizontal = true;
        }

        public static void EndHorizontal()
        {
            Host.horizontal = false;
            Host.EndLine();
        }

        public static int Toolbar(int selected, string[] texts, params GUILayoutOption[] options)
        {
            int clicked = Array.IndexOf(texts, Host.Click);
            if (clicked >= 0)
            {
                selected = clicked;
            }
            Host.Draw(string.Join(" ", texts.Select((text, i) => i == selected ? "*" + text + "*" : text)));
            return selected;
        }

        public static bool Toggle(bool value, string text, params GUILayoutOption[] options)
        {
            if (Host.Click == text)
            {
                value = !value;
            }
            Host.Draw((value ? "[x] " : "[ ] ") + text);
            return value;
        }

        /// <summary>
        /// True whenever the host's click equals the text, so unlike Unity, two buttons with the
        /// same label both fire in one frame.
        /// </summary>
        public static bool Button(string text, params GUILayoutOption[] options)
        {
            Host.Draw("[" + text + "]");
            return Host.Click == text;
        }

        public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options)
        {
            return Button(text, options);
        }

        public static void Label(string text, params GUILayoutOption[] options)
        {
            Host.lastLabel = text;
            Host.Draw(text);
        }

        public static float HorizontalSlider(float value, float leftValue, float rightValue, params GUILayoutOption[] options)
        {
            if (Host.SlideLabel != null && Host.lastLabel.StartsWith(Host.SlideLabel))
            {
                value = Math.Max(leftValue, Math.Min(rightValue, Host.SlideValue));
            }
            Host.Draw(string.Format("<{0}> ({1}-{2})", value, leftValue, rightValue));
            return value;
        }
    }
}
