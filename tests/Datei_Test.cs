/*
 * Runs xUnit tests that drive a display window through its menus and dialog buttons, then check
 * the files written and the globals read back. They cover the calculation rules and the rule file,
 * designs with their rule-change schedule, sound settings, and folder and user palettes. Before
 * each load or save a test sets Dateiname, and it reads the messages shown from Meldungen, both
 * taken from the Fenster_Test base. Menue(n) picks main menu item n in Aktionen order, so 9 saves
 * a design, 8 loads one, 4 enters generation 0, and 10 and 11 load and save sound data.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace CLS.Tests
{
    /// <summary>
    /// Rules and rule files, designs, sound settings and palettes.
    /// </summary>
    public class Datei_Test : Fenster_Test
    {
        /// <summary>
        /// One new folder per test run, with a trailing slash so file names can simply be appended.
        /// </summary>
        private static readonly string Temp = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName + "/";

        private static void Knopf(Form Dialog, int Slot)
        {
            // Looks up the button by its German text in row 0, so it only finds it when the window
            // runs in German.
            Dialog.Controls.OfType<Button>().First(b => b.Text == CLIFES_MENUE_TEXTE.MenueTexte[0, Slot]).PerformClick();
        }

        [Fact]
        public void Regel_waehlen_eingeben_und_RR_Datei()
        {
            Programm_starten();
            Menue(1);
            ABLAUF_DIALOG Dialog = Theater.TheaterGlobals.CLS_Ablauf_Dialog;
            // The rule list holds 25 entries, matching the keys RR1 to RR25 that are saved below.
            Assert.Equal(25, Dialog.Rechenregel_ComboBox.Items.Count);
            Dialog.Rechenregel_ComboBox.SelectedIndex = 1;
            Assert.Equal(1, G.RRIndex);
            Assert.Equal(12, G.RRLeben);
            Assert.Equal(24, G.RRNeue);
            Dialog.Rechenregel_ComboBox.Text = "Leben2,3 Neue3,6";
            // Slot 15 is Übernehmen: the edited text replaces entry 1 in the list and RRNeue
            // changes with it.
            Knopf(Dialog, 15);
            Assert.Equal(72, G.RRNeue);
            Assert.Equal("Leben2,3 Neue3,6", Dialog.Rechenregel_ComboBox.Items[1]);
            // An unreadable rule shows message 8 and leaves entry 1 as it was.
            Dialog.Rechenregel_ComboBox.Text = "Leben 9 Neue";
            Knopf(Dialog, 15);
            Pumpen(200);
            Assert.Equal(CLIFES_TEXTE.MessageBoxTexte[0, 8], Meldungen[0]);
            Assert.Equal("Leben2,3 Neue3,6", G.RRAdr[1].ToString());

            Dateiname = Temp + "regeln.RR";
            Knopf(Dialog, 14);
            string Text = File.ReadAllText(Dateiname);
            Assert.Contains("RR2=Leben2,3 Neue3,6", Text);
            Assert.Contains("RR25=Leben Neue", Text);
            // Makes RR3 unreadable and changes RR2 before loading. The load then takes RR2 as
            // written, reads RR3 as "Leben Neue", and shows message 2 of the second table.
            File.WriteAllText(Dateiname, Text.Replace("RR3=", "RR3=Leben 9 ").Replace("RR2=Leben2,3 Neue3,6", "RR2=Leben1 Neue1"));
            G.RRIndex = 1;
            Knopf(Dialog, 13);
            Assert.Equal("regeln.RR", Dialog.RRDateiname_Label.Text);
            Assert.Equal("Leben1 Neue1", G.RRAdr[1].ToString());
            Assert.Equal("Leben Neue", G.RRAdr[2].ToString());
            Assert.Equal(2, G.RRLeben);
            Assert.Equal(CLIFES_TEXTE.MessageBoxTexte2[0, 2], Meldungen[1]);
            // erneut gespeichert: vorhandene Schlüssel werden ersetzt, nicht verdoppelt
            Knopf(Dialog, 14);
            Text = File.ReadAllText(Dateiname);
            // A second save must replace the RR2 key, not append another one.
            Assert.Single(Text.Split('\n'), z => z.StartsWith("RR2="));
            Assert.Contains("RR2=Leben1 Neue1", Text);
        }

        [Fact]
        public void Gestaltung_speichern_laden_und_ablaufen()
        {
            Programm_starten();
            // Three live cells in a row at y 10; the right click starts the run before the design
            // is saved.
            Klick(10, 10); Klick(11, 10); Klick(12, 10);
            Rechtsklick();
            Dateiname = Temp + "muster.Gen";
            Menue(9);
            string Text = File.ReadAllText(Dateiname);
            Assert.Contains("RR=Leben 2,3 Neue 3", Text);
            // X3=12 is the last cell, and X4=-1 ends the coordinate list.
            Assert.Contains("X3=12", Text);
            Assert.Contains("X4=-1", Text);
            Menue(4);
            Menue(8);
            Assert.Equal("muster.Gen", G.BGlobals.StBar.Panels[0].Text);
            Schritte(1);
            // After one step the row of three has turned into a vertical line through (11,10).
            Assert.True(Lebt(11, 9) && Lebt(11, 11) && !Lebt(10, 10));
            Assert.Equal(1, G.Generation);

            // Regelwechsel alle 2 Generationen der Reihe nach zwischen Eintrag 1 und 2, Ende nach 5
            File.WriteAllText(Dateiname, "[Color LIFE]\r\nRR=Leben2,3 Neue3\r\n[Daten]\r\nLeben=1\r\nNeue=2\r\nBereich=0\r\nWechsel=2\r\nEnde=5\r\n[Koord]\r\nX1=20\r\nY1=20\r\nX2=21\r\nY2=20\r\nX3=22\r\nY3=20\r\nX4=-1\r\n");
            // Reading RRIndex after each of the five steps gives the index in use after
            // generations 1 to 5.
            Menue(8);
            int[] Regeln = new int[5];
            for (int i = 0; i < 5; i++)
            {
                Schritte(1);
                Regeln[i] = G.RRIndex;
            }
            Assert.Equal(new[] { 0, 1, 1, 0, 0 }, Regeln);
            // Reaching Ende=5 shows message 3, and a further step leaves Generation at 5 and ends
            // Gestalten.
            Assert.Equal(CLIFES_TEXTE.MessageBoxTexte[0, 3], Meldungen.Last());
            Schritte(1);
            Assert.Equal(5, G.Generation);
            Assert.False(G.Gestalten);

            // ein Schlüssel außerhalb seines Abschnitts zählt nicht: Ende bleibt 300
            File.WriteAllText(Dateiname, File.ReadAllText(Dateiname).Replace("Leben=1", "Leben=3").Replace("Neue=2", "Neue=3").Replace("Bereich=0", "Bereich=1")
                .Replace("Ende=5\r\n", "") + "[Anderes]\r\nEnde=2\r\n");
            // With Bereich=1 and both entries set to 3, RRIndex is 2 after two steps.
            Menue(8);
            Schritte(2);
            Assert.Equal(2, G.RRIndex);
            Assert.Equal(300, G.Gen_Ende);
        }

        [Fact]
        public void Klangdaten_speichern_und_laden()
        {
            Programm_starten();
            Klick(10, 10); Klick(11, 10); Klick(10, 11); Klick(11, 11);
            // Every value is changed before the save and reset afterwards, so each assertion after
            // the load proves that the file restored it.
            G.Farbanzahl = 8;
            G.ClKlangmodus = 3;
            G.ClKlangthema = 2;
            G.ClSounds = 5;
            G.ClSoundsLautstaerke[2] = -300;
            Dateiname = Temp + "klang.Klg";
            Menue(11);
            G.Farbanzahl = 16;
            G.ClKlangmodus = 1;
            G.ClKlangthema = 1;
            G.ClSounds = 1;
            G.ClSoundsLautstaerke[2] = 0;
            Menue(4);
            Menue(10);
            Assert.Equal(8, G.Farbanzahl);
            Assert.Equal(3, G.ClKlangmodus);
            Assert.Equal(2, G.ClKlangthema);
            Assert.Equal(5, G.ClSounds);
            Assert.Equal(-300, G.ClSoundsLautstaerke[2]);
            Assert.True(G.Gestalten);
            // The last label of the flow dialog shows the sound file name, and the rule box shows
            // the loaded rule.
            Assert.Equal("klang.Klg", Theater.TheaterGlobals.CLS_Ablauf_Dialog.Controls.OfType<Label>().Last().Text);
            Assert.Equal("Leben 2,3 Neue 3", Theater.TheaterGlobals.CLS_Ablauf_Dialog.Rechenregel_ComboBox.Text);
            Schritte(1);
            Assert.Equal(1, G.Generation);
            Assert.Equal(4, G.ZellenAnz);
            Assert.True(Lebt(10, 10));

            // ohne Klanggerät wird die Datei ebenso ganz geladen
            G.DSound = null;
            // Resetting the volume shows that the load still restores it while DSound is null.
            G.ClSoundsLautstaerke[2] = 0;
            Menue(10);
            Assert.Equal(-300, G.ClSoundsLautstaerke[2]);
            Assert.Equal(255, CLifeS.Gestalten_Neu);
        }

        [Fact]
        public void Paletten_aus_dem_Ordner_waehlen_und_Anwenderpalette_speichern_und_laden()
        {
            string Palordner = Path.Combine(Ordner, "Paletten_Grafikliste");
            Directory.CreateDirectory(Palordner);
            // A complete palette with keys FW0 to FW256, and a copy cut after 400 characters.
            string Gut = "[Color LIFE]\r\n" + string.Concat(Enumerable.Range(0, 257).Select(i => "FW" + i + "=" + (i == 1 ? 0xFF : 0x00FF00) + "\r\n"));
            File.WriteAllText(Path.Combine(Palordner, "gut.pal"), Gut);
            File.WriteAllText(Path.Combine(Palordner, "kaputt.pal"), Gut.Substring(0, 400));
            try
            {
                Programm_starten();
            }
            finally
            {
                Directory.Delete(Palordner, true);
            }
            // Only the cut file yields a message at start, namely message 7.
            Assert.Equal(new[] { CLIFES_TEXTE.MessageBoxTexte[0, 7] }, Meldungen);
            Menue(5);
            ComboBox Auswahl = Theater.TheaterGlobals.CLS_Darstellung_Dialog.Controls.OfType<ComboBox>().First();
            // The nine built-in palettes plus both folder files, including the cut one.
            Assert.Equal(11, Auswahl.Items.Count);
            // Finds the folder palette whose entry 3 is red and selects it at 9 plus its index.
            Auswahl.SelectedIndex = 9 + Array.FindIndex(G.ZPal_Palettenordner, p => p[3].ToArgb() == Color.Red.ToArgb());
            Assert.Equal(Color.Red.ToArgb(), G.ZellenPal[3].ToArgb());
            Assert.Equal(Color.Lime.ToArgb(), G.ZellenPal[4].ToArgb());

            // Index 4 is the user-defined palette, whose entry 3 is changed before saving.
            Auswahl.SelectedIndex = 4;
            G.ZPalAnwender[3] = Color.FromArgb(1, 2, 3);
            Dateiname = Temp + "anwender.PAL";
            Knopf(Theater.TheaterGlobals.CLS_Darstellung_Dialog, 14);
            // 197121 = 1 + 2 × 256 + 3 × 65536, the three channels of Color.FromArgb(1, 2, 3). The
            // Replace calls turn any line ending into CRLF.
            Assert.Contains("FW1=197121\r\n", File.ReadAllText(Dateiname).Replace("\n", "\r\n").Replace("\r\r", "\r"));
            G.ZPalAnwender[3] = Color.White;
            // After setting the entry to white, the load brings (1, 2, 3) back into ZellenPal and
            // shows the full path in the label.
            Knopf(Theater.TheaterGlobals.CLS_Darstellung_Dialog, 13);
            Assert.Equal(Color.FromArgb(1, 2, 3), G.ZellenPal[3]);
            Assert.Equal(Dateiname, Theater.TheaterGlobals.CLS_Darstellung_Dialog.Palette_Label.Text);
        }
    }
}
