using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;

namespace Melrefen.Tests.CustomFormsTests
{
    /// <summary>
    /// Runs window code as the program does: on an STA thread of its own, with its message loop.
    /// </summary>
    static class Vindu
    {
        public static void Kjør(Action handling, int sekunder = 60)
        {
            Exception feil = null;
            var tråd = new Thread(() => { try { handling(); } catch (Exception e) { feil = e; } });
            tråd.SetApartmentState(ApartmentState.STA);
            tråd.IsBackground = true;
            tråd.Start();
            if (!tråd.Join(sekunder * 1000))
                throw new TimeoutException("Vinduet ble ikke lukket");
            if (feil != null)
                ExceptionDispatchInfo.Capture(feil).Throw();
        }

        /// <summary>
        /// Makes the control on the window thread, shows it in a form and runs the steps.
        /// </summary>
        public static void Vis<T>(Func<T> lag, Action<T> steg) where T : Control
        {
            Kjør(() =>
            {
                using (var form = new Form { ClientSize = new Size(800, 500) })
                {
                    T kontroll = lag();
                    kontroll.Dock = DockStyle.Fill;
                    form.Controls.Add(kontroll);
                    form.Show();
                    Application.DoEvents();
                    steg(kontroll);
                }
            });
        }

        /// <summary>
        /// Runs gjør on this thread's message loop as soon as klar holds.
        /// </summary>
        public static void Når(Func<bool> klar, Action gjør)
        {
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                if (!klar())
                    return;
                timer.Dispose();
                gjør();
            };
            timer.Start();
        }

        /// <summary>
        /// The open form of this thread with the given type, or null.
        /// </summary>
        public static T Åpen<T>() where T : Form
        {
            return Application.OpenForms.OfType<T>().FirstOrDefault(f => !f.InvokeRequired && f.Visible);
        }

        public static IEnumerable<Control> Alle(Control kontroll)
        {
            foreach (Control barn in kontroll.Controls)
            {
                yield return barn;
                foreach (Control barnebarn in Alle(barn))
                    yield return barnebarn;
            }
        }

        public static T Finn<T>(Control kontroll) where T : Control
        {
            return Alle(kontroll).OfType<T>().First();
        }
    }
}
