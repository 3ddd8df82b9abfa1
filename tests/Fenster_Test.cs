using System;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using CLS;
using TheaterPrj;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CLS.Tests
{
    /// <summary>
    /// Starts the program as its Main does and drives it through the events of its controls.
    /// </summary>
    public class Fenster_Test : IDisposable
    {
        protected ALMEZO_THEATER Theater;
        protected COLORLIFESOUND Fenster;
        protected CLIFES_GLOBALS G;

        public Fenster_Test()
        {
            Theater = new ALMEZO_THEATER(new string[0]);
            Theater.Show();
            Fenster = Theater.ColorLIFESound;
            G = Fenster.CLSGlobals;
            Pumpen(300);
            Fenster.CLifeS.Takt.Stop();
        }

        public void Dispose()
        {
            Fenster.CLifeS.Takt.Stop();
            Theater.Dispose();
        }

        protected static void Pumpen(int ms)
        {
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
            c.GetType().GetMethod("On" + Name, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null)
                .Invoke(c, new object[] { e });
        }

        /// <summary>
        /// A left click on the cell at the one-based field position (x, y) of the view.
        /// </summary>
        protected void Klick(int x, int y)
        {
            int r = G.ZPGr;
            MouseEventArgs Maus = new MouseEventArgs(MouseButtons.None, 0, (x - G.MatrAusgNp.X) * r + 1, (y - G.MatrAusgNp.Y) * r + 1, 0);
            Ereignis(G.BGlobals.FormPanel, "MouseMove", Maus);
            Ereignis(G.BGlobals.FormPanel, "MouseDown", new MouseEventArgs(MouseButtons.Left, 1, Maus.X, Maus.Y, 0));
        }

        protected void RechtsKlick()
        {
            Ereignis(G.BGlobals.FormPanel, "MouseDown", new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0));
        }

        protected string Statuszeile()
        {
            string Text = "";
            foreach (StatusBarPanel p in G.CLifeS_StBar.Panels)
            {
                Text += p.Text + "|";
            }
            return Text;
        }
    }

    public class Start_Test : Fenster_Test
    {
        [Fact]
        public void Blinker_alterniert_und_Block_bleibt()
        {
            Klick(10, 10); Klick(11, 10); Klick(12, 10);
            RechtsKlick();
            Fenster.CLifeS.Schritt();
            Fenster.CLifeS.Schritt();
            Assert.Equal(2, G.Generation);
            Assert.True(G.alternierend, Statuszeile() + G.RRLeben + " " + G.RRNeue);
        }
    }
}
