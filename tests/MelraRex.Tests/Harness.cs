// Test helpers: the host with a copy of the sample presentation, a closer for the modal windows
// the add-in opens, and the trial's registry keys kept aside while a test runs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Extensibility;
using MelraRex;
using Microsoft.Office.Core;
using Microsoft.Win32;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;

namespace MelraRex.Tests
{
    public sealed class Host : IDisposable
    {
        public static readonly string Examples = Path.Combine(Path.GetDirectoryName(typeof(Host).Assembly.Location), "..", "examples");
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "melrarex-" + Guid.NewGuid().ToString("N"));
        public readonly PowerPoint.Application App = new PowerPoint.Application();
        public readonly Connect AddIn = new Connect();

        public Host(bool openSample = true)
        {
            Directory.CreateDirectory(Folder);
            foreach (string file in new[] { "Sample.ppt", "logo.png", "chime.mp3" })
                File.Copy(Path.Combine(Examples, file), Path.Combine(Folder, file));
            Environment.SetEnvironmentVariable("STANDIN_LOG", Path.Combine(Folder, "standin.log"));
            if (openSample)
                App.Presentations.Open(Path.Combine(Folder, "Sample.ppt"), MsoTriState.msoFalse, MsoTriState.msoFalse, MsoTriState.msoTrue);
            Array custom = new object[0];
            AddIn.OnConnection(App, ext_ConnectMode.ext_cm_Startup, AddIn, ref custom);
            AddIn.OnStartupComplete(ref custom);
        }

        /// <summary>Presses the add-in's convert button as a click in PowerPoint does.</summary>
        public void PressConvert()
        {
            ((CommandBarButton)App.CommandBars.FindControl(Tag: OfficeUI.ConvertTag)).Execute();
        }

        /// <summary>The lines the stand-ins wrote (SWFLib, shell32, the browser).</summary>
        public string[] Log
        {
            get { string log = Path.Combine(Folder, "standin.log"); return File.Exists(log) ? File.ReadAllLines(log) : new string[0]; }
        }

        /// <summary>Waits a little for the stand-ins that run as their own processes.</summary>
        public bool Logged(string line)
        {
            for (int i = 0; i < 50 && !Log.Contains(line); i++)
                System.Threading.Thread.Sleep(100);
            return Log.Contains(line);
        }

        public string PathOf(params string[] parts)
        {
            return Path.Combine(new[] { Folder }.Concat(parts).ToArray());
        }

