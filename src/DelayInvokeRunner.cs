using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace com.almetor.core
{
    /// <summary>
    /// Waits for DelayInvoke: one coroutine per call. Only the latest call of a name is made.
    /// </summary>
    public class DelayInvokeRunner : MonoBehaviour
    {
        private Dictionary<string, int> waiting = new Dictionary<string, int>();

        private int lastTicket;

        public void add(Invokee invokee, float time, string name)
        {
            string key = name ?? "";
            int ticket = ++lastTicket;
            waiting[key] = ticket;
            StartCoroutine(wait(invokee, time, key, ticket));
        }

        private IEnumerator wait(Invokee invokee, float time, string key, int ticket)
        {
            yield return new WaitForSeconds(time);
            int current;
            // A later call under the same name has taken this one's place.
            if (waiting.TryGetValue(key, out current) && current == ticket)
            {
                waiting.Remove(key);
                invokee();
            }
        }
    }
}
