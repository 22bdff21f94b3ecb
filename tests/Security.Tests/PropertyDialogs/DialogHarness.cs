/*
 * Lets tests drive the console's Windows Forms property dialogs without a person at the keyboard.
 * MemoryDataSource keeps the properties in the base class's dictionary and records each write.
 * DialogHarness queues every dialog onto one background STA thread and shows it modally. Once the
 * dialog is shown, it applies a test's edit, clicks OK, and closes any other form that pops up,
 * counting those as message boxes. The caller blocks until that run ends and gets back how the
 * dialog closed.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using Privoria.ManagementConsole.SecRMM;

namespace Security.Tests.PropertyDialogs
{
    /// <summary>The property store a console hands to the dialogs, kept in memory.</summary>
    internal class MemoryDataSource : SecRMMPropertiesBaseDataSource
    {
        /// <summary>
        /// Every SetSecRMMProperty call in order, null values included, so tests can assert that
        /// nothing was written or that exactly one write happened.
        /// </summary>
        public readonly List<KeyValuePair<string, string>> Sets = new List<KeyValuePair<string, string>>();

        public MemoryDataSource(enumDataSource source = enumDataSource.WMI)
        {
            m_enumDataSource = source;
            m_enumComputerOrUser = enumComputerOrUser.Computer;
            FillInMissingProperties();
        }

        /// <summary>
        /// TryGetValue leaves value null when the name is absent, so a missing property reads as
        /// null rather than throwing.
        /// </summary>
        public override string GetSecRMMProperty(string name)
        {
            string value;
            m_OrderedDictionaryOfProperties.TryGetValue(name, out value);
            return value;
        }

        /// <summary>
        /// Writes into the same dictionary GetSecRMMProperty reads, so a test sees the dialog's
        /// write directly; it always reports 0.
        /// </summary>
        public override uint SetSecRMMProperty(string name, string value)
        {
            m_OrderedDictionaryOfProperties[name] = value;
            Sets.Add(new KeyValuePair<string, string>(name, value));
            return 0;
        }
    }

    /// <summary>
    /// Shows a dialog modally, as the console does, on one UI thread; once shown it applies the
    /// edit and clicks OK. Message boxes are answered and counted; a dialog left open is closed.
    /// </summary>
    internal static class DialogHarness
    {
        private static readonly BlockingCollection<Action> s_queue = new BlockingCollection<Action>();

        /// <summary>
        /// One background thread drains the queue forever. STA is the apartment Windows Forms needs
        /// for its dialogs, and IsBackground keeps the thread from holding the test process open.
        /// </summary>
        static DialogHarness()
        {
            Thread thread = new Thread(() => { foreach (Action action in s_queue.GetConsumingEnumerable()) action(); });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        /// <summary>
        /// Find searches nested controls too, and the first match is taken. An unknown name throws
        /// IndexOutOfRangeException and a wrong T throws InvalidCastException.
        /// </summary>
        public static T Control<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        /// <summary>Returns whether the dialog closed through OK (null: it stayed open), and how many message boxes it showed.</summary>
        public static Tuple<bool?, int> ConfirmWithOK(Func<Form> open, Action<Form> edit = null)
        {
            Tuple<bool?, int> result = null;
            Exception error = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                // The form is built, shown and torn down inside the queued action, so all of it
                // happens on the UI thread. Set in finally releases the waiting test even when
                // open or Run throws.
                s_queue.Add(() =>
                {
                    try { result = Run(open(), edit); }
                    catch (Exception e) { error = e; }
                    finally { done.Set(); }
                });
                done.Wait();
            }
            // A failure on the UI thread is rethrown here, wrapped, so it fails the test that made
            // the call.
            if (error != null) throw new Exception("dialog failed", error);
            return result;
        }

        private static Tuple<bool?, int> Run(Form form, Action<Form> edit)
        {
            int messageBoxes = 0;
            bool? closedByOK = null;
            System.Windows.Forms.Timer watchdog = new System.Windows.Forms.Timer { Interval = 300 };
            // Every 300 ms, each open form other than the dialog is counted and closed. The forms
            // are copied into a list first because closing one changes Application.OpenForms.
            watchdog.Tick += (s, e) =>
            {
                foreach (Form open in new List<Form>(ToList(Application.OpenForms)))
                {
                    if (open != form) { messageBoxes++; open.Close(); }
                }
            };
            // FormClosing is hooked only after the edit, so it records how the dialog closes in
            // response to the OK click. If it has not fired by the time the click returns, a
            // cancel close is queued through BeginInvoke so ShowDialog still returns and the
            // result stays null.
            form.Shown += (s, e) =>
            {
                watchdog.Start();
                if (edit != null) edit(form);
                bool? closing = null;
                form.FormClosing += (s2, e2) => closing = form.DialogResult == DialogResult.OK;
                Control<Button>(form, "buttonOK").PerformClick();
                closedByOK = closing;
                if (closedByOK == null) form.BeginInvoke(new Action(() => { form.DialogResult = DialogResult.Cancel; form.Close(); }));
            };
            form.ShowDialog();
            // ShowDialog does not dispose the form, so both the timer and the dialog are disposed
            // here once the modal loop ends.
            watchdog.Dispose();
            form.Dispose();
            return Tuple.Create(closedByOK, messageBoxes);
        }

        private static IEnumerable<Form> ToList(FormCollection forms)
        {
            foreach (Form f in forms) yield return f;
        }
    }
}
