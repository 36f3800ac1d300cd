// Stands in for Android itself starting and showing the phone app (the host example): it starts MainActivity as
// Android does (OnCreate, then OnResume, on the main thread's loop), shows the current page's texts with its
// controls numbered, and delivers the user's taps, typing, picks, dialog answers and back presses read from
// standard input (a script when piped; its end quits).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android.OS;
using Selrotra.Droid;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace AndroidHost
{
    public static class Program
    {
        private const string Help = "commands: show | tap <n> | type <n> <text> | pick <n> <index> | go <route> | back | "
            + "answer <yes|no|cancel|button text> | wait <seconds> | quit";

        private static MainActivity activity;

        /// <summary>Open alerts and action sheets, oldest first; the newest is on top and is answered first.</summary>
        private static readonly List<object> dialogs = new List<object>();

        public static int Main()
        {
            Looper.PrepareMainLooper();
            activity = new MainActivity();
            // The platform shows the app's alerts and action sheets as dialogs: here on standard output.
            MessagingCenter.Subscribe<Page, AlertArguments>(activity, Page.AlertSignalName, (page, args) => Looper.MainLooper.Post(() => Open(args)));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(activity, Page.ActionSheetSignalName, (page, args) => Looper.MainLooper.Post(() => Open(args)));
            Looper.MainLooper.Post(() =>
            {
                activity.PerformCreate(null);
                activity.PerformResume();
            });
            new Thread(ReadCommands) { IsBackground = true }.Start();
            Looper.Loop();
            Environment.Exit(0);
            return 0;
        }

        private static void ReadCommands()
        {
            Console.WriteLine(Help);
            WaitIdle();
            OnMainThread(Show);
            string line;
            while (!Looper.MainLooper.IsQuit && (line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0) continue;
                if (Console.IsInputRedirected) Console.WriteLine("> " + line);
                string[] words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
                if (words[0] == "quit") break;
                if (words[0] == "wait" && words.Length > 1 && double.TryParse(words[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out double seconds))
                {
                    Thread.Sleep(TimeSpan.FromSeconds(seconds));
                }
                else if (words[0] != "show")
                {
                    OnMainThread(() => Execute(words));
                }
                WaitIdle();
                OnMainThread(Show);
            }
            // Leaving the app: the activity is finished, which ends the main loop.
            OnMainThread(() => activity.Finish());
        }

        private static void Execute(string[] words)
        {
            string command = words[0];
            string argument = words.Length > 1 ? words[1] : null;
            string text = words.Length > 2 ? words[2] : "";
            if (command == "answer" && argument != null)
            {
                Answer((argument + " " + text).Trim());
            }
            else if (dialogs.Count > 0 && command != "back")
            {
                Console.WriteLine("a dialog is open: answer it first");
            }
            else if (command == "back")
            {
                if (dialogs.Count > 0) Answer(null);
                else activity.OnBackPressedDispatcher.OnBackPressed();
            }
            else if (command == "go" && argument != null)
            {
                Go(argument);
            }
            else if ((command == "tap" || command == "type" || command == "pick") && int.TryParse(argument, out int number)
                && Screen.Controls.TryGetValue(number, out Screen.Control control))
            {
                Action<string> action = command == "tap" ? control.Tap : command == "type" ? control.Type : control.Pick;
                if (action == null) Console.WriteLine("cannot " + command + " [" + number + "]");
                else if (!control.Element.IsEnabled) Console.WriteLine("[" + number + "] is disabled");
                else action(text);
            }
            else
            {
                Console.WriteLine(Help);
            }
        }

        private static async void Go(string route)
        {
            try
            {
                await Shell.Current.GoToAsync(route);
            }
            catch (Exception e)
            {
                Console.WriteLine("cannot go to " + route + ": " + e.Message);
            }
        }

        private static void Open(object dialog)
        {
            dialogs.Add(dialog);
            Console.WriteLine(Screen.Describe(dialog));
        }

        /// <summary>Answers the top dialog: by a button's text, yes/ok (accept), no/cancel, or an action's index; null dismisses it.</summary>
        private static void Answer(string answer)
        {
            if (dialogs.Count == 0)
            {
                Console.WriteLine("no dialog is open");
                return;
            }
            object dialog = dialogs[dialogs.Count - 1];
            bool Is(string button) => button != null && string.Equals(button, answer, StringComparison.OrdinalIgnoreCase);
            bool yes = answer == "yes" || answer == "ok";
            bool no = answer == null || answer == "no" || answer == "cancel";
            if (dialog is AlertArguments alert)
            {
                if (alert.Accept != null && (yes || Is(alert.Accept))) Close(dialog, () => alert.SetResult(true));
                else if (no || Is(alert.Cancel) || alert.Accept == null) Close(dialog, () => alert.SetResult(false));
                else Console.WriteLine("answer " + alert.Accept + " or " + alert.Cancel);
                return;
            }
            ActionSheetArguments sheet = (ActionSheetArguments)dialog;
            List<string> buttons = sheet.Buttons.ToList();
            string picked = answer == null ? null
                : int.TryParse(answer, out int index) && index >= 0 && index < buttons.Count ? buttons[index]
                : buttons.FirstOrDefault(Is) ?? (Is(sheet.Destruction) ? sheet.Destruction : no || Is(sheet.Cancel) ? sheet.Cancel : "");
            if (picked == "") Console.WriteLine("answer one of: " + string.Join(" | ", buttons));
            else Close(dialog, () => sheet.SetResult(picked));
        }

        private static void Close(object dialog, Action setResult)
        {
            dialogs.Remove(dialog);
            setResult();
        }

        private static void Show()
        {
            Screen.Show(activity);
            // The dialog on top, the one answered next, first.
            foreach (object dialog in Enumerable.Reverse(dialogs)) Console.WriteLine(Screen.Describe(dialog));
        }

        /// <summary>Runs on the main thread and waits for it (or for the app to end).</summary>
        private static void OnMainThread(Action action)
        {
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                Looper.MainLooper.Post(() =>
                {
                    try
                    {
                        action();
                    }
                    finally
                    {
                        done.Set();
                    }
                });
                while (!done.Wait(100) && !Looper.MainLooper.IsQuit)
                {
                }
            }
        }

        /// <summary>Lets the app finish what a command started: until the main thread was idle for half a second (at most 10 s).</summary>
        private static void WaitIdle()
        {
            DateTime until = DateTime.UtcNow.AddSeconds(10);
            while (DateTime.UtcNow < until && !Looper.MainLooper.IsIdle(TimeSpan.FromMilliseconds(500)))
            {
                Thread.Sleep(50);
            }
        }
    }
}
