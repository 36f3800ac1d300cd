// Stands in for the Android host (Mono.Android: Android.OS, Android.Runtime, Android.Util): the main thread's message
// loop, the API level (setting ANDROID_API_LEVEL, default 33), the process, and the log (written to standard error).
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace Android.OS
{
    public class Bundle : Java.Lang.Object
    {
    }

    public enum BuildVersionCodes
    {
        N = 24,
        Q = 29,
        S = 31,
        Tiramisu = 33
    }

    public static class Build
    {
        public static class VERSION
        {
            public static BuildVersionCodes SdkInt
            {
                get { return (BuildVersionCodes)int.Parse(Environment.GetEnvironmentVariable("ANDROID_API_LEVEL") ?? "33"); }
            }
        }
    }

    public static class Process
    {
        public static int MyPid()
        {
            return Environment.ProcessId;
        }

        public static void KillProcess(int pid)
        {
            if (pid != Environment.ProcessId) return;
            Console.WriteLine("[host] process killed");
            Environment.Exit(0);
        }
    }

    /// <summary>
    /// The main thread's message loop: actions posted to it run one after another on the thread that called Loop.
    /// That thread's SynchronizationContext posts here, so awaits in UI code come back to the main thread.
    /// </summary>
    public sealed class Looper
    {
        private readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        private int running;
        private DateTime lastDone = DateTime.UtcNow;

        private Looper()
        {
        }

        public static Looper MainLooper { get; private set; }

        internal Thread Thread { get; private set; }

        /// <summary>Makes the calling thread the main thread.</summary>
        public static void PrepareMainLooper()
        {
            MainLooper = new Looper { Thread = Thread.CurrentThread };
            SynchronizationContext.SetSynchronizationContext(new LooperSynchronizationContext(MainLooper));
        }

        /// <summary>Runs posted actions until Quit. An exception escaping one ends the app, as on Android.</summary>
        public static void Loop()
        {
            foreach (Action action in MainLooper.queue.GetConsumingEnumerable())
            {
                Interlocked.Increment(ref MainLooper.running);
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    Console.WriteLine("[host] the app stopped: " + e);
                    Environment.Exit(1);
                }
                MainLooper.lastDone = DateTime.UtcNow;
                Interlocked.Decrement(ref MainLooper.running);
            }
        }

        public void Post(Action action)
        {
            if (!queue.IsAddingCompleted) queue.Add(action);
        }

        public void Quit()
        {
            queue.CompleteAdding();
        }

        /// <summary>True when nothing is queued or running and nothing ran for <paramref name="quiet"/>.</summary>
        public bool IsIdle(TimeSpan quiet)
        {
            return queue.Count == 0 && running == 0 && DateTime.UtcNow - lastDone >= quiet;
        }

        public bool IsQuit
        {
            get { return queue.IsCompleted; }
        }

        private sealed class LooperSynchronizationContext : SynchronizationContext
        {
            private readonly Looper looper;

            public LooperSynchronizationContext(Looper looper)
            {
                this.looper = looper;
            }

            public override void Post(SendOrPostCallback d, object state)
            {
                looper.Post(() => d(state));
            }

            public override void Send(SendOrPostCallback d, object state)
            {
                if (Thread.CurrentThread == looper.Thread)
                {
                    d(state);
                    return;
                }
                using (ManualResetEventSlim done = new ManualResetEventSlim())
                {
                    looper.Post(() =>
                    {
                        try
                        {
                            d(state);
                        }
                        finally
                        {
                            done.Set();
                        }
                    });
                    done.Wait();
                }
            }

            public override SynchronizationContext CreateCopy()
            {
                return this;
            }
        }
    }
}

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        /// <summary>The app's resource ids are its Resource class's fields, already final here: nothing to update.</summary>
        public static void UpdateIdValues()
        {
        }
    }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute
    {
    }
}

namespace Android.Util
{
    public static class Log
    {
        public static void Info(string tag, string msg)
        {
            Console.Error.WriteLine("I/" + tag + ": " + msg);
        }
    }
}
