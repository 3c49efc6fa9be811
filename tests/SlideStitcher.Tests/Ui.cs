using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Selvivex.SlideStitcher.Tests
{
    /// <summary>
    /// Runs the program's windows as a user would: the tests run with their own HOME (README), start
    /// from an empty registry and slide folder, and answer modal boxes from a timer.
    /// </summary>
    internal static class Ui
    {
        internal static string Home => Environment.GetFolderPath(Environment.SpecialFolder.Personal);

        internal static string MySlides => Path.Combine(Home, "My Slides");

        /// <summary>
        /// Forgets every start before: the registry keys and the default slide folder.
        /// </summary>
        internal static void Clean()
        {
            // What is deleted here is the program's state in HOME: only a HOME of the tests' own.
            Assert.StartsWith(Path.GetTempPath(), Home);
            Registry.Close();
            foreach (var key in new[] { Constants.RegInfo.RegistryPath, Constants.RegInfo.RegistryPathDup })
            {
                Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(key, false);
            }

            if (Directory.Exists(MySlides))
            {
                Directory.Delete(MySlides, true);
            }
        }

        /// <summary>
        /// Starts the main window, closing the trial box as a user would.
        /// </summary>
        internal static SlideStitcher Start(List<string> captions = null)
        {
            Answer(DialogResult.OK, captions);
            var window = new SlideStitcher();
            window.Show();
            Application.DoEvents();
            return window;
        }

        /// <summary>
        /// The next modal box is answered with result; its caption goes to captions.
        /// </summary>
        internal static void Answer(DialogResult result, List<string> captions = null)
        {
            OnModal(form =>
            {
                captions?.Add(form.Text);
                form.DialogResult = result;
                return true;
            });
        }

        /// <summary>
        /// Hands each open modal form to handle, from a timer, until handle returns true; after ten
        /// seconds the form is cancelled instead, so that a broken job fails rather than hangs.
        /// </summary>
        internal static void OnModal(Func<Form, bool> handle)
        {
            var timer = new Timer { Interval = 100 };
            var deadline = DateTime.Now.AddSeconds(10);
            timer.Tick += (sender, e) =>
            {
                timer.Stop();
                foreach (Form form in new ArrayList(Application.OpenForms))
                {
                    if (form.Modal && DateTime.Now > deadline)
                    {
                        form.DialogResult = DialogResult.Cancel;
                        return;
                    }

                    if (form.Modal && handle(form))
                    {
                        return;
                    }
                }

                timer.Start();
            };
            timer.Start();
        }

        /// <summary>
        /// Long enough for the folder watcher to see a change.
        /// </summary>
        internal const int WatcherDelay = 1500;

        /// <summary>
        /// Lets the window handle its messages, the folder watcher's events among them.
        /// </summary>
        internal static void Pump()
        {
            var end = DateTime.Now.AddMilliseconds(WatcherDelay);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        /// <summary>
        /// A deck for the PowerPoint stand-in: one slide a line, its design, a tab, its text.
        /// </summary>
        internal static string Deck(string folder, string name, string design, int slides)
        {
            Directory.CreateDirectory(folder);
            var path = Path.Combine(folder, name);
            var lines = new List<string>();
            for (var i = 1; i <= slides; i++)
            {
                lines.Add(design + "\t" + name + " " + i);
            }

            File.WriteAllLines(path, lines);
            return path;
        }

        internal static string[] Names(ListBox list)
        {
            var names = new List<string>();
            foreach (SlideListItem item in list.Items)
            {
                names.Add(item.Name);
            }

            return names.ToArray();
        }

        internal static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
        }

        internal static object Call(object target, string name, params object[] args)
        {
            return target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);
        }

        /// <summary>
        /// Calls a handler as a click does; the handlers read no event data.
        /// </summary>
        internal static void Click(object target, string handler)
        {
            Call(target, handler, target, null);
        }
    }
}
