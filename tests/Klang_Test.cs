/*
 * Checks the sound sweep that follows each generation. The console is redirected into a
 * StringWriter, and the lines the sound calls print ("DS Kanal n Start/Quelle/Stop", "DS Hoerer")
 * are read back to see which positions were played and when channels start and stop. While
 * ClKlangausgabe is true a sweep is still running, and Durchlauf keeps stepping until it clears.
 * Dispose puts the original console back.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace CLS.Tests
{
    /// <summary>
    /// The sound sweep over the living cells, through the stand-in's printed record.
    /// </summary>
    public class Klang_Test : Fenster_Test
    {
        private StringWriter Protokoll = new StringWriter();
        /// <summary>
        /// Saved before SetOut so Dispose can restore it. Otherwise later tests in the same process
        /// would keep writing into this instance's writer.
        /// </summary>
        private TextWriter Konsole = Console.Out;

        public Klang_Test()
        {
            Programm_starten();
            // Redirecting only after the start keeps start-up output out of the record.
            Console.SetOut(Protokoll);
            // Raumfaktor 1: die Positionen sind die Pixel der Zellen
            G.ClKlangtiefe = 1;
        }

        public override void Dispose()
        {
            Console.SetOut(Konsole);
            base.Dispose();
        }

        private string[] Zeilen(string Anfang)
        {
            // Each line is trimmed so a trailing '\r' from the line ending does not spoil the
            // prefix match.
            return Protokoll.ToString().Split('\n').Select(z => z.Trim()).Where(z => z.StartsWith(Anfang)).ToArray();
        }

        /// <summary>
        /// One generation and its whole sweep, at the default ClKlangtakt.
        /// </summary>
        private void Durchlauf()
        {
            Schritte(1);
            // The loop ends when the sweep finishes or after 1000 steps, so a sweep that never
            // ends fails the later checks instead of hanging.
            for (int i = 0; i < 1000 && CLifeS.ClKlangausgabe; i++)
            {
                Schritte(1);
            }
        }

        [Fact]
        public void Klang_ueberfaehrt_die_lebenden_Zellen_und_verstummt()
        {
            G.Sound_Bewegung = true;
            Klick(10, 10); Klick(11, 10); Klick(10, 11); Klick(11, 11);
            Rechtsklick();
            // Entry 3 switches sound on (DS_Art 1). Choosing it again at the end switches it off
            // and prints a single Stop line.
            Menue(3);
            Assert.Equal(1, G.DS_Art);
            Assert.True(G.BGlobals.BasisKontextMenue.MenuItems[7].Checked);
            Durchlauf();
            int r = G.ZPGr;
            // With depth factor 1, a cell clicked at column or row 10 sits at pixel 7·r, and one
            // at 11 sits at 8·r. The sources follow row by row, left to right.
            string[] Erwartet = new[] { 7 * r + " " + 7 * r, 8 * r + " " + 7 * r, 7 * r + " " + 8 * r, 8 * r + " " + 8 * r };
            Assert.Equal("DS Kanal 1 Start", Zeilen("DS Kanal 1 Start")[0].Substring(0, 16));
            // Words 4 and 5 of each Quelle line are the x and y of the source.
            Assert.Equal(Erwartet, Zeilen("DS Kanal 1 Quelle").Select(z => string.Join(" ", z.Split(' ').Skip(4).Take(2))).ToArray());
            Assert.False(CLifeS.ClKlangausgabe);
            // Steps taken during the sweep compute no new generation, so the generation is still
            // 1.
            Assert.Equal(1, G.Generation);
            Durchlauf();
            Assert.Equal(2, G.Generation);
            Menue(3);
            Assert.Equal(0, G.DS_Art);
            Assert.Equal("DS Kanal 1 Stop", Zeilen("DS Kanal 1 Stop").Single());
        }

        [Fact]
        public void Leere_Felder_klingen_in_zufaelliger_Tiefe()
        {
            G.Sound_Bewegung = true;
            // ein Wannenmuster: fünf leere Felder in seinem Rechteck, die lebenden gleich alt
            Klick(11, 10); Klick(10, 11); Klick(12, 11); Klick(11, 12);
            Rechtsklick();
            Menue(3);
            Durchlauf();
            Assert.Equal(1, G.ClLeerfeldpos);
            // The first source is skipped, and word 6 is compared across the rest. More than one
            // distinct value shows the empty fields do not share one depth.
            Assert.True(Zeilen("DS Kanal 1 Quelle").Skip(1).Select(z => z.Split(' ')[6]).Distinct().Count() > 1);
        }

        [Fact]
        public void Von_unten_nach_oben_bewegt_sich_der_Hoerer_und_Kanaele_folgen_der_Maske()
        {
            // Sound mode 4 moves the listener instead, starting at the bottom right.
            G.ClKlangmodus = 4;
            Klick(10, 10); Klick(11, 10); Klick(10, 11); Klick(11, 11);
            Rechtsklick();
            Menue(3);
            Durchlauf();
            int r = G.ZPGr;
            // rechts unten beginnend, dann nach links
            Assert.Equal(new[] { 8 * r + " " + 8 * r, 7 * r + " " + 8 * r },
                Zeilen("DS Hoerer").Skip(1).Take(2).Select(z => string.Join(" ", z.Split(' ').Skip(2).Take(2))).ToArray());
            // Raising ClSounds mid-run makes the next step start channel 2 and stop channel 1
            // exactly once.
            G.ClSounds = 2;
            Schritte(1);
            Assert.Single(Zeilen("DS Kanal 2 Start"));
            Assert.Single(Zeilen("DS Kanal 1 Stop"));
        }

        [Fact]
        public void Eine_einzelne_Zelle_beendet_den_Durchlauf_sofort()
        {
            // RRLeben 1 keeps a cell with no neighbours alive (12 stands for 2 and 3 in the Start
            // test). It is set again after the right click so the run uses it.
            G.RRLeben = 1;
            Klick(10, 10);
            Rechtsklick();
            G.RRLeben = 1;
            Menue(3);
            Schritte(3);
            Assert.Equal(3, G.Generation);
            // A single living cell gives nothing to sweep, so every step advances a generation and
            // no sweep stays open.
            Assert.False(CLifeS.ClKlangausgabe);
        }
    }
}
