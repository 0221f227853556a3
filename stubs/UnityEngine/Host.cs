// Stand-in only, with no Unity counterpart: the engine's frame loop, the input of the next frame
// and the text screen that GUILayout draws to, all driven by the host (the example or a test).
using System.Collections.Generic;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>The live behaviours, in the order they were added.</summary>
        public static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();

        /// <summary>Keys pressed (GetKeyDown) and held (GetKey) in the next frame.</summary>
        public static readonly HashSet<KeyCode> KeysDown = new HashSet<KeyCode>();
        public static readonly HashSet<KeyCode> KeysHeld = new HashSet<KeyCode>();

        /// <summary>The text of the control clicked in the next frame.</summary>
        public static string Click;

        /// <summary>In the next frame, the slider under a label starting with SlideLabel takes SlideValue.</summary>
        public static string SlideLabel;
        public static float SlideValue;

        /// <summary>What the last frame drew, a line a control.</summary>
        public static string Screen = string.Empty;

        internal static bool horizontal;
        internal static string lastLabel = string.Empty;
        private static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        private static StringBuilder screen = new StringBuilder();
        private static string line;

        /// <summary>Runs one frame: Start once for new behaviours, then Update, then OnGUI.</summary>
        public static void Frame()
        {
            screen = new StringBuilder();
            foreach (MonoBehaviour behaviour in Behaviours.ToArray())
            {
                if (started.Add(behaviour))
                {
                    Call(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in Behaviours.ToArray())
            {
                Call(behaviour, "Update");
            }
            foreach (MonoBehaviour behaviour in Behaviours.ToArray())
            {
                Call(behaviour, "OnGUI");
            }
            EndLine();
            Screen = screen.ToString();
            KeysDown.Clear();
            KeysHeld.Clear();
            Click = null;
            SlideLabel = null;
        }

        private static void Call(MonoBehaviour behaviour, string message)
        {
            MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
            {
                method.Invoke(behaviour, null);
            }
        }

        internal static void Draw(string text)
        {
            line = line == null ? text : line + " " + text;
            if (!horizontal)
            {
                EndLine();
            }
        }

        internal static void EndLine()
        {
            if (line != null)
            {
                screen.AppendLine(line);
            }
            line = null;
        }
    }
}
