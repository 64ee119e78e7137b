using UnityEngine;

namespace com.almetor.core
{
    /// <summary>
    /// Calls a method after a delay on the game clock, from anywhere, a command included: the waiting
    /// is done by a DelayInvokeRunner on a hidden GameObject of its own.
    /// </summary>
    public class DelayInvoke
    {
        private static DelayInvokeRunner runner;

        /// <summary>
        /// Calls invokee after time seconds. name keys the call: a new call under the same name
        /// replaces one still waiting ("music" from two commands starts only the last track).
        /// </summary>
        public static void call(Invokee invokee, float time, string name)
        {
            // Unity's null: also true once the runner's object has been destroyed.
            if (runner == null)
            {
                GameObject go = new GameObject("DelayInvoke");
                go.hideFlags = HideFlags.HideAndDontSave;
                Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<DelayInvokeRunner>();
            }
            runner.add(invokee, time, name);
        }
    }
}
