// Stand-in for the Facebook SDK's example menu base (Facebook.Unity.Example.MenuBase): draws the menu in OnGUI through GetGui, with its fields and buttons fed by the player's typed input.
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity.Example
{
    public abstract class MenuBase : MonoBehaviour
    {
        // Input waiting for the next OnGUI pass, keyed by label.
        static Dictionary<string, string> typed = new Dictionary<string, string>();
        static List<string> pressed = new List<string>();

        // The menu whose GetGui runs now, for GUILayout.Space.
        internal static MenuBase drawing;

        Dictionary<string, string> typedThisPass;
        List<string> pressedThisPass;
        List<string> lines = new List<string>();
        string shown = "";

        static MenuBase()
        {
            Engine.Resetting += () =>
            {
                typed.Clear();
                pressed.Clear();
                drawing = null;
            };
        }

        public static void TypeInto(string label, string text)
        {
            typed[Key(label)] = text;
        }

        public static void Press(string label)
        {
            pressed.Add(Key(label));
        }

        public string Describe()
        {
            return shown;
        }

        protected abstract void GetGui();

        protected void OnGUI()
        {
            typedThisPass = new Dictionary<string, string>(typed);
            pressedThisPass = new List<string>(pressed);
            typed.Clear();
            pressed.Clear();
            lines = new List<string>();

            drawing = this;
            GetGui();
            drawing = null;

            shown = string.Join("\n", lines);
        }

        protected void LabelAndTextField(string label, ref string text)
        {
            string value;
            if (typedThisPass.TryGetValue(Key(label), out value))
                text = value;
            lines.Add(label.Trim() + " [" + text + "]");
        }

        protected bool Button(string label)
        {
            lines.Add(label);
            return pressedThisPass.Remove(Key(label));
        }

        protected void HandleResult(IResult result)
        {
            if (!string.IsNullOrEmpty(result.Error))
                Debug.Log("Error Response:\n" + result.Error);
            else if (result.Cancelled)
                Debug.Log("Cancelled Response:\n" + result.RawResult);
            else
                Debug.Log("Success Response:\n" + result.RawResult);
        }

        internal void AddGap()
        {
            lines.Add("");
        }

        static string Key(string label)
        {
            return label.Trim().TrimEnd(':').Trim();
        }
    }
}
