/*
 * Starts the program for xunit tests and drives it by raising the events of its controls directly
 * on the test thread. A thread-pool timer posts Dialoge_bedienen to that thread every 50 ms, so
 * modal loops still get answered: the context menu is noted and hidden, message boxes are noted
 * and confirmed, and file dialogs get Dateiname. Programm_starten must run before the helpers that
 * use G or CLifeS. Tests run one after another, so the watcher only meets the forms of the running
 * test.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Reflection;
using System.Windows.Forms;
using CLS;
using TheaterPrj;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CLS.Tests
{
    /// <summary>
    /// Starts the program as its Main does and drives it through the events of its controls. A
    /// timer answers the modal dialogs: a message box is noted and closed, a file dialog gets
    /// Dateiname and is confirmed.
    /// </summary>
    public class Fenster_Test : IDisposable
    {
        protected static readonly string Ordner = AppDomain.CurrentDomain.BaseDirectory;
        protected ALMEZO_THEATER Theater;
        protected COLORLIFESOUND Fenster;
        protected CLIFES_GLOBALS G;
        protected CLIFES CLifeS;
        /// <summary>
        /// Texts of the message boxes the watcher closed, in the order it met them.
        /// </summary>
        protected List<string> Meldungen = new List<string>();
        /// <summary>
        /// Set this before the action that opens a file dialog; the watcher types it into the
        /// dialog.
        /// </summary>
        protected string Dateiname;
        /// <summary>
        /// Set once the watcher finds the context menu visible; nothing here resets it.
        /// </summary>
        protected bool Kontextmenue_gezeigt;
        private System.Threading.Timer Dialogwaechter;
        /// <summary>
        /// Created in the constructor's thread, so BeginInvoke on it posts to that thread.
        /// </summary>
        private Control Bote = new Control();
        /// <summary>
        /// Set by Dispose, so that calls already posted do nothing.
        /// </summary>
        private bool Beendet;

        public Fenster_Test()
        {
            // der Wächter läuft auch in modalen Schleifen: über BeginInvoke im Oberflächen-Thread
            Bote.CreateControl();
            // The callback runs on the thread pool; forms may only be touched on their own thread,
            // hence BeginInvoke, whose message is also pumped inside MessageBox or ShowDialog.
            Dialogwaechter = new System.Threading.Timer(delegate
            {
                try
                {
                    Bote.BeginInvoke(new Action(Dialoge_bedienen));
                }
                catch (Exception)
                {
                    // der Test ist schon zu Ende
                }
            }, null, 50, 50);
        }

        private void Dialoge_bedienen()
        {
            if (Beendet)
            {
                return;
            }
            // G is null until Programm_starten has run, so the menu check waits for it.
            if (G != null)
            {
                // das Kontextmenü wird notiert und geschlossen
                Control Popup = (Control)typeof(Menu).GetField("Wnd", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(G.BGlobals.BasisKontextMenue);
                // The menu's window comes from its non-public field Wnd and is closed through the
                // non-public Hide method.
                if (Popup != null && Popup.Visible)
                {
                    Kontextmenue_gezeigt = true;
                    typeof(ContextMenu).GetMethod("Hide", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(G.BGlobals.BasisKontextMenue, null);
                }
            }
            // The list is copied because clicking a button closes its form and changes
            // Application.OpenForms while it is being walked.
            foreach (Form f in new List<Form>(Application.OpenForms.Cast<Form>()))
            {
                if (!f.Modal)
                {
                    continue;
                }
                // A form with the field msgbox_text counts as a message box.
                FieldInfo Text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                if (Text != null)
                {
                    // der erste Knopf: OK, beim Überschreiben Ja
                    Meldungen.Add((string)Text.GetValue(f));
                    ((Button[])f.GetType().GetField("buttons", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f))[0].PerformClick();
                }
                // A form holding an editable drop-down combo box counts as a file dialog.
                foreach (Control c in f.Controls)
                {
                    if (c is ComboBox && ((ComboBox)c).DropDownStyle == ComboBoxStyle.DropDown)
                    {
                        c.Text = Dateiname;
                        f.AcceptButton.PerformClick();
                    }
                }
            }
        }

        protected void Programm_starten(params string[] args)
        {
            // Set before the window is built, so resources looked up by UI culture resolve in
            // German.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("de-DE");
            Theater = new ALMEZO_THEATER(args);
            Theater.Show();
            Fenster = Theater.ColorLIFESound;
            G = Fenster.CLSGlobals;
            CLifeS = Fenster.CLifeS;
            // Handles the start-up messages, then stops Takt, so the test drives CLifeS itself
            // through Schritte.
            Pumpen(300);
            CLifeS.Takt.Stop();
        }

        public virtual void Dispose()
        {
            Beendet = true;
            Dialogwaechter.Dispose();
            Bote.Dispose();
            if (Theater != null)
            {
                CLifeS.Takt.Stop();
                Theater.Dispose();
            }
        }

        protected static void Pumpen(int ms)
        {
            // Calls DoEvents at least once, even for 0 ms; the watcher's posted calls run here
            // too.
            Stopwatch Uhr = Stopwatch.StartNew();
            do
            {
                Application.DoEvents();
            } while (Uhr.ElapsedMilliseconds < ms);
        }

        /// <summary>
        /// Raises an event of a control through its protected On... method.
        /// </summary>
        protected static void Ereignis(Control c, string Name, EventArgs e)
        {
            // Looks up the non-public On method whose parameter type equals that of e, so
            // "MouseDown" with MouseEventArgs finds OnMouseDown(MouseEventArgs); with no match
            // GetMethod returns null and Invoke throws.
            c.GetType().GetMethod("On" + Name, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null)
                .Invoke(c, new object[] { e });
        }

        /// <summary>
        /// Moves the mouse onto the field cell (x, y), one-based, and clicks it with the left button.
        /// </summary>
        protected void Klick(int x, int y)
        {
            int r = G.ZPGr;
            // With ZPGr 8 and MatrAusgNp.X 1, cell x 3 gives pixel (3 - 1) * 8 + 1 = 17.
            MouseEventArgs Maus = new MouseEventArgs(MouseButtons.None, 0, (x - G.MatrAusgNp.X) * r + 1, (y - G.MatrAusgNp.Y) * r + 1, 0);
            Ereignis(G.BGlobals.FormPanel, "MouseMove", Maus);
            Ereignis(G.BGlobals.FormPanel, "MouseDown", new MouseEventArgs(MouseButtons.Left, 1, Maus.X, Maus.Y, 0));
        }

        protected void Rechtsklick()
        {
            // Right button at the fixed point (5, 5); the watcher notes and hides any context menu
            // this opens.
            Ereignis(G.BGlobals.FormPanel, "MouseDown", new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0));
        }

        /// <summary>
        /// Main menu item n of the first menu.
        /// </summary>
        protected void Menue(int n)
        {
            // n is the zero-based index among the items of the first main menu.
            G.BGlobals.BasisHauptMenue.MenuItems[0].MenuItems[n].PerformClick();
        }

        protected void Schritte(int n)
        {
            for (int i = 0; i < n; i++)
            {
                CLifeS.Schritt();
            }
        }

        protected string Statuszeile()
        {
            string Zeile = "";
            foreach (StatusBarPanel p in G.CLifeS_StBar.Panels)
            {
                // Each panel's text is followed by "|": panels "a" and "b" give "a|b|", no panels
                // give "".
                Zeile += p.Text + "|";
            }
            return Zeile;
        }

        protected bool Lebt(int x, int y)
        {
            // MatrixX holds rows one after another, MatrixSpalten cells each, and bit 128 is
            // tested; with 10 columns, cell (3, 2) is index 12.
            return (CLifeS.MatrixX[(y - 1) * CLifeS.MatrixSpalten + x - 1] & 128) != 0;
        }
    }
}
