// Stand-in part of U3D.Threading.Tasks: the runner that gives ContinueInMainThreadWith its main
// thread. A plain stand-in: one hidden object, made on first use, whose Update each frame calls the
// continuations of the tasks that have ended.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace U3D.Threading.Tasks
{
    public class MainThreadRunner : MonoBehaviour
    {
        private struct Pending
        {
            public Task task;
            public Action<Task> continuation;
        }

        private static readonly object gate = new object();
        private static readonly List<Pending> pending = new List<Pending>();
        private static MainThreadRunner runner;

        /// <summary>
        /// Queues a continuation and makes the runner object if there is none (or it was
        /// destroyed).
        /// </summary>
        internal static void Add(Task task, Action<Task> continuation)
        {
            lock (gate)
            {
                pending.Add(new Pending { task = task, continuation = continuation });
            }
            if (runner == null)
            {
                GameObject go = new GameObject("U3D.Threading.MainThreadRunner");
                // Kept out of hierarchy listings: the object is the library's, not the scene's.
                go.hideFlags = HideFlags.HideInHierarchy;
                runner = go.AddComponent<MainThreadRunner>();
            }
        }

        internal static List<Task> PendingTasks()
        {
            List<Task> tasks = new List<Task>();
            lock (gate)
            {
                foreach (Pending p in pending)
                {
                    tasks.Add(p.task);
                }
            }
            return tasks;
        }

        private void Update()
        {
            // The frame loop waits for the work, as the engine does for a WWW, so answers arrive at
            // the same frame however fast the simulated clock runs.
            Task.WaitPending(10000);
            List<Pending> ready = new List<Pending>();
            lock (gate)
            {
                for (int i = 0; i < pending.Count; i++)
                {
                    if (pending[i].task.HasEnded)
                    {
                        ready.Add(pending[i]);
                        pending.RemoveAt(i);
                        i--;
                    }
                }
            }
            // Called in the order the continuations were queued; one that throws is logged and the
            // rest still run.
            foreach (Pending p in ready)
            {
                try
                {
                    p.continuation(p.task);
                }
                catch (Exception e)
                {
                    Debug.LogError("Task continuation failed: " + e);
                }
            }
        }
    }
}
