// Stand-in for Unity's immediate-mode GUI: GUI, GUILayout, GUIStyle (labels recorded; buttons and sliders return what the host set).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public sealed class GUILayoutOption
    {
        internal GUILayoutOption()
        {
        }
    }

    public static class GUI
    {
        public delegate void WindowFunction(int id);

        internal static readonly List<string> labels = new List<string>();
        internal static readonly HashSet<string> pressedButtons = new HashSet<string>();
        internal static float? sliderValue;

        static GUI()
        {
            Host.OnUpdate += labels.Clear;
            Host.OnReset += () =>
            {
                labels.Clear();
                pressedButtons.Clear();
                sliderValue = null;
            };
        }

        public static void Label(Rect position, string text)
        {
            labels.Add(text);
        }

        public static void Label(Rect position, string text, GUIStyle style)
        {
            labels.Add(text);
        }

        /// <summary>
        /// Returns the host-set sliderValue, clamped to the range, instead of user input.
        /// </summary>
        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
        {
            float v = sliderValue ?? value;
            return Math.Max(Math.Min(leftValue, rightValue), Math.Min(Math.Max(leftValue, rightValue), v));
        }

        public static void DragWindow()
        {
        }
    }

    public static class GUILayout
    {
        public static Rect Window(int id, Rect screenRect, GUI.WindowFunction func, string text)
        {
            func(id);
            return screenRect;
        }

        public static void BeginVertical(params GUILayoutOption[] options)
        {
        }

        public static void EndVertical()
        {
        }

        public static void Label(string text, params GUILayoutOption[] options)
        {
            GUI.labels.Add(text);
        }

        /// <summary>
        /// Returns true whenever the host has put this exact text in pressedButtons, not on a click
        /// as in Unity.
        /// </summary>
        public static bool Button(string text, params GUILayoutOption[] options)
        {
            return GUI.pressedButtons.Contains(text);
        }

        public static GUILayoutOption MinWidth(float minWidth)
        {
            return new GUILayoutOption();
        }
    }
}
