/*
 * Test helpers: each test starts from an empty database, no settings file, no logs and a new ISOS
 * folder; the message boxes that the program shows are answered and their texts kept.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SunlightParalleObservation.Base;
using SunlightParalleObservation.Tool;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SunlightParalleObservation.Tests
{
    static class Station
    {
        /// <summary>The program's run directory: the runner is started from the output folder.</summary>
        public static readonly string RunDirectory = Application.StartupPath;
        public static string IsosRoot;

        public static void Reset(int model)
        {
            Setting.setRunDirectoryPath = RunDirectory;
            SQLite_.ExecuteNonQuery(SQLite_.GetConnectionString(), "delete from Sunlight");
            foreach (string folder in new[] { "Log", "dataset" })
                if (Directory.Exists(Path.Combine(RunDirectory, folder)))
                    Directory.Delete(Path.Combine(RunDirectory, folder), true);
            Directory.CreateDirectory(Path.Combine(RunDirectory, "dataset"));
            File.Delete(Path.Combine(RunDirectory, "Config", "Setting.xml"));
            IsosRoot = Path.Combine(Path.GetTempPath(), "isos-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(IsosRoot);
            Setting.setStationID = "54511";
            Setting.setLongitude = 116.28f;
            Setting.setLatitude = 39.57f;
            Setting.setStationHight = 31.3f;
            Setting.setBaroceptorHight = 32.5f;
            Setting.setISOSRootPath = IsosRoot;
            Setting.setModel = model;
        }

        /// <summary>Writes ISOS files into IsosRoot with the stand-in in stubs/.</summary>
        public static void WriteIsosFiles(string arguments)
        {
            ProcessStartInfo info = new ProcessStartInfo("python3", string.Format("\"{0}\" \"{1}\" 54511 {2}", Path.Combine(RunDirectory, "make_isos.py"), IsosRoot, arguments));
            info.UseShellExecute = false;
            using (Process process = Process.Start(info))
            {
                process.WaitForExit();
                Assert.Equal(0, process.ExitCode);
            }
        }

        /// <summary>
        /// Runs the action and answers each message box it shows with the next button text given
        /// ("OK" when none is left, the first button where the box has no such one); returns the
        /// messages in order.
        /// </summary>
        public static List<string> Answer(Action action, params string[] answers)
        {
            List<string> texts = new List<string>();
            HashSet<Form> answered = new HashSet<Form>();
            Timer timer = new Timer();
            timer.Interval = 100;
            timer.Tick += (sender, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (form.GetType().Name != "MessageBoxForm" || !form.Visible || !answered.Add(form))
                        continue;
                    string answer = texts.Count < answers.Length ? answers[texts.Count] : "OK";
                    texts.Add((string)Field(form, "msgbox_text"));
                    Button[] buttons = ((Button[])Field(form, "buttons")).Where(b => b != null).ToArray();
                    (buttons.FirstOrDefault(b => b.Text == answer) ?? buttons[0]).PerformClick();
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Stop();
                timer.Dispose();
            }
            return texts;
        }

        /// <summary>Runs the action with the thread's culture set to the one named.</summary>
        public static void InCulture(string name, Action action)
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo(name);
            try
            {
                action();
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        private static object Field(object target, string name)
        {
            return target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        public static string RunLog()
        {
            return File.ReadAllText(Path.Combine(RunDirectory, "Log", "Run", DateTime.Now.ToString("yyyyMM"), "Run_" + DateTime.Now.ToString("yyyyMMdd") + ".log"));
        }

        public static List<Sunlight> Day(DateTime date, DataBase<List<Sunlight>>.Model model)
        {
            return DataBase<List<Sunlight>>.GetSunlight(date, DataBase<List<Sunlight>>.Duration.Day, model);
        }
    }
}
