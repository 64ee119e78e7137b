// Stand-in for U3D.Threading.Tasks (a Unity threading library): Task.Run on a worker thread,
// Wait, IsCompleted and ContinueInMainThreadWith. A plain stand-in written from the game's calls:
// the work runs on a .NET thread-pool task, and the continuation runs on the engine's frame loop,
// from the Update of a runner object (MainThreadRunner) that polls the finished tasks each frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace U3D.Threading.Tasks
{
    public class Task
    {
        private readonly System.Threading.Tasks.Task work;

        private Task(Action action)
        {
            work = System.Threading.Tasks.Task.Run(delegate
            {
                try
                {
                    action();
                }
                catch (NestedTaskFailedException)
                {
                    // The inner task has logged its own error already.
                    throw;
                }
                catch (Exception e)
                {
                    Debug.Log("Task failed: " + e);
                    throw;
                }
            });
        }

        /// <summary>
        /// Starts the action on a worker thread and returns at once.
        /// </summary>
        public static Task Run(Action action)
        {
            return new Task(action);
        }

        /// <summary>
        /// Blocks until the action has ended. If it threw, Wait throws too, so an outer task that
        /// waits on a failed inner one fails as well.
        /// </summary>
        public void Wait()
        {
            try
            {
                work.Wait();
            }
            catch (AggregateException e)
            {
                throw new NestedTaskFailedException(e.InnerException);
            }
        }

        /// <summary>
        /// True once the action has run to its end without throwing; false while it runs and
        /// after it threw.
        /// </summary>
        public bool IsCompleted
        {
            get { return work.Status == System.Threading.Tasks.TaskStatus.RanToCompletion; }
        }

        /// <summary>
        /// True once the action has ended, whether or not it threw.
        /// </summary>
        internal bool HasEnded
        {
            get { return work.IsCompleted; }
        }

        /// <summary>
        /// Calls continuation with this task on the main thread, in the first frame after the action
        /// has ended (also when it threw: the continuation then sees IsCompleted false). Must be
        /// called on the main thread.
        /// </summary>
        public void ContinueInMainThreadWith(Action<Task> continuation)
        {
            MainThreadRunner.Add(this, continuation);
        }

        /// <summary>
        /// For the host (the player or a test), not the game: blocks until every task that has a
        /// continuation waiting has ended, or the timeout passes, so the next frame runs those
        /// continuations. Returns false on timeout.
        /// </summary>
        public static bool WaitPending(int millisecondsTimeout)
        {
            List<System.Threading.Tasks.Task> pending = new List<System.Threading.Tasks.Task>();
            foreach (Task task in MainThreadRunner.PendingTasks())
            {
                pending.Add(task.work);
            }
            if (pending.Count == 0)
            {
                return true;
            }
            try
            {
                return System.Threading.Tasks.Task.WaitAll(pending.ToArray(), millisecondsTimeout);
            }
            catch (AggregateException)
            {
                // Failed tasks have ended too.
                return true;
            }
        }

        /// <summary>
        /// Carries the failure of a waited-on task out of Wait.
        /// </summary>
        private class NestedTaskFailedException : Exception
        {
            public NestedTaskFailedException(Exception inner) : base("a waited-on task failed", inner)
            {
            }
        }
    }
}
