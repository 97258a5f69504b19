using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace AutoMailer.Tests
{
    /// <summary>
    /// Runs test code on its own STA thread, reaches the program's private members, and answers
    /// the modal windows (dialogs and message boxes) a handler opens.
    /// </summary>
    static class Harness
    {
        public static string AppDir
        {
            get { return Path.GetDirectoryName(Application.ExecutablePath); }
        }

        /// <summary>Empties the folders the program keeps beside its exe.</summary>
        public static void CleanAppDir()
        {
            foreach (string dir in new[] { "settings", "Messages", "MailingList" })
            {
                string path = Path.Combine(AppDir, dir);
                if (Directory.Exists(path))
                    Directory.Delete(path, true);
            }
        }

        public static void Sta(Action action)
        {
            Exception error = null;
            Thread thread = new Thread(() =>
            {
                try { action(); }
                catch (Exception exp) { error = exp; }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (error != null)
                throw new Exception(error.Message, error);
        }

        /// <summary>Creates the main window and runs its load step, as Program.Main does.</summary>
        public static Form StartMain()
        {
            // The single-copy check names a mutex that an earlier start in this process may
            // still hold until it is collected.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            Form main = (Form)Activator.CreateInstance(typeof(License).Assembly.GetType("AutoMailer.frmMain"));
            main.Show();
            Pump();
            return main;
        }

        /// <summary>
        /// Closes the main window without its closing step (which ends the process) and frees
        /// its port, so that the next test can start the program again.
        /// </summary>
        public static void Stop(Form main)
        {
            EventInfo closing = typeof(Form).GetEvent("FormClosing");
            closing.RemoveEventHandler(main, Delegate.CreateDelegate(typeof(FormClosingEventHandler), main, "frmMain_FormClosing"));
            Get<System.Net.Sockets.TcpListener>(main, "server").Stop();
            Form wizard = Get<Form>(main, "frmwizards");
            if (wizard != null)
                wizard.Close();
            main.Close();
            main.Dispose();
        }

        public static void Pump(int milliseconds = 100)
        {
            DateTime until = DateTime.Now.AddMilliseconds(milliseconds);
            do
            {
                Application.DoEvents();
                Thread.Sleep(10);
            } while (DateTime.Now < until);
        }

        const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        public static object Call(object target, string name, params object[] args)
        {
            MethodInfo method = target.GetType().GetMethod(name, All);
            try { return method.Invoke(target, args); }
            catch (TargetInvocationException exp) { throw exp.InnerException; }
        }

        public static void Click(object target, string handler)
        {
            Call(target, handler, target, EventArgs.Empty);
        }

        public static T Get<T>(object target, string name)
        {
            Type type = target.GetType();
            FieldInfo field = type.GetField(name, All);
            if (field != null)
                return (T)field.GetValue(target);
            return (T)type.GetProperty(name, All).GetValue(target);
        }

        public static void Set(object target, string name, object value)
        {
            Type type = target.GetType();
            FieldInfo field = type.GetField(name, All);
            if (field != null)
                field.SetValue(target, value);
            else
                type.GetProperty(name, All).SetValue(target, value);
        }

        /// <summary>
        /// While in use, answers each new modal window in turn: the next answer gets the window
        /// (a Form, or Mono's message box form) and closes it, e.g. by setting DialogResult.
        /// Windows that open with no answer left are cancelled. Texts of every window seen are
        /// kept in Seen, message boxes as their message text.
        /// </summary>
        public sealed class Modal : IDisposable
        {
            readonly Queue<Action<Form>> answers;
            readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            readonly HashSet<Form> known = new HashSet<Form>();
            public readonly List<string> Seen = new List<string>();

            public Modal(params Action<Form>[] answers)
            {
                this.answers = new Queue<Action<Form>>(answers);
                foreach (Form form in Application.OpenForms)
                    known.Add(form);
                timer.Interval = 50;
                timer.Tick += Tick;
                timer.Start();
            }

            void Tick(object sender, EventArgs e)
            {
                foreach (Form form in new List<Form>(Application.OpenForms.Count > 0 ? Cast(Application.OpenForms) : new List<Form>()))
                {
                    if (known.Contains(form) || !form.Visible || !form.Modal)
                        continue;
                    known.Add(form);
                    Seen.Add(Describe(form));
                    if (answers.Count > 0)
                        answers.Dequeue()(form);
                    else
                        form.DialogResult = DialogResult.Cancel;
                    return;
                }
            }

            static List<Form> Cast(FormCollection forms)
            {
                List<Form> list = new List<Form>();
                foreach (Form form in forms)
                    list.Add(form);
                return list;
            }

            /// <summary>A message box's text (Mono draws it; its form keeps it in a field).</summary>
            public static string Describe(Form form)
            {
                FieldInfo field = form.GetType().GetField("msgbox_text", All);
                return field != null ? (string)field.GetValue(form) : form.Text;
            }

            public void Dispose()
            {
                timer.Stop();
                timer.Dispose();
            }
        }

        public static void Ok(Form form) { form.DialogResult = DialogResult.OK; }

        public static void Yes(Form form) { form.DialogResult = DialogResult.Yes; }

        public static void No(Form form) { form.DialogResult = DialogResult.No; }
    }
}
