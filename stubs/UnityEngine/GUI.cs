// Stand-in for Unity's immediate-mode GUI and Gizmos: they record what is drawn; the Player presses buttons.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUI
    {
        static List<string> drawing = new List<string>();
        static string pressed;

        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;

        // What OnGUI drew in the last frame, one "label: X" or "button: X" a line.
        public static List<string> drawn { get; private set; } = new List<string>();

        internal static void Reset()
        {
            drawing = new List<string>();
            drawn = new List<string>();
            pressed = null;
        }

        // The button with this text answers true the next time it is drawn.
        public static void Press(string text)
        {
            pressed = text;
        }

        internal static void BeginFrame()
        {
            drawn = drawing;
            drawing = new List<string>();
        }

        internal static void Record(string kind, string text)
        {
            drawing.Add(kind + ": " + text);
        }

        internal static bool Clicked(string text)
        {
            Record("button", text);
            if (pressed != null && pressed == text)
            {
                pressed = null;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Unity answers true when the user clicks inside position; here position is ignored, and
        /// only a prior Press with the same text makes it true, and only once.
        /// </summary>
        public static bool Button(Rect position, string text)
        {
            return Clicked(text);
        }
    }

    public sealed class GUILayoutOption
    {
    }

    public static class GUILayout
    {
        public static bool Button(string text, params GUILayoutOption[] options)
        {
            return GUI.Clicked(text);
        }

        public static void Label(string text, params GUILayoutOption[] options)
        {
            GUI.Record("label", text);
        }

        public static bool Toggle(bool value, string text, params GUILayoutOption[] options)
        {
            // To click this toggle, pass Press the text followed by " [x]" or " [ ]" for the
            // current value, the form it is recorded in; Unity shows only the plain text.
            return GUI.Clicked(text + (value ? " [x]" : " [ ]")) ? !value : value;
        }

        /// <summary>
        /// Unity adds this much space to the layout; here this call and the Begin/End group calls
        /// below do nothing.
        /// </summary>
        public static void Space(float pixels)
        {
        }

        public static void BeginVertical(params GUILayoutOption[] options)
        {
        }

        public static void BeginVertical(string style, params GUILayoutOption[] options)
        {
        }

        public static void EndVertical()
        {
        }

        public static void BeginHorizontal(params GUILayoutOption[] options)
        {
        }

        public static void EndHorizontal()
        {
        }

        public static Vector2 BeginScrollView(Vector2 scrollPosition, bool alwaysShowHorizontal, bool alwaysShowVertical, params GUILayoutOption[] options)
        {
            return scrollPosition;
        }

        public static void EndScrollView()
        {
        }

        public static GUILayoutOption MaxWidth(float maxWidth)
        {
            return new GUILayoutOption();
        }
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
        public static List<string> drawn { get; } = new List<string>();

        static void Record(string what)
        {
            drawn.Add(what + " " + color);
        }

        public static void DrawSphere(Vector3 center, float radius)
        {
            Record("sphere " + matrix.MultiplyPoint3x4(center) + " r=" + radius);
        }

        public static void DrawWireSphere(Vector3 center, float radius)
        {
            Record("wire sphere " + matrix.MultiplyPoint3x4(center) + " r=" + radius);
        }

        public static void DrawCube(Vector3 center, Vector3 size)
        {
            Record("cube " + matrix.MultiplyPoint3x4(center) + " size=" + size);
        }

        public static void DrawWireCube(Vector3 center, Vector3 size)
        {
            Record("wire cube " + matrix.MultiplyPoint3x4(center) + " size=" + size);
        }

        public static void DrawLine(Vector3 from, Vector3 to)
        {
            Record("line " + matrix.MultiplyPoint3x4(from) + " " + matrix.MultiplyPoint3x4(to));
        }

        public static void DrawFrustum(Vector3 center, float fov, float maxRange, float minRange, float aspect)
        {
            Record("frustum " + matrix.MultiplyPoint3x4(center) + " fov=" + fov);
        }
    }
}