        public void Dispose()
        {
            Array custom = new object[0];
            AddIn.OnDisconnection(ext_DisconnectMode.ext_dm_HostShutdown, ref custom);
            Environment.SetEnvironmentVariable("STANDIN_LOG", null);
            Directory.Delete(Folder, true);
        }
    }

    /// <summary>
    /// Handles every window the add-in shows modally: runs the action given for its type (after
    /// the window is up), records what it says, then closes it, so no test leaves one waiting.
    /// </summary>
    public sealed class Dialogs : IDisposable
    {
        private readonly Timer timer = new Timer();
        private readonly Dictionary<Type, Action<Form>> actions = new Dictionary<Type, Action<Form>>();
        private readonly HashSet<Form> handled = new HashSet<Form>();
        public readonly List<string> Seen = new List<string>();
        private Exception failure;

        public Dialogs()
        {
            timer.Interval = 50;
            timer.Tick += Tick;
            timer.Start();
        }

        public Dialogs On<T>(Action<T> action) where T : Form
        {
            actions[typeof(T)] = form => action((T)form);
            return this;
        }

        private void Tick(object sender, EventArgs e)
        {
            // Only the newest window is taken: one opened while another loads (the splash screen
            // or a message during the main window's Load) is handled before the one below it.
            Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && !(f is Progress));
            if (form != null && handled.Add(form))
            {
                Seen.Add(form.GetType().Name + ": " + form.Text + ": " + Says(form));
                Action<Form> action;
                actions.TryGetValue(form.GetType(), out action);
                // Run later from the window's own loop, so windows it opens get handled too.
                form.BeginInvoke((MethodInvoker)delegate
                {
                    try
                    {
                        if (action != null)
                            action(form);
                    }
                    catch (Exception ex)
                    {
                        failure = failure ?? ex;
                    }
                    if (!form.IsDisposed)
                        form.Close();
                });
            }
        }

        private static string Says(Form form)
        {
            FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            if (text != null)
                return (string)text.GetValue(form);
            return string.Join(" | ", All(form).OfType<Label>().Where(l => l.Visible).Select(l => l.Text));
        }

        private static IEnumerable<Control> All(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control grandChild in All(child))
                    yield return grandChild;
            }
        }

        public bool Saw(string text)
        {
            return Seen.Any(s => s.Contains(text));
        }

        public void Dispose()
        {
            timer.Stop();
            timer.Dispose();
            if (failure != null)
                throw new Exception("A window's action failed", failure);
        }
    }

    /// <summary>
    /// Keeps the registry keys of the trial and the registration aside and starts from none, as on
    /// a new machine; puts them back afterwards.
    /// </summary>
    public sealed class TrialState : IDisposable
    {
        public static readonly string[] Clsids =
        {
            "{5D7DEBC1-7B74-45b2-8684-B8B000EA3343}", "{DE45657D-90C5-4b45-9941-4A24C02A2EB5}", "{136B91EE-EF80-48e8-8A2B-6E4D997A13D8}",
            "{F13F92C5-5B2B-4a4e-8ABA-6C124A50DCE5}", "{D14669ED-8698-4cb2-B1E8-DBE5FAFE2088}", "{33B84F40-CC7F-4c23-9981-22DCEC5FA28D}",
            "{BAFD60E9-AFD6-4e00-84F3-AFE7E9AF7C7A}", "{731558A3-1CE0-4312-92FF-9FCCDB5F4001}", "{E0E98A57-B664-4fa7-895F-E445332440BC}",
            "{42678924-B573-4be0-A170-1DBD21BBB009}"
        };
        private static readonly string[] Keys = Clsids.Select(c => "CLSID\\" + c).Concat(new[] { "Software\\MelraRex" }).ToArray();
        private readonly Dictionary<string, Tree> saved = new Dictionary<string, Tree>();

        private class Tree
        {
            public Dictionary<string, object> Values = new Dictionary<string, object>();
            public Dictionary<string, Tree> Keys = new Dictionary<string, Tree>();
        }

        public TrialState()
        {
            foreach (string key in Keys)
            {
                using (RegistryKey k = Registry.ClassesRoot.OpenSubKey(key))
                    if (k != null)
                        saved[key] = Read(k);
            }
            Clear();
        }

        /// <summary>Writes a trial that started the given number of days ago.</summary>
        public static void StartedDaysAgo(int days)
        {
            DateTime start = DateTime.Now.AddDays(-days);
            string value = start.Hour + " " + start.Minute + " " + start.Second + " " + start.Day + " " + start.Month + " " + start.Year + " 7 ";
            object crypt = Activator.CreateInstance(typeof(Trial).Assembly.GetType("MelraRex.SampleEnDecryptStrings"));
            MethodInfo encrypt = crypt.GetType().GetMethod("encryptString");
            foreach (string clsid in Clsids)
            {
                using (RegistryKey k = Registry.ClassesRoot.CreateSubKey("CLSID\\" + clsid + "\\ProgID"))
                    k.SetValue("Value", encrypt.Invoke(crypt, new object[] { value, clsid }));
                Registry.ClassesRoot.CreateSubKey("CLSID\\" + clsid + "\\InProcServer32").Close();
            }
        }

        private static void Clear()
        {
            foreach (string key in Keys)
                Registry.ClassesRoot.DeleteSubKeyTree(key, false);
        }

        private static Tree Read(RegistryKey key)
        {
            Tree tree = new Tree();
            foreach (string name in key.GetValueNames())
                tree.Values[name] = key.GetValue(name);
            foreach (string name in key.GetSubKeyNames())
                using (RegistryKey sub = key.OpenSubKey(name))
                    tree.Keys[name] = Read(sub);
            return tree;
        }

        private static void Write(RegistryKey key, Tree tree)
        {
            foreach (KeyValuePair<string, object> value in tree.Values)
                key.SetValue(value.Key, value.Value);
            foreach (KeyValuePair<string, Tree> sub in tree.Keys)
                using (RegistryKey subKey = key.CreateSubKey(sub.Key))
                    Write(subKey, sub.Value);
        }

        public void Dispose()
        {
            Clear();
            foreach (KeyValuePair<string, Tree> key in saved)
                using (RegistryKey k = Registry.ClassesRoot.CreateSubKey(key.Key))
                    Write(k, key.Value);
        }
    }

    public static class FormExtensions
    {
        public static T Find<T>(this Control form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        /// <summary>Raises a control's event the way a user's click does, through its On... method.</summary>
        public static void Raise(this Control control, string onMethod, EventArgs args)
        {
            MethodInfo method = control.GetType().GetMethod(onMethod, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { args.GetType() }, null);
            method.Invoke(control, new object[] { args });
        }
    }
}
