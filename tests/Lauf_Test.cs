/*
 * Runs patterns through the rule and checks the results through Lebt, the status line and the
 * pixels of the form's private bitmap. Further tests cover scroll bars, the zoom menu entries,
 * cells smaller than a pixel, the colour modes and the cell and line drawing forms. Every test
 * starts the program anew in the constructor.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace CLS.Tests
{
    /// <summary>
    /// The run, scrolling, cell sizes and the display forms.
    /// </summary>
    public class Lauf_Test : Fenster_Test
    {
        public Lauf_Test()
        {
            Programm_starten();
        }

        private Color Pixel(int x, int y)
        {
            // The private Bitmap "Bild" is read by reflection, so the checks see what was drawn
            // without a screen capture.
            Bitmap Bild = (Bitmap)typeof(COLORLIFESOUND).GetField("Bild", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Fenster);
            return Bild.GetPixel(x, y);
        }

        [Fact]
        public void Lauf_folgt_der_Regel_Blinker_alterniert_und_Schrittweite()
        {
            // A horizontal blinker, a 2×2 block and a lone cell.
            Klick(10, 10); Klick(11, 10); Klick(12, 10);
            Klick(20, 20); Klick(21, 20); Klick(20, 21); Klick(21, 21);
            Klick(30, 5);
            Rechtsklick();
            Schritte(1);
            // After one step the blinker stands vertical around (11,10), its old ends are gone and
            // the lone cell has died.
            Assert.True(Lebt(11, 9) && Lebt(11, 11) && !Lebt(10, 10) && !Lebt(30, 5));
            // Characters 12 to 19 give generation 1 with 7 cells: 3 in the blinker and 4 in the
            // block.
            Assert.Equal("1|mit|7|", Statuszeile().Substring(12, 8));
            G.Schrittweite = 2;
            Schritte(1);
            // A step width of 2 makes one step compute two generations, taking generation 1 to 3.
            Assert.Equal(3, G.Generation);
            // The blinker has period 2, so the status reports alternation.
            Assert.Equal("alternierend mit", G.CLifeS_StBar.Panels[2].Text);
        }

        [Fact]
        public void Regelmasken_und_der_Rand_bleibt_leer()
        {
            Klick(3, 3);
            Klick(40, 20);
            Rechtsklick();
            G.RRLeben = 0;
            // RRLeben 0 lets no cell survive, and RRNeue 2 means a birth with one neighbour.
            G.RRNeue = 2;
            Schritte(1);
            // eine Geburt bei einem Nachbarn: um (40,20) acht, an der Ecke (3,3) nur drei
            Assert.Equal(11, G.ZellenAnz);
            // Fields at coordinate 2 lie on the border, which stays empty. (3,3) dies because
            // nothing survives.
            Assert.True(Lebt(4, 4) && !Lebt(2, 3) && !Lebt(3, 2) && !Lebt(3, 3));
            G.RRNeue = 0;
            Schritte(1);
            // With no births and no survivors, every cell dies.
            Assert.True(G.ausgestorben);
            Schritte(1);
            // Once the field is extinct, further steps no longer count generations.
            Assert.Equal(2, G.Generation);
        }

        [Fact]
        public void Farben_nach_Alter_und_Generation()
        {
            G.Farbanzahl = 4;
            G.Farbwechsel = 2;
            Klick(10, 10); Klick(11, 10); Klick(10, 11); Klick(11, 11);
            Rechtsklick();
            Color Farbe;
            short Merkmal;
            short[] Stufen = new short[5];
            for (int i = 0; i < 5; i++)
            {
                // MatrixX is stored row by row, and index 9·MatrixSpalten + 9 is the field clicked
                // at (10,10): matrix coordinates are click coordinates minus one.
                CLifeS.Zellenfarbe(CLifeS.MatrixX[9 * CLifeS.MatrixSpalten + 9], out Farbe, out Merkmal);
                Stufen[i] = Merkmal;
                Schritte(2);
            }
            // Between readings the feature rises by 64, and after four colours it wraps back to 3.
            Assert.Equal(new short[] { 3, 67, 131, 195, 3 }, Stufen);
            G.PalettenListenIndex = 0;
            CLifeS.Zellenfarbe(CLifeS.MatrixX[9 * CLifeS.MatrixSpalten + 9], out Farbe, out Merkmal);
            // Merkmal indexes the palette chosen by PalettenListenIndex, here ZPalHgrweiss.
            Assert.Equal(G.ZPalHgrweiss[Merkmal], Farbe);
            Menue(4);
            G.Farbmodus = CLIFES_GLOBALS.IDD_GENERATION;
            Klick(10, 10); Klick(11, 10); Klick(12, 10);
            Rechtsklick();
            // In generation mode the colour follows the generation in which a cell was born.
            Schritte(3);
            // die Enden des Blinkers sind in Generation 3 geboren, die Mitte in Generation 0
            CLifeS.Zellenfarbe(CLifeS.MatrixX[8 * CLifeS.MatrixSpalten + 10], out Farbe, out Merkmal);
            Assert.Equal(67, Merkmal);
            CLifeS.Zellenfarbe(CLifeS.MatrixX[9 * CLifeS.MatrixSpalten + 10], out Farbe, out Merkmal);
            // Matrix row 8 is click row 9, the end of the vertical blinker, and row 9 is its
            // middle.
            Assert.Equal(3, Merkmal);
        }

        [Fact]
        public void Rollbalken_verschieben_die_Ansicht()
        {
            Klick(5, 5);
            Assert.True(G.BGlobals.HSProps.Visible);
            Ereignis(G.BGlobals.HSProps, "Scroll", new ScrollEventArgs(ScrollEventType.SmallIncrement, 4));
            Ereignis(G.BGlobals.VSProps, "Scroll", new ScrollEventArgs(ScrollEventType.LargeIncrement, 4));
            // The new view origin MatrAusgNp follows the event type, not NewValue alone: Y ends at
            // 3 + FensterGr.Y.
            Assert.Equal(new Point(4, 3 + G.FensterGr.Y), G.MatrAusgNp);
            // beim Ziehen setzt der Rollbalken seinen Wert vor dem Ereignis
            G.BGlobals.VSProps.Value = 3;
            Ereignis(G.BGlobals.VSProps, "Scroll", new ScrollEventArgs(ScrollEventType.ThumbTrack, 3));
            int r = G.ZPGr;
            // The check reads the centre of the cell at view column 1, row 2 after the redraw.
            Assert.Equal(G.ZellenPal[3], Pixel(r + r / 2, 2 * r + r / 2));
            Ereignis(G.BGlobals.HSProps, "Scroll", new ScrollEventArgs(ScrollEventType.Last, 0));
            Ereignis(G.BGlobals.VSProps, "Scroll", new ScrollEventArgs(ScrollEventType.Last, 0));
            // die letzte Spalte und Zeile liegen ganz neben den Rollbalken
            int s = CLifeS.MatrixSpalten - 2, z = CLifeS.MatrixZeilen - 2;
            // (s - X + 1)·r is the right edge of the last column in the view. It must not reach
            // under the vertical bar, and likewise for the last row and the horizontal bar.
            Assert.True((s - G.MatrAusgNp.X + 1) * r <= G.BGlobals.VSProps.Left && (z - G.MatrAusgNp.Y + 1) * r <= G.BGlobals.HSProps.Top);
            Klick(s, z);
            // The last field is reachable and can be set.
            Assert.True(Lebt(s, z));
        }

        [Fact]
        public void Zoom_Groesse_und_Zellen_unter_einem_Pixel()
        {
            int Index = G.Z_d_Einf_Index;
            Menue(6);
            // Entry 6 moves one step up the Z_D_EINF table and entry 7 one step down, so two steps
            // down end at Index - 1.
            Assert.Equal(G.Z_D_EINF[Index + 1], G.Zellen_d);
            Menue(7);
            Menue(7);
            Assert.Equal(G.Z_D_EINF[Index - 1], G.Zellen_d);
            Theater.ClientSize = new Size(500, 400);
            Pumpen(200);
            // Resizing the parent recomputes the default size left to right in integer steps. For
            // a larger side of 480: 4·480 = 1920, /24 = 80, /5 = 16, and at least 8.
            Assert.Equal(Math.Max(8, 4 * Math.Max(G.BGlobals.GDIPlusClientSize.Width, G.BGlobals.GDIPlusClientSize.Height) / 24 / 5), G.Z_dDef);
            Assert.Equal(G.Z_dDef, (int)G.Zellen_d);
            Klick(10, 10); Klick(11, 11);
            G.ZPGrkleiner1 = true;
            G.ZellenPal[19] = Color.FromArgb(255, 0, 0, 200);
            G.ZellenPal[3] = Color.FromArgb(255, 100, 0, 0);
            CLifeS.MatrixX[10 * CLifeS.MatrixSpalten + 10] |= 1 << 8;
            // Shrinking stops once ZPGr reaches -2. The cap of 40 tries keeps the loop finite.
            for (int i = 0; i < 40 && G.ZPGr != -2; i++)
            {
                Menue(7);
            }
            // At that size the vertical bar sits at half the window width.
            Assert.Equal(G.FensterGr.X, 2 * G.BGlobals.VSProps.Left);
            Color Farbe;
            Color[] Palette = new Color[9];
            int Anzahl;
            short Wert = CLifeS.Fiktives_Matrixfeld(9 * CLifeS.MatrixSpalten + 9, 1, out Farbe, ref Palette, out Anzahl, 5, CLifeS.MatrixSpalten);
            Assert.Equal(128, Wert & 128);
            // The merged field averages the two set colours: (100,0,0) and (0,0,200) give
            // (50,0,100).
            Assert.Equal(Color.FromArgb(255, 50, 0, 100), Farbe);
            CLifeS.Fiktives_Matrixfeld(9 * CLifeS.MatrixSpalten + 9, 2, out Farbe, ref Palette, out Anzahl, 5, CLifeS.MatrixSpalten);
            Assert.Equal(2, Anzahl);
            // A merged area without living cells yields 0.
            Assert.Equal(0, CLifeS.Fiktives_Matrixfeld(9 * CLifeS.MatrixSpalten + 11, 1, out Farbe, ref Palette, out Anzahl, 5, CLifeS.MatrixSpalten));
            // ein Pixel zeigt die Felder 9..10 in Zeile und Spalte
            Assert.Equal(Color.FromArgb(255, 100, 0, 0), Pixel(3, 3));
        }

        [Fact]
        public void Zellen_Linien_und_beide_Formen()
        {
            Klick(5, 5); Klick(6, 5);
            int r = G.ZPGr;
            int Mitte = (int)(G.Zellen_d / 2);
            Color Zelle = G.ZellenPal[3];
            Assert.Equal(Zelle, Pixel(2 * r + Mitte, 2 * r + Mitte));
            // The last pixel before the next cell is background, the gap between cells.
            Assert.Equal(G.ZellenPal[0], Pixel(3 * r - 1, 2 * r + Mitte));
            G.Grafikmodus = CLIFES_GLOBALS.IDD_LINIENFORM;
            CLifeS.Ansicht_Neu();
            // die Linie nach rechts (Richtungsbit 8) führt über die Lücke zwischen den Zellen
            Assert.Equal(Zelle, Pixel(3 * r - 1, 2 * r + Mitte));
            // Without a neighbour below, no line crosses the lower gap.
            Assert.Equal(G.ZellenPal[0], Pixel(2 * r + Mitte, 3 * r - 1));
            G.Grafikmodus = CLIFES_GLOBALS.IDD_BEIDE_MODI;
            CLifeS.Ansicht_Neu();
            Assert.Equal(Zelle, Pixel(2 * r + Mitte, 2 * r + Mitte));
            // With both forms, the cell is drawn in place and the line is drawn shifted by
            // ClHalbe2. The gap at the unshifted spot stays background.
            Assert.Equal(Zelle, Pixel(G.ClHalbe2 + 3 * r - 1, 2 * r + Mitte));
            Assert.Equal(G.ZellenPal[0], Pixel(3 * r - 1, 2 * r + Mitte));
        }
    }
}
