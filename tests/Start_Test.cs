/*
 * Starts the program against the rule file Rechnen/Start.rr under Ordner and checks the window,
 * its status panels, the rule list read from the file and the colour palettes. Tests that rewrite
 * or move the file undo the change in finally, so later tests find it as before. The last test
 * calls the colour helpers of CLIFES_PROCS directly.
 */
using System;
using System.Drawing;
using System.IO;
using Xunit;

namespace CLS.Tests
{
    /// <summary>
    /// Start and the public colour calls.
    /// </summary>
    public class Start_Test : Fenster_Test
    {
        private static readonly string Regeldatei = Path.Combine(Ordner, "Rechnen", "Start.rr");

        [Fact]
        public void Start_zeigt_Fenster_Statusbar_Paletten_und_liest_Start_rr()
        {
            // The original content is kept so it can be written back even if the start throws.
            string Gesichert = File.ReadAllText(Regeldatei);
            File.WriteAllText(Regeldatei, "[Color LIFE]\r\nRR1=Leben1 Neue1 ;eigene Regel\r\n");
            try
            {
                Programm_starten();
            }
            finally
            {
                File.WriteAllText(Regeldatei, Gesichert);
            }
            Assert.Equal("Color LIFE Sound (Testversion)", Fenster.Text);
            Assert.Same(Theater, Fenster.MdiParent);
            // The first 28 characters show generation 0 with 0 cells before any input.
            Assert.Equal(" Generation|0|mit|0|Zellen.|", Statuszeile().Substring(0, 28));
            Assert.Equal(7, G.CLifeS_StBar.Panels.Count);
            Assert.Equal("Color LIFE Sound bereit...", G.BGlobals.StBar.Panels[0].Text);
            Assert.Equal(zenraTra.BASIS_TEXTE.BasisTexte[0, 3], G.BGlobals.StBar.Panels[0].ToolTipText);
            // RR1 aus der Datei, fehlerhafte Schlüssel werden zu "Leben Neue" und melden sich
            Assert.Equal("Leben1 Neue1 ;eigene Regel", G.RRAdr[0].ToString());
            // RRLeben 2 is bit 1, the "Leben1" of the file's RR1.
            Assert.Equal(2, G.RRLeben);
            Assert.Equal("Leben Neue", G.RRAdr[1].ToString());
            Assert.Equal(CLIFES_TEXTE.MessageBoxTexte2[0, 2], Meldungen[0]);
            // Schattierungen: Block 3..18 aus dem Grundwert 3
            Assert.Equal(Color.FromArgb(4, 0xfb, 0xfb), G.ZPalHgrhellgrau[4]);
            // Same, not Equal: ZellenPal is the very array ZPalHgrhellgrau, so writing one changes
            // the other.
            Assert.Same(G.ZPalHgrhellgrau, G.ZellenPal);
        }

        [Fact]
        public void Ohne_Start_rr_gilt_die_eingebaute_Liste_und_die_Testversion_nimmt_keine_Datei()
        {
            string Fremd = Path.Combine(Path.GetTempPath(), "fremd.rr");
            File.WriteAllText(Fremd, "[Color LIFE]\r\nRR1=Leben1 Neue1\r\n");
            // Moving Start.rr aside leaves only the file passed as an argument.
            File.Move(Regeldatei, Regeldatei + ".weg");
            try
            {
                Programm_starten(Fremd);
            }
            finally
            {
                File.Move(Regeldatei + ".weg", Regeldatei);
            }
            Assert.True(G.BGlobals.TESTVERSION);
            Assert.StartsWith("Leben 2,3 Neue 3", G.RRAdr[0].ToString());
            Assert.Equal(12, G.RRLeben);
            // 12 sets bits 2 and 3 and 8 sets bit 3, matching "Leben 2,3 Neue 3".
            Assert.Equal(8, G.RRNeue);
            // The test version ignores that argument and keeps the title Start.rr with the
            // built-in list, and no message appears.
            Assert.Equal("Start.rr", G.RRDateititel.ToString());
            Assert.Empty(Meldungen);
        }

        [Fact]
        public void Farbaufrufe_wandeln_und_mischen()
        {
            Programm_starten();
            CLIFES_PROCS P = Fenster.CLSProcs;
            int Farbe = 0x0000FF;
            P.Farbwert_Format_Umwandlung(ref Farbe, false);
            // With false, the red and blue bytes swap and alpha becomes opaque: 0x0000FF turns
            // into Color.Red. True converts back.
            Assert.Equal(Color.Red.ToArgb(), Farbe);
            P.Farbwert_Format_Umwandlung(ref Farbe, true);
            Assert.Equal(0x0000FF, Farbe);
            // Color_Add averages each channel: (200+100)/2 = 150.
            Assert.Equal(Color.FromArgb(255, 150, 100, 50), P.Color_Add(Color.FromArgb(255, 200, 100, 0), Color.FromArgb(255, 100, 100, 100)));
            // Each channel is multiplied and kept to one byte: 200·1.5 = 300 wraps to 44.
            Assert.Equal(Color.FromArgb(255, 44, 150, 0), P.Color_RGBMul(Color.FromArgb(255, 200, 100, 0), 1.5f));
            Assert.Equal(Color.FromArgb(255, 100, 50, 0), P.Color_RGBDiv(Color.FromArgb(255, 200, 100, 0), 2f));
            // Multiplying alpha by 2 and dividing by 2 returns 100, since 200 stays within a byte.
            Assert.Equal(Color.FromArgb(100, 1, 2, 3), P.Color_ADiv(P.Color_AMul(Color.FromArgb(100, 1, 2, 3), 2f), 2f));
        }
    }
}
