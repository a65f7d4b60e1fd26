// Stand-in for the Unity engine, not the engine: what its player loop does for a scene, kept to
// the few calls that the console table and the tests need in its place.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Host
    {
        private static readonly List<IEnumerator> _running = new List<IEnumerator>();

        internal static string Pressed;

        /// <summary>
        /// Each button that the last GUI pass drew, with whether it was enabled.
        /// </summary>
        public static readonly List<(string Label, bool Enabled)> DrawnButtons = new List<(string Label, bool Enabled)>();

        /// <summary>
        /// True while any coroutine is still running.
        /// </summary>
        public static bool IsRunning
        {
            get { return _running.Count > 0; }
        }

        /// <summary>
        /// Presses the button with that label on the next GUI pass.
        /// </summary>
        public static void Press(string label)
        {
            Pressed = label;
        }

        /// <summary>
        /// One frame, in the engine's order: a step of each running coroutine, then OnGUI on each
        /// active GameObject, which sees what the steps did.
        /// </summary>
        public static void RunFrame()
        {
            foreach (IEnumerator routine in _running.ToArray())
            {
                if (!routine.MoveNext())
                {
                    _running.Remove(routine);
                }
            }
            DrawnButtons.Clear();
            foreach (GameObject gameObject in GameObject.Scene.ToArray())
            {
                if (gameObject.activeSelf)
                {
                    gameObject.SendMessage("OnGUI", SendMessageOptions.DontRequireReceiver);
                }
            }
            Pressed = null;
        }

        internal static void Start(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                _running.Add(routine);
            }
        }
    }
}
