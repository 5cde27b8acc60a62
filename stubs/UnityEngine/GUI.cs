// Stand-in for the Unity engine's immediate-mode GUI: nothing is drawn. Each control is recorded in
// Engine.Drawn with its rect in screen pixels (origin top left), and the host's click for the frame
// goes to the first Button or Toolbar cell that holds it.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    // There is no art: a style is only its name.
    public class GUIStyle
    {
        public string name { get; set; }

        public static implicit operator GUIStyle(string styleName) => new GUIStyle { name = styleName };
    }

    public class GUISkin : Object
    {
        public GUIStyle button => GetStyle("button");

        public GUIStyle GetStyle(string styleName)
        {
            return styleName;
        }
    }

    public class Control
    {
        public string kind, style, text;
        public Rect rect;

        // A Toolbar is cut into as many cells as it has images.
        internal bool Clicked(int cell, int cells)
        {
            var width = rect.width / cells;
            if (Engine.click is Vector2 point && new Rect(rect.x + cell * width, rect.y, width, rect.height).Contains(point))
            {
                Engine.click = null;
                return true;
            }
            return false;
        }

        public override string ToString()
        {
            return $"{kind} {style} \"{text?.Replace("\n", "\\n")}\" at {rect.x:0},{rect.y:0} size {rect.width:0}x{rect.height:0}";
        }
    }

    // What OnGUI is called for. The stand-in calls it once a frame, to draw and to take the click, so
    // each call is that frame's repaint.
    public enum EventType
    {
        Repaint
    }

    public class Event
    {
        public static Event current { get; } = new Event();
        public EventType type => EventType.Repaint;
    }

    public static class GUI
    {
        static readonly Stack<Vector2> origins = new Stack<Vector2>();
        static Vector2 origin;

        public static Color color { get; set; }
        public static GUISkin skin { get; set; }

        internal static void Reset()
        {
            origins.Clear();
            origin = Vector2.zero;
        }

        public static void BeginGroup(Rect position)
        {
            BeginGroup(position, "", null);
        }

        public static void BeginGroup(Rect position, GUIStyle style)
        {
            BeginGroup(position, "", style);
        }

        public static void BeginGroup(Rect position, string text, GUIStyle style)
        {
            if (style != null)
            {
                Record("Group", style, text, position);
            }
            origins.Push(origin);
            origin = new Vector2(origin.x + position.x, origin.y + position.y);
        }

        public static void EndGroup()
        {
            origin = origins.Pop();
        }

        public static void Box(Rect position, string text, GUIStyle style)
        {
            Record("Box", style, text, position);
        }

        public static void Label(Rect position, string text)
        {
            Label(position, text, "label");
        }

        public static void Label(Rect position, string text, GUIStyle style)
        {
            Record("Label", style, text, position);
        }

        public static bool Button(Rect position, string text, GUIStyle style)
        {
            return Record("Button", style, text, position).Clicked(0, 1);
        }

        public static int Toolbar(Rect position, int selected, Texture[] images, GUIStyle style)
        {
            var toolbar = Record("Toolbar", style, string.Join("|", images.Select(i => i.name)), position);
            for (int cell = 0; cell < images.Length; cell++)
            {
                if (toolbar.Clicked(cell, images.Length))
                {
                    return cell;
                }
            }
            return selected;
        }

        public static void DrawTexture(Rect position, Texture image)
        {
            Record("Texture", null, image.name, position);
        }

        static Control Record(string kind, GUIStyle style, string text, Rect position)
        {
            var control = new Control
            {
                kind = kind,
                style = style?.name,
                text = text,
                rect = new Rect(origin.x + position.x, origin.y + position.y, position.width, position.height)
            };
            Engine.Drawn.Add(control);
            return control;
        }
    }

    public static class GUILayout
    {
        public static void BeginArea(Rect screenRect, string text, GUIStyle style)
        {
            GUI.BeginGroup(screenRect, text, style);
        }

        public static void EndArea()
        {
            GUI.EndGroup();
        }
    }
}
