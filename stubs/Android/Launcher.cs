// Stand-in for the Android host's part of starting an app: it loads the app's Android assembly,
// creates the activity marked MainLauncher, runs its OnCreate on the main thread and then that
// thread's loop until the app quits.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.App;
using Android.Content;
using Android.OS;

namespace Android
{
    public static class Launcher
    {
        public static void Main(string[] args)
        {
            Start(Assembly.LoadFrom(Path.GetFullPath(args[0])));
            Looper.MainLooper.Join();
        }

        /// <summary>
        /// Starts the app as the device does and returns its activity once OnCreate has run.
        /// </summary>
        public static Activity Start(Assembly app)
        {
            // The device's runtime answers blocking HTTP calls without waiting on pool threads;
            // here they do, so the pool starts large enough for the app's 254-address scan.
            ThreadPool.SetMinThreads(300, 300);
            Context.AppAssembly = app;
            Context.AppFolder = Path.GetDirectoryName(app.Location);
            var activityType = app.GetTypes().Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            var looper = Looper.PrepareMainLooper();
            Activity activity = null;
            using (var created = new ManualResetEventSlim())
            {
                looper.Post(() =>
                {
                    try
                    {
                        activity = (Activity)Activator.CreateInstance(activityType);
                        activity.PerformCreate(new Bundle());
                    }
                    finally
                    {
                        created.Set();
                    }
                });
                created.Wait();
            }
            return activity;
        }
    }
}
