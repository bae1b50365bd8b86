// Part of the engine stand-in (stubs/UnityEngine): a plain replacement for the Unity engine, not the engine.
// Layout buttons stack down their area, as wide as it and as tall as their MaxHeight (20 without one).
using System.Linq;

namespace UnityEngine
{
    public sealed class GUILayoutOption
    {
        internal float maxHeight;
    }

    public static class GUILayout
    {
        static Rect area;
        static float next;

        public static void BeginArea(Rect screenRect) { area = screenRect; next = screenRect.y; }
        public static void EndArea() { }
        public static void BeginVertical() { }
        public static void EndVertical() { }
        public static void Space(float pixels) { next += pixels; }
        public static GUILayoutOption MaxHeight(float maxHeight) { return new GUILayoutOption { maxHeight = maxHeight }; }

        // True in the frame in which the mouse went down inside it (GUI y counts down from the top).
        public static bool Button(string text, params GUILayoutOption[] options)
        {
            Rect button = new Rect(area.x, next, area.width, options.Select(o => o.maxHeight).DefaultIfEmpty(20).Last());
            next += button.height;
            return Input.mouseDown && button.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
        }
    }
}
