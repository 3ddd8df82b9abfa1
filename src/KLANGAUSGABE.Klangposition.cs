/*
 * Moves the sound position over the cell matrix shown in the window, one step per call, and turns
 * the cell under it into the Z coordinate of the sound. Grafikklangposition is the per-step entry
 * point. When ClGrafikklangInit is positive it first calls InitKlangpos, then lets one of six
 * walkers advance MatrixXIndex and Klangpos in the order chosen by ClKlangmodus, then reads the
 * cell, optionally draws it and sets Klangpos.Z. The walkers and their *_pos_Init helpers share
 * the fields MatrixXIndex, Klangpos, SpaltenAnz and ZeilenAnz with their Hz counterparts, the
 * direction flags and Eckpunkt, so InitKlangpos must run before any walker. With Musterausgabe on,
 * the helpers trim each new row or column to the stretch between its first and last live cell,
 * that is, a cell with bit 128 set.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;

using zenraTra;
using static zenraTra.BASIS_GLOBALS;

namespace CLS {

    /// <summary>
    /// Klangausgabe von Lebensformen: der Lauf der Klangposition über die Grafik.
    /// </summary>
    public partial class KLANGAUSGABE {

        /// <summary>
        /// Klangausgabe der Grafik.
        /// </summary>
        private void Grafikklangposition() {
            short MatrixzellenWert = 0; //0 bis 255
            short ClMerkmalszelle = 0; //0 = unsichtbar; 255 = sichtbar
            // Collects one bit for each live neighbour: below-left 1, below 2, below-right 4,
            // right 8. It stays 0 unless the line-form branch further down fills it.
            int MatrixzellenRichtung = 0; // für Nachwehen
            Color Ausschnittfarbe1 = Color.Black; // für grafische Begrenzung durch die Zelle:
            Color Ausschnittfarbe2 = Color.Black; // für Zellenmuster und Beschleunigung der Klangausgbe im Entwicklungsklang

            // Runs before the walker, so the first call of a new pass reads the start cell itself:
            // InitKlangpos leaves Klangpos_Init true, which makes the walker skip its step once.
            if (CLSGlobals.ClGrafikklangInit > 0) { // zeichnet die grafiken im CLife.FormPanel, die für Klangausgabe genutzt wird
                InitKlangpos();
            }

            // The position advances only while ClKlangausgabe is set; once a walker clears it,
            // later calls keep reading and drawing the cell at the unchanged MatrixXIndex. Modes 1
            // to 5 pick their walker directly, and any other value, 6 included, falls to
            // innen_aussen_pos, matching InitKlangpos, which puts the start at the centre only for
            // mode 6.
            if (CLifeS_KLANGAUSG.ClKlangausgabe) {
                if (CLSGlobals.ClKlangmodus == 1) { //oben_unten
                    oben_unten_pos(CLSGlobals.Musterausgabe, ref CLifeS_KLANGAUSG.ClKlangausgabe);
                } else if (CLSGlobals.ClKlangmodus == 2) { // links_rechts
                    links_rechts_pos(CLSGlobals.Musterausgabe, ref CLifeS_KLANGAUSG.ClKlangausgabe);
                } else if (CLSGlobals.ClKlangmodus == 3) { // aussen_innen
                    aussen_innen_pos(CLSGlobals.Musterausgabe, ref CLifeS_KLANGAUSG.ClKlangausgabe);
                } else if (CLSGlobals.ClKlangmodus == 4) { // unten_oben
                    unten_oben_pos(CLSGlobals.Musterausgabe, ref CLifeS_KLANGAUSG.ClKlangausgabe);
                } else if (CLSGlobals.ClKlangmodus == 5) { // rechts_links
                    rechts_links_pos(CLSGlobals.Musterausgabe, ref CLifeS_KLANGAUSG.ClKlangausgabe);
                } else { // innen_aussen
                    innen_aussen_pos(CLSGlobals.Musterausgabe, ref CLifeS_KLANGAUSG.ClKlangausgabe);
                }
            }

            // Palette length is 9 whenever ZPGr is -3 or larger, otherwise the square of ZPGr,
            // e.g. ZPGr -5 gives 25 entries. The array goes by ref to Fiktives_Matrixfeld, which
            // also returns FraktalePalettenzahl, the number of entries the Farbmischung 2 loop
            // draws.
            int Merkmalsmuster;
            if (CLSGlobals.ZPGr >= -3) {
                Merkmalsmuster = 9;
            } else {
                Merkmalsmuster = CLSGlobals.ZPGr * CLSGlobals.ZPGr;
            }
            Color[] FraktalePalette = new Color[Merkmalsmuster];
            int FraktalePalettenzahl = 1; // nur für 'ClKlangmodus 4 oder 6'
            int Farbmischung = CLSGlobals.Farbmischung;
            // The drawing point is Klangpos truncated to whole pixels; Klangpos is kept as float
            // because the step width Zelldpos is a float.
            Point ZelleMitte = Point.Empty;
            ZelleMitte.X = (int)Klangpos.X;
            ZelleMitte.Y = (int)Klangpos.Y;

            // For decimal cell sizes below 4 pixels the value comes from Fiktives_Matrixfeld,
            // which also supplies the colour and palette used by Farbmischung 1 and 2. In every
            // other case the byte is read straight from MatrixX at the walker's current index.
            if (CLSGlobals.Dezimaler_Z_d && CLSGlobals.Zellen_d < 4F) {
                MatrixzellenWert = CLifeS_KLANGAUSG.Fiktives_Matrixfeld(MatrixXIndex, Farbmischung, out Ausschnittfarbe2, ref FraktalePalette, out FraktalePalettenzahl,
                                                                             ZeilenAnz, CLifeS_KLANGAUSG.MatrixSpalten);
            } else {
                MatrixzellenWert = CLifeS_KLANGAUSG.MatrixX[MatrixXIndex];
            }

            if ((MatrixzellenWert & 128) != 0) { //1. Hälfte des Bytes gesetzt; d.h. Zelle lebt, ist sichtbar
                // Zellenfarbe turns the byte into the drawing colour Ausschnittfarbe1 and the
                // Merkmalszelle value that becomes Z below.
                CLifeS_KLANGAUSG.Zellenfarbe(MatrixzellenWert, out Ausschnittfarbe1, out ClMerkmalszelle);

                if (CLSGlobals.Klanggrafik) {
                    // Neighbour bits are gathered only for cells wider than 2 pixels in the
                    // combined or line-form graphic modes. Each test reads MatrixX one row
                    // further, one row further and one column off, or one column further: with 100
                    // columns and index 250 the cells read are 349, 350, 351 and 251.
                    if (CLSGlobals.Zellen_d > 2F) {
                        if (CLSGlobals.Grafikmodus == CLIFES_GLOBALS.IDD_BEIDE_MODI || CLSGlobals.Grafikmodus == CLIFES_GLOBALS.IDD_LINIENFORM) {
                            // für Nachwehen
                            MatrixzellenRichtung = 0;
                            if ((CLifeS_KLANGAUSG.MatrixX[MatrixXIndex + (CLifeS_KLANGAUSG.MatrixSpalten) - 1] & 128) != 0) {
                                MatrixzellenRichtung |= 1;
                            }
                            if ((CLifeS_KLANGAUSG.MatrixX[MatrixXIndex + CLifeS_KLANGAUSG.MatrixSpalten ]  & 128) != 0) {
                                MatrixzellenRichtung |= 2;
                            }
                            if ((CLifeS_KLANGAUSG.MatrixX[MatrixXIndex + CLifeS_KLANGAUSG.MatrixSpalten + 1] & 128) != 0) {
                                MatrixzellenRichtung |= 4;
                            }
                            if ((CLifeS_KLANGAUSG.MatrixX[MatrixXIndex + 1] & 128) != 0) {
                                MatrixzellenRichtung |= 8;
                            }
                        }
                    }
                    // Colour choice: Farbmischung 1 draws once with the colour from
                    // Fiktives_Matrixfeld, and Farbmischung 2 draws once per palette entry. Every
                    // other case draws with the Zellenfarbe colour. Modes 1 and 2 apply only in
                    // the same decimal, below-4-pixel case that used Fiktives_Matrixfeld.
                    if (Farbmischung == 1 && CLSGlobals.Dezimaler_Z_d && CLSGlobals.Zellen_d < 4F) {
                        CLifeS_KLANGAUSG.Zellenausgabe(CLSGlobals.Zellenausgabemodus, BGlobals.GDIPlus, MatrixzellenRichtung, ZelleMitte,
                                                       true, Ausschnittfarbe2, ClMerkmalszelle, false);
                    } else if(Farbmischung==2 && CLSGlobals.Dezimaler_Z_d && CLSGlobals.Zellen_d<4F) {
                        // Each pass draws at the same cell centre with the next palette entry, so
                        // the colours are laid over one another in index order.
                        for(int i=0; i<FraktalePalettenzahl; i++) {
                            CLifeS_KLANGAUSG.Zellenausgabe(CLSGlobals.Zellenausgabemodus, BGlobals.GDIPlus, MatrixzellenRichtung, ZelleMitte,
                                                       true, FraktalePalette[i], ClMerkmalszelle, false);
                        }
                    }else {
                        CLifeS_KLANGAUSG.Zellenausgabe(CLSGlobals.Zellenausgabemodus, BGlobals.GDIPlus, MatrixzellenRichtung, ZelleMitte, 
                                                   true, Ausschnittfarbe1, ClMerkmalszelle, false);
                    }
                }
                 // A live cell's Z is its Merkmalszelle value minus 3, e.g. 255 becomes 252 and 3
                 // becomes 0.
                 ClMerkmalszelle -= 3;  // ein wenig von den Palettenrand entfernt kommen
                                        // um Verwechslungsmöglichkeit mit undefinierten Felder zukommen
                Klangpos.Z = ClMerkmalszelle;
            // ist die Merkmalszelle leer?
            } else {
                // Empty cell: Z comes from ClLeerfeldpos. Next(256) yields 0 to 255, mode 2 gives
                // 127.5, mode 3 the floor 0 and mode 4 the top 255. Any unknown value falls back
                // to a random Z, like mode 1.
                if (CLSGlobals.ClLeerfeldpos == 1) { //zufällig (0-255) //1
                    Klangpos.Z = BGlobals.rand.Next(256);

                } else if (CLSGlobals.ClLeerfeldpos == 2) { //reguläre Mitte  (127)
                    Klangpos.Z = 128 - 0.5F;

                } else if (CLSGlobals.ClLeerfeldpos == 3) { //unten auf der Grenze am Hintergrundfarbrand
                    Klangpos.Z = 0; // 1

                } else if (CLSGlobals.ClLeerfeldpos == 4) { //max. (255)
                    Klangpos.Z = 255; // max.Hintergrundfarbrand

                } else {
                    Klangpos.Z = BGlobals.rand.Next(256);
                }
                // Marks an empty cell with a single pixel, and only when cells are at least 3
                // pixels wide. The centre is Klangpos plus half a cell, truncated, and the pixel
                // sits one further up and left: Zellen_d 6 at (12, 18) fills (14, 20).
                if (CLSGlobals.Klanggrafik && CLSGlobals.Leerfeldpunkt && CLSGlobals.Zellen_d >= 3F) {
                    // zeichnet innerhalb der Klangausgabe im CLife.FormPanel den leeren Zelle(n); wird
                    // für Klangausgabe genutzt; nicht mit dem leeren Zelle in 'Grafikausgabe()' verwechseln!
                    Color leerzelle = CLSGlobals.ZellenPal[3]; // Palette für die Grafik: [3] für hellgrau-blau
                    Point ZelleMitte2 = ZelleMitte;
                    ZelleMitte2.X += (int)(CLSGlobals.Zellen_d / 2F);
                    ZelleMitte2.Y += (int)(CLSGlobals.Zellen_d / 2F);
                    // A brush is created for each marked empty cell and released by the using
                    // block right after the one fill.
                    using (Brush leerzellebild = new SolidBrush(leerzelle)) {
                        BGlobals.GDIPlus.FillRectangle(leerzellebild, ZelleMitte2.X - 1, ZelleMitte2.Y - 1, 1, 1);
                    }
                }
            }
        }

        /// <summary>
        /// Neustart der Grid-X-Y-Position: Start am Anfangswert der Fenstergrafik
        /// </summary>
        private void InitKlangpos() { // Variablen für Klangausgabe
            //Merkmalwert des Zellenwertes
            if (CLSGlobals.ZPGr < 0) {
                // Zelldvar is the number of matrix cells one step covers: -ZPGr for a negative
                // ZPGr, e.g. -3 gives 3, and 1 otherwise.
                Zelldvar = -CLSGlobals.ZPGr;
            } else {
                Zelldvar = 1;
            }

            // Zelldpos is the pixel width of one step and Zelldpos_Muster that of a single matrix
            // cell; only a ZPGr of 0 or below makes them differ. ZPGr -2 with Zellen_d 3 gives
            // Zelldpos 6 and Zelldpos_Muster 3, while a ZPGr above 4 uses ZPGr itself as the pixel
            // size.
            if (CLSGlobals.ZPGr > 4) { //wird fraktales Rückgabe
                Zelldpos = Zelldpos_Muster = CLSGlobals.ZPGr;
            } else if (CLSGlobals.ZPGr > 0) {
                Zelldpos = Zelldpos_Muster = CLSGlobals.Zellen_d;
            } else {
                Zelldpos = -CLSGlobals.ZPGr * CLSGlobals.Zellen_d;
                Zelldpos_Muster = CLSGlobals.Zellen_d;
            }

            // Column start: MatrAusgNp.X acts as the 1-based first shown column. When the start
            // column EbS is at or right of it, the walk begins at EbS in row EbZ, and X is offset
            // by the hidden columns. EbS 9, MatrAusgNp.X 5 and Zelldpos_Muster 4 give X = 5 * 4 =
            // 20.
            if (CLifeS_KLANGAUSG.EbS + 1 >= CLSGlobals.MatrAusgNp.X) { // innerhalb der Spalten
                MatrixXIndex = CLifeS_KLANGAUSG.EbZ * CLifeS_KLANGAUSG.MatrixSpalten + CLifeS_KLANGAUSG.EbS; // 'LbS' wird evtl. später verändert
                Klangpos.X = (CLifeS_KLANGAUSG.EbS + 1 - CLSGlobals.MatrAusgNp.X) * Zelldpos_Muster;

                // The column count is clipped to the window width FensterGr.X when LbS reaches
                // past it; otherwise it is the span LbS - EbS + 1, e.g. EbS 9 and LbS 19 give 11
                // columns.
                if (CLifeS_KLANGAUSG.LbS + 2 - CLSGlobals.MatrAusgNp.X > CLSGlobals.FensterGr.X) { // term.1: MCol=1279 für Zeilen 'MatrZl=768' und Fenster 960*768
                    SpaltenAnz = CLSGlobals.FensterGr.X - (CLifeS_KLANGAUSG.EbS + 1 - CLSGlobals.MatrAusgNp.X);
                } else {
                    SpaltenAnz = CLifeS_KLANGAUSG.LbS - CLifeS_KLANGAUSG.EbS + 1;
                }
            } else { // term.2: außerhalb der im Fenster zur Darstellung kommenden Spalten liegt
                // The start column lies left of the window, so the walk begins at the first shown
                // column, MatrAusgNp.X - 1, at pixel X 0. The count runs from there to LbS and is
                // again clipped to FensterGr.X.
                MatrixXIndex = CLifeS_KLANGAUSG.EbZ * CLifeS_KLANGAUSG.MatrixSpalten + CLSGlobals.MatrAusgNp.X - 1; // 'Ebs=EbZ=0'
                Klangpos.X = 0; // Barriere: Beginn der Datenliste

                if (CLifeS_KLANGAUSG.LbS + 2 - CLSGlobals.MatrAusgNp.X > CLSGlobals.FensterGr.X) { // term.1
                    SpaltenAnz = CLSGlobals.FensterGr.X; // 'Ebs=EbZ=0'
                } else {
                    SpaltenAnz = CLifeS_KLANGAUSG.LbS + 2 - CLSGlobals.MatrAusgNp.X; // 'Ebs=EbZ=0'
                }
            }

            // Rows follow the same rule as columns, using EbZ, LbZ, MatrAusgNp.Y and FensterGr.Y.
            if (CLifeS_KLANGAUSG.EbZ + 1 >= CLSGlobals.MatrAusgNp.Y) { // innerhalb der Zeilen
                Klangpos.Y = (CLifeS_KLANGAUSG.EbZ + 1 - CLSGlobals.MatrAusgNp.Y) * Zelldpos_Muster;
                if (CLifeS_KLANGAUSG.LbZ + 2 - CLSGlobals.MatrAusgNp.Y > CLSGlobals.FensterGr.Y) { // term.1: MRow=1023 für Spalten 'MatrSp=1024' und Fenster 960*768
                    ZeilenAnz = CLSGlobals.FensterGr.Y - (CLifeS_KLANGAUSG.EbZ + 1 - CLSGlobals.MatrAusgNp.Y);
                } else {
                    ZeilenAnz = CLifeS_KLANGAUSG.LbZ - CLifeS_KLANGAUSG.EbZ + 1;
                }
            } else { // term.2: außerhalb der im Fenster zur Darstellung kommenden Zeilen liegt
                Klangpos.Y = 0; // Barriere: Beginn der Datenliste
                if (CLifeS_KLANGAUSG.LbZ + 2 - CLSGlobals.MatrAusgNp.Y > CLSGlobals.FensterGr.Y) { // term.1
                    ZeilenAnz = CLSGlobals.FensterGr.Y;
                } else {
                    ZeilenAnz = CLifeS_KLANGAUSG.LbZ + 2 - CLSGlobals.MatrAusgNp.Y;
                }
                // Row EbZ is above the window, so the index built in row EbZ is moved down to the
                // first shown row, MatrAusgNp.Y - 1.
                MatrixXIndex += (CLSGlobals.MatrAusgNp.Y - CLifeS_KLANGAUSG.EbZ - 1) * CLifeS_KLANGAUSG.MatrixSpalten;
            }

            // HzKlangpos2 is set from the low-X, low-Y start before modes 4 to 6 move Klangpos;
            // unten_oben_pos reads its X for every row that begins at the low column.
            HzKlangpos2 = Klangpos; // für innen_außen_pos
            // Both direction flags start true, which means moving to higher indices, and Eckpunkt
            // starts at 1, so every pass begins in the same state; modes 4 to 6 turn the flags off
            // below.
            links_rechts = oben_unten = true;
            Eckpunkt = 1; // für aussen_innen_pos bzw. innen_aussen_pos

            // HzKlangpos3 is the opposite corner, SpaltenAnz - 1 and ZeilenAnz - 1 single cells
            // away: X 20 with 11 columns and Zelldpos_Muster 4 gives 60.
            HzKlangpos3.X = Klangpos.X + (SpaltenAnz - 1) * Zelldpos_Muster;
            HzKlangpos3.Y = Klangpos.Y + (ZeilenAnz - 1) * Zelldpos_Muster; // Ende rechte, untere Ecke

            //Initialisierung der Klangmodus 4, 5
            if (CLSGlobals.ClKlangmodus == 4 || CLSGlobals.ClKlangmodus == 5) {
                // Anfang rechte, untere Ecke
                MatrixXIndex += (ZeilenAnz - 1) * CLifeS_KLANGAUSG.MatrixSpalten + SpaltenAnz - 1; // letzter X-Index
                // Anfang rechte, untere Ecke
                Klangpos = HzKlangpos3;
                // Modes 4 and 5 start at the high corner, with MatrixXIndex moved to the last row
                // and column of the area, and both flags false so the first moves go to lower
                // indices.
                links_rechts = oben_unten = false;
            }
            //Initialisierung der Klangmodus 6
            if (CLSGlobals.ClKlangmodus == 6) {
                // Mitte
                MatrixXIndex += ZeilenAnz / 2 * CLifeS_KLANGAUSG.MatrixSpalten + SpaltenAnz / 2;
                // Mode 6 starts at the middle cell, using integer halves that round down, e.g. 11
                // columns give an offset of 5 cells.
                Klangpos.X += (SpaltenAnz / 2) * Zelldpos_Muster;
                Klangpos.Y += (ZeilenAnz / 2) * Zelldpos_Muster;
                links_rechts = oben_unten = false;
            }

            // Klangpos_Init true makes the next walker call stay on the start cell. The Hz values
            // set here come after the mode adjustments and are the reference the walkers return to
            // at each new row, column or ring.
            Klangpos_Init = true;
            HzKlangpos = Klangpos;
            HzMatrixXIndex = MatrixXIndex;
            HzSpaltenAnz = SpaltenAnz;
            HzZeilenAnz = ZeilenAnz;

            //Wenn kein Merkmalsfeld vorhanden ist, wird die Klangausgabe nicht eingeschaltet
            if (SpaltenAnz <= Zelldvar && ZeilenAnz <= Zelldvar) {
                // With at most one step in both directions there is nothing to walk, so output is
                // switched off at once.
                CLifeS_KLANGAUSG.ClKlangausgabe = false;
            }

            //zeichnet die im CLife.FormPanel den leeren Zelle für die Klangausgabe; im Gegensatz zum 
            //'CLS->Grafikausgabe' wird das Bild dabei nicht weiss, sondern hellblau gezeichnet
            if (CLSGlobals.Klanggrafik) {
                // Clears the drawing surface with palette entry 0 before the new pass draws its
                // cells.
                BGlobals.GDIPlus.Clear(CLSGlobals.ZellenPal[0]);
            }
        }

        /// <summary>
        /// Klangausgabe der Grafik von oben nach unten.
        /// </summary>
        /// <param name="Musterausgabe">Musterausgabe</param>
        /// <param name="ClKlangausgabe">Grafikklangausgabe</param>
        private void oben_unten_pos(bool Musterausgabe, ref bool ClKlangausgabe) {
            // Mode 1: a normal call moves one step to higher columns. The first call after
            // InitKlangpos skips this, because Klangpos_Init is still true, and stays on the start
            // cell.
            if (!Klangpos_Init) {
                SpaltenAnz -= Zelldvar;
                MatrixXIndex += Zelldvar;
                Klangpos.X += Zelldpos;
            }

            // Once the row is used up the walk goes Zelldvar matrix rows down and back to the low
            // column. The index is rebuilt from HzMatrixXIndex and the rows consumed: HzZeilenAnz
            // 10, Zelldvar 2 and ZeilenAnz now 8 give HzMatrixXIndex + 2 * MatrixSpalten.
            // ZeilenAnz is kept at 1 or more.
            if (SpaltenAnz <= 0) { // am Ende der horizontale Richtung
                ZeilenAnz -= Zelldvar;
                if (ZeilenAnz <= 0) {
                    ZeilenAnz = 1;
                }
                SpaltenAnz = HzSpaltenAnz;
                MatrixXIndex = HzMatrixXIndex + (HzZeilenAnz - ZeilenAnz) * CLifeS_KLANGAUSG.MatrixSpalten;
                Klangpos.X = HzKlangpos.X;
                Klangpos.Y += Zelldpos;
                // Marks the new row so the pattern trimming below runs for it within this same
                // call.
                Klangpos_Init = true;
            }

            // Pattern trimming runs only at a new row or the start, and only when more than one
            // step remains. The decimal variant also compares the Zelldvar matrix rows that one
            // step covers.
            if(Musterausgabe && SpaltenAnz > Zelldvar && Klangpos_Init) {
                //oben_unten_pos_Init() für fraktale Muster
                if (CLSGlobals.Dezimaler_Z_d) {
                    Dezimal_oben_unten_pos_Init();
                } else {
                    Einfach_oben_unten_pos_Init();
                }
            }
            // Cleared on every call, so the next call takes a normal step.
            Klangpos_Init = false;
            // Output ends once both the current row and the remaining rows are down to one step.
            if (SpaltenAnz <= Zelldvar && ZeilenAnz <= Zelldvar) {
                ClKlangausgabe = false;
            }
        }

        /// <summary>
        /// Klangausgabe des einfachen Musters von der Grafik von oben nach unten.
        /// </summary>
        private void Einfach_oben_unten_pos_Init() {
            // Trims the current row to its live stretch: it first skips empty steps from the low
            // end, then shortens SpaltenAnz so the row ends at its last live step. With Zelldvar 1
            // and the row . . X . X . . (SpaltenAnz 7), two skips leave SpaltenAnz 5 at the first
            // X. The scan then sees . X . . and AbstLZ goes 4, 5, 4, 3, so X . X remains.
            int AbstLZ,  HzX, HzFelderanz;

            short MatrixzellenWert = CLifeS_KLANGAUSG.MatrixX[MatrixXIndex];
            // The skip keeps at least one step even if that cell is empty, so an all-empty row
            // still ends with a small count and the walker moves on to the next row.
            while (SpaltenAnz > Zelldvar && (MatrixzellenWert & 128) == 0) {
                MatrixXIndex += Zelldvar;
                MatrixzellenWert = CLifeS_KLANGAUSG.MatrixX[MatrixXIndex];
                Klangpos.X += Zelldpos;
                SpaltenAnz -= Zelldvar;
            }

            HzX = MatrixXIndex;
            AbstLZ = HzFelderanz = SpaltenAnz;
            // AbstLZ returns to the full remaining count at each live step and drops by one step
            // at each empty one, so it ends equal to the count up to the last live step.
            while (HzFelderanz > Zelldvar) {
                HzX += Zelldvar;
                HzFelderanz -= Zelldvar;
                MatrixzellenWert = CLifeS_KLANGAUSG.MatrixX[HzX];
                if ((MatrixzellenWert & 128) != 0) {
                    AbstLZ = SpaltenAnz;
                } else {
                    AbstLZ -= Zelldvar;
                }
            }
            SpaltenAnz = AbstLZ;
        }

        /// <summary>
        /// Klangausgabe der dezimale Grafik von oben nach unten.
        /// </summary>
        private void Dezimal_oben_unten_pos_Init() {
            // Within one step of Zelldvar matrix rows, finds the row whose live stretch is
            // longest, counted in single cells rather than steps, and moves the walk onto it. Each
            // row is first skipped to its first live cell, then trimmed after its last live cell,
            // as in the simple variant.
            int AbstLZ, HzFelderanz, HzAbstSpZ, MaxAbstSpZ, HzX, MaxHzX, Zeilenanfang, Zeilenzaehler;
            float HzKlangpos, MaxKlangpos;
            short MatrixzellenWert = CLifeS_KLANGAUSG.MatrixX[MatrixXIndex];

            AbstLZ = SpaltenAnz;
            MaxAbstSpZ = 0;
            // Inspects Zelldvar rows, or fewer when fewer rows remain.
            if (ZeilenAnz >= Zelldvar) {
                Zeilenzaehler = Zelldvar;
            } else {
                Zeilenzaehler = ZeilenAnz;
            }

            // Zeilenanfang holds the start of each inspected row; MaxHzX and MaxKlangpos hold the
            // best row's start found so far.
            Zeilenanfang = MaxHzX = MatrixXIndex;
            MaxKlangpos = HzKlangpos = Klangpos.X;
            while (Zeilenzaehler > 0) { // Schleife von Merkmalsfeld zu Merkmalsfeld
                // Skipping moves by single cells and Zelldpos_Muster pixels, finer than the
                // walker's own steps.
                while (SpaltenAnz > 1 && (MatrixzellenWert & 128) == 0) { // definiertes Zellenteil gefunden ?
                    MatrixXIndex += 1;
                    MatrixzellenWert = CLifeS_KLANGAUSG.MatrixX[MatrixXIndex];
                    Klangpos.X += Zelldpos_Muster;
                    SpaltenAnz -= 1;
                }

                HzX = MatrixXIndex;
                HzFelderanz = HzAbstSpZ = SpaltenAnz;
                while (HzFelderanz > 1) {
                    HzX += 1;
                    HzFelderanz -= 1;
                    MatrixzellenWert = CLifeS_KLANGAUSG.MatrixX[HzX];
                    if ((MatrixzellenWert & 128) != 0) {
                        HzAbstSpZ = SpaltenAnz;
                    } else {
                        HzAbstSpZ -= 1;
                    }
                }

                SpaltenAnz = HzAbstSpZ;
                // A longer stretch becomes the best. Its start index is moved back up to the
                // block's first row by the rows already inspected: a match in the third row
                // (Zeilenzaehler Zelldvar - 2) subtracts 2 * MatrixSpalten. The walker therefore
                // stays in its step row but starts at the chosen column.
                if (SpaltenAnz > MaxAbstSpZ) {
                    MaxAbstSpZ = SpaltenAnz;
                    if (ZeilenAnz >= Zelldvar) {
                        MaxHzX = MatrixXIndex - (Zelldvar - Zeilenzaehler) * CLifeS_KLANGAUSG.MatrixSpalten;
                    } else {
                        MaxHzX = MatrixXIndex - (ZeilenAnz - Zeilenzaehler) * CLifeS_KLANGAUSG.MatrixSpalten;
                    }
                    MaxKlangpos = Klangpos.X;
                    // A stretch as long as the untrimmed row cannot be beaten, so the search stops
                    // early.
                    if (MaxAbstSpZ >= AbstLZ) { // die längste Merkmalszeile wurde gefunden
                        break;
                    }
                }
                // Restores the count, X and index for the next row, one matrix row lower.
                SpaltenAnz = AbstLZ;
                Zeilenanfang += CLifeS_KLANGAUSG.MatrixSpalten;
                MatrixXIndex = Zeilenanfang;
                MatrixzellenWert = CLifeS_KLANGAUSG.MatrixX[MatrixXIndex];
                Klangpos.X = HzKlangpos;
                Zeilenzaehler -= 1;
            }

            // The walker continues from the best row's column with that row's trimmed length, in
            // the original step row.
            SpaltenAnz = MaxAbstSpZ; // horizontale Felderanzahl
            MatrixXIndex = MaxHzX;
            Klangpos.X = MaxKlangpos;
        }

        /// <summary>
        /// Klangausgabe der Grafik von unten nach oben.
        /// </summary>
        /// <param name="Musterausgabe">Musterausgabe.</param>
        /// <param name="ClKlangausgabe">Grafikklangausgabe.</param>
        private void unten_oben_pos(bool Musterausgabe, ref bool ClKlangausgabe) {
            // Mode 4 starts at the high corner. Each call moves one step in the direction given by
            // links_rechts, except the first call after InitKlangpos.
            if (!Klangpos_Init) {
                SpaltenAnz -= Zelldvar;
                if (links_rechts) {
                    MatrixXIndex += Zelldvar;
                    Klangpos.X += Zelldpos;
                } else {
                    MatrixXIndex -= Zelldvar;
                    Klangpos.X -= Zelldpos;
                }
            }

            // At the end of a row the walk goes up Zelldvar rows and reverses direction, giving a
            // back-and-forth path. After a rightward row it restarts at the high column, with X
            // from HzKlangpos, moving left. After a leftward row it restarts at the low column,
            // HzSpaltenAnz - 1 cells back with X from HzKlangpos2, moving right.
            if (SpaltenAnz <= 0) { // am Ende der horizontale Richtung
                ZeilenAnz -= Zelldvar;
                if (ZeilenAnz <= 0) {
                    ZeilenAnz = 1;
                }
                SpaltenAnz = HzSpaltenAnz;
                Klangpos.Y -= Zelldpos;

                if (links_rechts) {
                    links_rechts = false;
                    MatrixXIndex = HzMatrixXIndex - (HzZeilenAnz - ZeilenAnz) * CLifeS_KLANGAUSG.MatrixSpalten;
                    Klangpos.X = HzKlangpos.X;
                } else {
                    links_rechts = true;
                    MatrixXIndex = HzMatrixXIndex - (HzZeilenAnz - ZeilenAnz) * CLifeS_KLANGAUSG.MatrixSpalten - HzSpaltenAnz + 1;
                    Klangpos.X = HzKlangpos2.X;
                }
                Klangpos_Init = true;
            }

            // Trimming for the new row runs in the direction just chosen.
            if (Musterausgabe && SpaltenAnz > Zelldvar && Klangpos_Init) {
                //unten_oben_pos_Init() für fraktale Muster
                if (CLSGlobals.Dezimaler_Z_d) {
                    Dezimal_unten_oben_pos_Init();
                } else {
                    Einfach_unten_oben_pos_Init();
                }
            }
            Klangpos_Init = false;
            // Output ends once both the current row and the remaining rows are down to one step.
            if (SpaltenAnz <= Zelldvar && ZeilenAnz <= Zelldvar) {
                ClKlangausgabe = false;
            }
        }

        /// <summary>
        /// Klangausgabe des einfachen Musters von der Grafik von unten nach oben.
        /// </summary>
        private void Einfach_unten_oben_pos_Init() {
            // Same trimming as Einfach_oben_unten_pos_Init, but every move follows links_rechts,
            // so the row is trimmed from whichever end the walk starts at; the spiral walkers use
            // it as well.
            int AbstLZ, HzX, HzFelderanz;

            short MatrixzellenWert = CLifeS_KLANGAUSG.MatrixX[MatrixXIndex];
            while (SpaltenAnz > Zelldvar && (MatrixzellenWert & 128) == 0) {
                if (links_rechts) {
                    MatrixXIndex += Zelldvar;
                    Klangpos.X += Zelldpos;
                } else {
                    MatrixXIndex -= Zelldvar;
                    Klangpos.X -= Zelldpos;
                }
                MatrixzellenWert = CLifeS_KLANGAUSG.MatrixX[MatrixXIndex];
                SpaltenAnz -= Zelldvar;
            }


            HzX = MatrixXIndex;
            AbstLZ = HzFelderanz = SpaltenAnz;
            while (HzFelderanz > Zelldvar) {
                if (links_rechts) {
                    HzX += Zelldvar;
                } else {
                    HzX -= Zelldvar;
                }
                HzFelderanz -= Zelldvar;

                MatrixzellenWert = CLifeS_KLANGAUSG.MatrixX[HzX];
                if ((MatrixzellenWert & 128) != 0) {
                    AbstLZ = SpaltenAnz;
                } else {
                    AbstLZ -= Zelldvar;
                }
            }
            SpaltenAnz = AbstLZ;
        }

        /// <summary>
        /// Klangausgabe der dezimale Grafik von unten nach oben.
        /// </summary>
        private void Dezimal_unten_oben_pos_Init() {
            // Decimal trimming for upward walks: inspects up to Zelldvar rows, each one matrix row
            // further up, and scans each row in the direction given by links_rechts.
            int AbstLZ, HzFelderanz, HzAbstSpZ, MaxAbstSpZ, HzX, MaxHzX, Zeilenanfang, Zeilenzaehler;
            float HzKlangpos, MaxKlangpos;
            short MatrixzellenWert = CLifeS_KLANGAUSG.MatrixX[MatrixXIndex];

            AbstLZ = SpaltenAnz;
            MaxAbstSpZ = 0;
            if (ZeilenAnz >= Zelldvar) {
                Zeilenzaehler = Zelldvar;
            } else {
                Zeilenzaehler = ZeilenAnz;
            }

            Zeilenanfang = MaxHzX = MatrixXIndex;
            MaxKlangpos = HzKlangpos = Klangpos.X;
            while (Zeilenzaehler > 0) { // Schleife von Merkmalsfeld zu Merkmalsfeld
                while (SpaltenAnz > 1 && (MatrixzellenWert & 128) == 0) { // definiertes Zellenteil gefunden ?
                    //tastet die horizontalen Diagrammelemente einer Zeile ab bis Merkmalspunkt bzw. -feld vorhanden ist
                    if (links_rechts) {
                        MatrixXIndex += 1;
                        Klangpos.X += Zelldpos_Muster;
                    } else {
                        MatrixXIndex -= 1;
                        Klangpos.X -= Zelldpos_Muster;
                    }
                    MatrixzellenWert = CLifeS_KLANGAUSG.MatrixX[MatrixXIndex];
                    SpaltenAnz -= 1;
                }

                //berechnet die horizontale Druchlaufmerkmalsfelderanzahl
                HzX = MatrixXIndex;
                HzFelderanz = HzAbstSpZ = SpaltenAnz;
                while (HzFelderanz > 1) {
                    if (links_rechts) {
                        HzX += 1;
                    } else {
                        HzX -= 1;
                    }
                    HzFelderanz -= 1;

                    MatrixzellenWert = CLifeS_KLANGAUSG.MatrixX[HzX];
                    if ((MatrixzellenWert & 128) != 0) {
                        HzAbstSpZ = SpaltenAnz;
                    } else {
                        HzAbstSpZ -= 1;
                    }
                }

                //vergleicht der Merkmalsdruchläufe der hor. Zeilen und bestimmt die wo das Maximum ist
                SpaltenAnz = HzAbstSpZ;
                if (SpaltenAnz > MaxAbstSpZ) {
                    MaxAbstSpZ = SpaltenAnz;
                    // Projects the best start onto the last row the search would reach,
                    // Zeilenzaehler - 1 rows further up. With Zelldvar 3 and the best match in the
                    // second row inspected (Zeilenzaehler 2), one more row is subtracted, landing
                    // on the third.
                    MaxHzX = MatrixXIndex - (Zeilenzaehler - 1) * CLifeS_KLANGAUSG.MatrixSpalten;
                    MaxKlangpos = Klangpos.X;
                    if (MaxAbstSpZ >= AbstLZ) { // die längste Merkmalszeile wurde gefunden
                        break;
                    }
                }
                SpaltenAnz = AbstLZ;

                // The next inspected row is one matrix row up.
                Zeilenanfang -= CLifeS_KLANGAUSG.MatrixSpalten;
                MatrixXIndex = Zeilenanfang;
                MatrixzellenWert = CLifeS_KLANGAUSG.MatrixX[MatrixXIndex];
                Klangpos.X = HzKlangpos;

                Zeilenzaehler -= 1;
            }

            SpaltenAnz = MaxAbstSpZ; // horizontale Felderanzahl
            MatrixXIndex = MaxHzX;
            Klangpos.X = MaxKlangpos;
        }

        /// <summary>
        /// Klangausgabe der Grafik von links nach rechts.
        /// </summary>
        /// <param name="Musterausgabe">Musterausgabe.</param>
        /// <param name="ClKlangausgabe">Grafikklangausgabe.</param>
        private void links_rechts_pos(bool Musterausgabe, ref bool ClKlangausgabe) {
            // Mode 2 walks column by column. Each call moves one step down when oben_unten is true
            // and up when it is false, except the first call after InitKlangpos.
            if (!Klangpos_Init) {
                ZeilenAnz -= Zelldvar;
                if (oben_unten) {
                    MatrixXIndex += Zelldvar * CLifeS_KLANGAUSG.MatrixSpalten;
                    Klangpos.Y += Zelldpos;
                } else {
                    MatrixXIndex -= Zelldvar * CLifeS_KLANGAUSG.MatrixSpalten;
                    Klangpos.Y -= Zelldpos;
                }
            }

            // When a column is used up the walk moves one step right and reverses its vertical
            // direction. After a downward column it starts at the last row (HzZeilenAnz - 1) of
            // the next column moving up, and after an upward one at the first row, HzKlangpos.Y,
            // moving down. HzSpaltenAnz - SpaltenAnz is the number of columns consumed.
            if (ZeilenAnz <= 0) { // am Ende der vertikale Richtung und somit am Anfang einer neuen Spalte
                SpaltenAnz -= Zelldvar;
                if (SpaltenAnz <= 0) {
                    SpaltenAnz = 1;
                }
                ZeilenAnz = HzZeilenAnz;
                Klangpos.X += Zelldpos;

                if (oben_unten) {
                    MatrixXIndex = HzMatrixXIndex + (HzZeilenAnz - 1) * CLifeS_KLANGAUSG.MatrixSpalten + HzSpaltenAnz - SpaltenAnz;
                    Klangpos.Y = HzKlangpos3.Y;
                    oben_unten = false;
                } else {
                    MatrixXIndex = HzMatrixXIndex + HzSpaltenAnz - SpaltenAnz;
                    Klangpos.Y = HzKlangpos.Y;
                    oben_unten = true;
                }
                Klangpos_Init = true;
            }

            // Trimming runs on the new column in its new direction.
            if (Musterausgabe && ZeilenAnz > Zelldvar && Klangpos_Init) {
                //links_rechts_pos_Init für fraktale Muster
                if (CLSGlobals.Dezimaler_Z_d) {
                    Dezimal_links_rechts_pos_Init();
                } else {
                    Einfach_links_rechts_pos_Init();
                }
            }
            Klangpos_Init = false;
            if (ZeilenAnz <= Zelldvar && SpaltenAnz <= Zelldvar) {
                ClKlangausgabe = false;
            }
        }

        /// <summary>
        /// Klangausgabe des einfachen Musters von der Grafik von links nach rechts.
        /// </summary>
        private void Einfach_links_rechts_pos_Init() {
            // Column form of the simple trimming: skips empty steps along the column in the
            // oben_unten direction, Zelldvar rows per step, then shortens ZeilenAnz to end at the
            // last live step.
            int AbstLZ, HzX, HzFelderanz;

            short MatrixzellenWert = CLifeS_KLANGAUSG.MatrixX[MatrixXIndex];
            while (ZeilenAnz > Zelldvar && (MatrixzellenWert & 128) == 0) {
                if (oben_unten) {
                    MatrixXIndex += Zelldvar * CLifeS_KLANGAUSG.MatrixSpalten;
                    Klangpos.Y += Zelldpos;
                } else {
                    MatrixXIndex -= Zelldvar * CLifeS_KLANGAUSG.MatrixSpalten;
                    Klangpos.Y -= Zelldpos;
                }
                MatrixzellenWert = CLifeS_KLANGAUSG.MatrixX[MatrixXIndex];
                ZeilenAnz -= Zelldvar;
            }

            HzX = MatrixXIndex;
            AbstLZ = HzFelderanz = ZeilenAnz;
            while (HzFelderanz > Zelldvar) {
                if (oben_unten) {
                    HzX += Zelldvar * CLifeS_KLANGAUSG.MatrixSpalten;
                } else {
                    HzX -= Zelldvar * CLifeS_KLANGAUSG.MatrixSpalten;
                }
                HzFelderanz -= Zelldvar;

                MatrixzellenWert = CLifeS_KLANGAUSG.MatrixX[HzX];
                if ((MatrixzellenWert & 128) != 0) {
                    AbstLZ = ZeilenAnz;
                } else {
                    AbstLZ -= Zelldvar;
                }
            }
            ZeilenAnz = AbstLZ;
        }

        /// <summary>
        /// Klangausgabe der dezimale Grafik von links nach rechts.
        /// </summary>
        private void Dezimal_links_rechts_pos_Init() {
            // Searches Zelldvar neighbouring columns, toward higher column indices, for the
            // longest live stretch along the column. It scans single cells in the oben_unten
            // direction and moves the walk onto the best stretch.
            int AbstLZ, HzFelderanz, HzAbstSpZ, MaxAbstSpZ, HzX, MaxHzX, Spaltenanfang, Spaltenzaehler;
            float HzKlangpos, MaxKlangpos;
            short MatrixzellenWert = CLifeS_KLANGAUSG.MatrixX[MatrixXIndex];

            AbstLZ = ZeilenAnz;
            MaxAbstSpZ = 0;
            Spaltenzaehler = Zelldvar;

            Spaltenanfang = MaxHzX = MatrixXIndex;
            MaxKlangpos = HzKlangpos = Klangpos.Y;
            while (Spaltenzaehler > 0) { // Schleife von Merkmalsfeld zu Merkmalsfeld
                while (ZeilenAnz > 1 && (MatrixzellenWert & 128) == 0) { // definiertes Zellenteil gefunden ?
                    if (oben_unten) {
                        MatrixXIndex += CLifeS_KLANGAUSG.MatrixSpalten;
                        Klangpos.Y += Zelldpos_Muster;
                    } else {
                        MatrixXIndex -= CLifeS_KLANGAUSG.MatrixSpalten;
                        Klangpos.Y -= Zelldpos_Muster;
                    }
                    MatrixzellenWert = CLifeS_KLANGAUSG.MatrixX[MatrixXIndex];
                    ZeilenAnz -= 1;
                }

                HzX = MatrixXIndex;
                HzFelderanz = HzAbstSpZ = ZeilenAnz;
                while (HzFelderanz > 1) {
                    if (oben_unten) {
                        HzX += CLifeS_KLANGAUSG.MatrixSpalten;
                    } else {
                        HzX -= CLifeS_KLANGAUSG.MatrixSpalten;
                    }
                    HzFelderanz -= 1;

                    MatrixzellenWert = CLifeS_KLANGAUSG.MatrixX[HzX];
                    if ((MatrixzellenWert & 128) != 0) {
                        HzAbstSpZ = ZeilenAnz;
                    } else {
                        HzAbstSpZ -= 1;
                    }
                }

                ZeilenAnz = HzAbstSpZ;
                if (ZeilenAnz > MaxAbstSpZ) {
                    MaxAbstSpZ = ZeilenAnz;
                    // The chosen start is moved back to the block's first column by the columns
                    // already inspected, and keeps the row the search found.
                    MaxHzX = MatrixXIndex - (Zelldvar - Spaltenzaehler);
                    MaxKlangpos = Klangpos.Y;
                    if (MaxAbstSpZ >= AbstLZ) {
                        break;
                    }
                }
                ZeilenAnz = AbstLZ;

                // The next inspected column is one to the right, from the same start row.
                Spaltenanfang += 1;
                MatrixXIndex = Spaltenanfang;
                MatrixzellenWert = CLifeS_KLANGAUSG.MatrixX[MatrixXIndex];
                Klangpos.Y = HzKlangpos;
                Spaltenzaehler -= 1;
            }

            ZeilenAnz = MaxAbstSpZ;
            MatrixXIndex = MaxHzX;
            Klangpos.Y = MaxKlangpos;
        }

        /// <summary>
        /// Klangausgabe der Grafik von rechts nach links.
        /// </summary>
        /// <param name="Musterausgabe">Musterausgabe.</param>
        /// <param name="ClKlangausgabe">Grafikklangausgabe.</param>
        private void rechts_links_pos(bool Musterausgabe, ref bool ClKlangausgabe) {
            // Mode 5 starts at the high corner and walks every column toward lower rows only; a
            // normal call moves one step up.
            if (!Klangpos_Init) { // Mustergrafik
                ZeilenAnz -= Zelldvar;
                MatrixXIndex -= Zelldvar * CLifeS_KLANGAUSG.MatrixSpalten;
                Klangpos.Y -= Zelldpos;
            }

            // When a column is used up the walk returns to the start row HzKlangpos.Y and moves
            // one step left. The index is HzMatrixXIndex minus the columns consumed: HzSpaltenAnz
            // 10 and SpaltenAnz 9 give HzMatrixXIndex - 1.
            if (ZeilenAnz <= 0) { // am Ende der vertikale Richtung
                SpaltenAnz -= Zelldvar;
                if (SpaltenAnz <= 0) {
                    SpaltenAnz = 1;
                }
                ZeilenAnz = HzZeilenAnz;
                Klangpos.Y = HzKlangpos.Y;
                Klangpos.X -= Zelldpos;
                //Paletteausgabe 4, d.h. Schachbrett
                MatrixXIndex = HzMatrixXIndex - HzSpaltenAnz + SpaltenAnz;
                Klangpos_Init = true;
            }

            if (Musterausgabe && ZeilenAnz > Zelldvar && Klangpos_Init) {
                // rechts_links_pos_Init für fraktale Muster
                if (CLSGlobals.Dezimaler_Z_d) {
                    Dezimal_rechts_links_pos_Init();
                } else {
                    Einfach_rechts_links_pos_Init();
                }
            }
            Klangpos_Init = false;
            if (ZeilenAnz <= Zelldvar && SpaltenAnz <= Zelldvar) {
                ClKlangausgabe = false;
            }
        }

        /// <summary>
        /// Klangausgabe des einfachen Musters von der Grafik von rechts nach links.
        /// </summary>
        private void Einfach_rechts_links_pos_Init() {
            // Upward-only form of the simple column trimming, used by rechts_links_pos.
            int AbstLZ, HzX, HzFelderanz;

            short MatrixzellenWert = CLifeS_KLANGAUSG.MatrixX[MatrixXIndex];
            while (ZeilenAnz > Zelldvar && (MatrixzellenWert & 128) == 0) {
                MatrixXIndex -= Zelldvar * CLifeS_KLANGAUSG.MatrixSpalten;
                Klangpos.Y -= Zelldpos;
                MatrixzellenWert = CLifeS_KLANGAUSG.MatrixX[MatrixXIndex];
                ZeilenAnz -= Zelldvar;
            }

            HzX = MatrixXIndex;
            AbstLZ = HzFelderanz = ZeilenAnz;
            while (HzFelderanz > Zelldvar) {
                HzX -= Zelldvar * CLifeS_KLANGAUSG.MatrixSpalten;
                HzFelderanz -= Zelldvar;
                MatrixzellenWert = CLifeS_KLANGAUSG.MatrixX[HzX];
                if ((MatrixzellenWert & 128) != 0) {
                    AbstLZ = ZeilenAnz;
                } else {
                    AbstLZ -= Zelldvar;
                }
            }
            ZeilenAnz = AbstLZ;
        }

        /// <summary>
        /// Klangausgabe der dezimale Grafik von rechts nach links.
        /// </summary>
        private void Dezimal_rechts_links_pos_Init() {
            // Inspects Zelldvar columns toward lower column indices, each scanned upward cell by
            // cell, and keeps the longest live stretch.
            int AbstLZ, HzFelderanz, HzAbstSpZ, MaxAbstSpZ, HzX, MaxHzX, Spaltenanfang, Spaltenzaehler;
            float HzKlangpos, MaxKlangpos;
            short MatrixzellenWert = CLifeS_KLANGAUSG.MatrixX[MatrixXIndex];

            AbstLZ = ZeilenAnz;
            MaxAbstSpZ = 0;
            Spaltenzaehler = Zelldvar;

            Spaltenanfang = MaxHzX = MatrixXIndex;
            MaxKlangpos = HzKlangpos = Klangpos.Y;
            while (Spaltenzaehler > 0) { // Schleife von Merkmalsfeld zu Merkmalsfeld
                while (ZeilenAnz > 1 && (MatrixzellenWert & 128) == 0) { // definiertes Zellenteil gefunden ?
                    MatrixXIndex -= CLifeS_KLANGAUSG.MatrixSpalten;
                    Klangpos.Y -= Zelldpos_Muster;
                    MatrixzellenWert = CLifeS_KLANGAUSG.MatrixX[MatrixXIndex];
                    ZeilenAnz -= 1;
                }

                HzX = MatrixXIndex;
                HzFelderanz = HzAbstSpZ = ZeilenAnz;
                while (HzFelderanz > 1) {
                    HzX -= CLifeS_KLANGAUSG.MatrixSpalten;
                    HzFelderanz -= 1;

                    MatrixzellenWert = CLifeS_KLANGAUSG.MatrixX[HzX];
                    if ((MatrixzellenWert & 128) != 0) {
                        HzAbstSpZ = ZeilenAnz;
                    } else {
                        HzAbstSpZ -= 1;
                    }
                }

                ZeilenAnz = HzAbstSpZ;
                if (ZeilenAnz > MaxAbstSpZ) {
                    MaxAbstSpZ = ZeilenAnz;
                    // Projects the start onto the last column the search would reach,
                    // Spaltenzaehler - 1 columns further left. With Zelldvar 2 and the best in the
                    // first column (Spaltenzaehler 2), this gives MatrixXIndex - 1.
                    MaxHzX = MatrixXIndex - Spaltenzaehler + 1;
                    MaxKlangpos = Klangpos.Y;
                    if (MaxAbstSpZ >= AbstLZ) {
                        break;
                    }
                }
                ZeilenAnz = AbstLZ;

                // The next inspected column is one to the left.
                Spaltenanfang -= 1;
                MatrixXIndex = Spaltenanfang;
                MatrixzellenWert = CLifeS_KLANGAUSG.MatrixX[MatrixXIndex];
                Klangpos.Y = HzKlangpos;
                Spaltenzaehler -= 1;
            }

            ZeilenAnz = MaxAbstSpZ;
            MatrixXIndex = MaxHzX;
            Klangpos.Y = MaxKlangpos;
        }

        /// <summary>
        /// Klangausgabe der Grafik von links-oben nach recht-oben, dann nach rechts-unten,
        /// dann nach links-unten und zum Schluss nach links links-oben zurück. Von aussen nach innen.
        /// </summary>
        /// <param name="Musterausgabe">Musterausgabe.</param>
        /// <param name="ClKlangausgabe">Grafikklangausgabe.</param>
        private void aussen_innen_pos(bool Musterausgabe, ref bool ClKlangausgabe) {
            // Spiral from the outer edge inward, one step per call, driven by Eckpunkt. Side 1
            // walks the ring's first row to higher columns, side 2 its last column to higher rows,
            // side 3 its last row to lower columns and side 4 its first column to lower rows; then
            // side 1 starts the next inner ring. Each side covers HzSpaltenAnz or HzZeilenAnz
            // cells, one step short of the ring, so the next side's corner is still unvisited.
            // With 10 columns and Zelldvar 1, HzSpaltenAnz is 9, side 1 visits columns 0 to 8 and
            // side 2 starts in column 9.
            if (Eckpunkt == 1) { // unten links
                if (Klangpos_Init) {
                    // On the first call the ring spans are reduced by one step, with Zelldvar as
                    // the smallest span, so each side stops short of its far corner.
                    HzSpaltenAnz -= Zelldvar;
                    SpaltenAnz -= Zelldvar;
                    HzZeilenAnz -= Zelldvar;
                    ZeilenAnz -= Zelldvar;
                    if (ZeilenAnz < Zelldvar) {
                        ZeilenAnz = HzZeilenAnz = Zelldvar;
                    }
                    if (SpaltenAnz < Zelldvar) {
                        SpaltenAnz = HzSpaltenAnz = Zelldvar;
                    }
                    if (Musterausgabe) {
                        //unten_oben_pos_Init() für fraktale Muster
                        if (CLSGlobals.Dezimaler_Z_d) {  // fraktales Muster
                            Dezimal_unten_oben_pos_Init();
                        } else {
                            Einfach_unten_oben_pos_Init();
                        }
                    }
                    Klangpos_Init = false;
                } else if (u_o_pos_Init) {
                    // Side 4 has finished. The next ring is two steps narrower and shorter (9
                    // becomes 7 with Zelldvar 1), starts one step diagonally inward, and moves
                    // HzKlangpos and HzKlangpos3 in by one step each.
                    HzSpaltenAnz -= Zelldvar * 2;
                    HzZeilenAnz -= Zelldvar * 2;
                    SpaltenAnz = HzSpaltenAnz;
                    ZeilenAnz = HzZeilenAnz;
                    // Both spans are set to 0 so the end test at the bottom stops the output.
                    if (HzZeilenAnz < 0 || HzSpaltenAnz < 0) { // d.h. innerer Anfang ist erreicht, Grafik ist abgeklingt
                        HzZeilenAnz = HzSpaltenAnz = 0;
                    } else {
                        links_rechts = oben_unten = true;
                        MatrixXIndex = HzMatrixXIndex + Zelldvar * (1 + CLifeS_KLANGAUSG.MatrixSpalten);
                        HzMatrixXIndex = MatrixXIndex;

                        Klangpos.X = HzKlangpos.X + Zelldpos;
                        Klangpos.Y = HzKlangpos.Y + Zelldpos;
                        HzKlangpos = Klangpos;

                        HzKlangpos3.X -= Zelldpos;
                        HzKlangpos3.Y -= Zelldpos;

                        if (Musterausgabe) {
                             //unten_oben_pos_Init() für fraktale Muster
                             if (CLSGlobals.Dezimaler_Z_d) { // fraktales Muster
                                Dezimal_unten_oben_pos_Init();
                             } else {
                                Einfach_unten_oben_pos_Init();
                        }
                    }
                    }
                    u_o_pos_Init = false;
                } else {
                    // A normal step along the first row to higher columns.
                    SpaltenAnz -= Zelldvar;
                    MatrixXIndex += Zelldvar;
                    Klangpos.X += Zelldpos;
                }

                if (SpaltenAnz <= Zelldvar) { // am Ende der horizontale Richtung
                    Eckpunkt = 2; // untere rechten Ecke
                    l_r_pos_Init = true;
                }
            } else if (Eckpunkt == 2) { // unten rechten Ecke
                if (l_r_pos_Init) {
                    // Side 2 starts in the ring's last column, HzSpaltenAnz cells from
                    // HzMatrixXIndex, at the first row. It trims downward because oben_unten is
                    // still true from the ring start.
                    MatrixXIndex = HzMatrixXIndex + HzSpaltenAnz;
                    Klangpos.X = HzKlangpos3.X;
                    Klangpos.Y = HzKlangpos.Y;
                    l_r_pos_Init = false;
                    if (Musterausgabe) {
                        //links_rechts_pos_Init für fraktale Muster
                        if (CLSGlobals.Dezimaler_Z_d) { // fraktales Muster
                            Dezimal_links_rechts_pos_Init();
                        } else {
                            Einfach_links_rechts_pos_Init();
                        }
                    }
                } else {
                    ZeilenAnz -= Zelldvar;
                    MatrixXIndex += Zelldvar * CLifeS_KLANGAUSG.MatrixSpalten;
                    Klangpos.Y += Zelldpos;
                }

                if (ZeilenAnz <= Zelldvar) { // am Ende der vertikale Richtung
                    ZeilenAnz = Zelldvar;
                    Eckpunkt = 3; // nach oben belibenge, oben rechten Ecke
                    u_o_pos_Init = true;
                }
            } else if (Eckpunkt == 3) { // oben rechten Ecke
                if (u_o_pos_Init) {
                    // Side 3 starts at the far corner, HzZeilenAnz rows down and HzSpaltenAnz
                    // columns right, and turns links_rechts off so trimming and stepping go to
                    // lower columns.
                    SpaltenAnz = HzSpaltenAnz;
                    MatrixXIndex = HzMatrixXIndex + HzZeilenAnz * CLifeS_KLANGAUSG.MatrixSpalten + HzSpaltenAnz;
                    Klangpos.X = HzKlangpos3.X;
                    Klangpos.Y = HzKlangpos3.Y;
                    links_rechts = u_o_pos_Init = false;
                    if (Musterausgabe) {
                        //unten_oben_pos_Init() für fraktale Muster
                        if (CLSGlobals.Dezimaler_Z_d) { // fraktales Muster
                            Dezimal_unten_oben_pos_Init();
                        } else {
                            Einfach_unten_oben_pos_Init();
                        }
                    }
                } else {
                    SpaltenAnz -= Zelldvar;
                    MatrixXIndex -= Zelldvar;
                    Klangpos.X -= Zelldpos;
                }

                if (SpaltenAnz <= Zelldvar) { // am Ende der horizontale Richtung
                    Eckpunkt = 4; // nach oben verbliebene, linke  unten Ecke
                    l_r_pos_Init = true;
                }
            } else if (Eckpunkt == 4) { // links oben Ecke
                if (l_r_pos_Init) {
                    // Side 4 starts in the last row at the first column and turns oben_unten off,
                    // so it walks toward lower rows and back to the ring's start.
                    ZeilenAnz = HzZeilenAnz;
                    MatrixXIndex = HzMatrixXIndex + HzZeilenAnz * CLifeS_KLANGAUSG.MatrixSpalten;
                    Klangpos.X = HzKlangpos.X;
                    Klangpos.Y = HzKlangpos3.Y;
                    oben_unten = l_r_pos_Init = false;
                    if (Musterausgabe) {
                        //links_rechts_pos_Init für fraktale Muster
                        if (CLSGlobals.Dezimaler_Z_d) { // fraktales Muster
                            Dezimal_links_rechts_pos_Init();
                        } else {
                            Einfach_links_rechts_pos_Init();
                        }
                    }
                } else {
                    ZeilenAnz -= Zelldvar;
                    MatrixXIndex -= Zelldvar * CLifeS_KLANGAUSG.MatrixSpalten;
                    Klangpos.Y -= Zelldpos;
                }

                if (ZeilenAnz <= Zelldvar) { // am Ende der vertikale Richtung
                    ZeilenAnz = Zelldvar;
                    Eckpunkt = 1; //  unten links Ecke
                    u_o_pos_Init = true;
                }
            }

            // The test runs after every call, side changes included, and needs both spans below
            // one step.
            if (HzSpaltenAnz < Zelldvar && HzZeilenAnz < Zelldvar) { // d.h. innerer Anfang ist erreicht, Grafik ist abgeklingt
                ClKlangausgabe = false;
            }
        }

        /// <summary>
        /// Klangausgabe der Grafik von links-unten nach recht-unten, dann nach rechts-oben,
        /// dann nach links-oben und zum Schluss nach links links-unten zurück. Von innen nach aussen.
        /// </summary>
        /// <param name="Musterausgabe">Musterausgabe.</param>
        /// <param name="ClKlangausgabe">Grafikklangausgabe.</param>
        private void innen_aussen_pos(bool Musterausgabe, ref bool ClKlangausgabe) {
            // Spiral from the centre outward. HzKlangpos and HzKlangpos3 are the current ring's
            // low and high corners, HzMatrixXIndex is the index of the high corner, and
            // i_a_ZeilenAnz and i_a_SpaltenAnz are the ring's height and width in matrix cells.
            // Side 1 walks the high row to lower columns, side 2 the low column to lower rows and
            // side 3 the low row to higher columns. Side 4 walks to higher rows at the high
            // column, one step further out while the width allows. Then side 1 grows the ring.
            if(Eckpunkt == 1) { // zum Mittelpunkt laufen
                if(Klangpos_Init) {
                    // On the first call each walked count starts at one step, or at the full span
                    // if that is smaller. The low corner is set one step up and left of the
                    // centre, so the first ring reaches one step out.
                    if (Zelldvar >= HzZeilenAnz) {
                        Zeilenanzahl = ZeilenAnz = HzZeilenAnz;
                    } else {
                        Zeilenanzahl = ZeilenAnz = Zelldvar;
                    }
                    if (Zelldvar >= HzSpaltenAnz) {
                        Spaltenanzahl = SpaltenAnz = HzSpaltenAnz;
                    } else {
                        Spaltenanzahl = SpaltenAnz = Zelldvar;
                    }

                    HzKlangpos.X -= Zelldpos;
                    HzKlangpos.Y -= Zelldpos;
                    HzKlangpos3 = Klangpos;

                    // Ring size in matrix cells from the pixel distance: Zelldpos 6, Zelldvar 2
                    // and a distance of 6 give 2 cells, and a distance of 18 after growing gives
                    // 6.
                    i_a_ZeilenAnz = (int)((HzKlangpos3.Y - HzKlangpos.Y) / Zelldpos * Zelldvar);
                    i_a_SpaltenAnz = (int)((HzKlangpos3.X - HzKlangpos.X) / Zelldpos * Zelldvar);

                    Klangpos_Init = false;
                } else if (u_o_pos_Init) {
                    // Side 4 has finished, so the ring grows by two steps per dimension. While it
                    // still fits within HzZeilenAnz rows, the high corner moves one step down and
                    // the low corner one step up; otherwise the row count is clamped and both
                    // corners stay. Columns follow the same rule, and the walk restarts at the new
                    // high corner, heading to lower columns.
                    Spaltenanzahl += Zelldvar * 2;
                    Zeilenanzahl += Zelldvar * 2;
                    SpaltenAnz = Spaltenanzahl;
                    ZeilenAnz = Zeilenanzahl;
                    if (Zeilenanzahl <= HzZeilenAnz) {
                        HzMatrixXIndex += Zelldvar * CLifeS_KLANGAUSG.MatrixSpalten;
                        HzKlangpos3.Y += Zelldpos;
                        HzKlangpos.Y -= Zelldpos;
                    } else {
                        ZeilenAnz = Zeilenanzahl = HzZeilenAnz;
                    }
                    i_a_ZeilenAnz = (int)((HzKlangpos3.Y - HzKlangpos.Y) / Zelldpos * Zelldvar);

                    if (Spaltenanzahl <= HzSpaltenAnz) {
                        HzMatrixXIndex += Zelldvar;
                        HzKlangpos3.X += Zelldpos;
                        HzKlangpos.X -= Zelldpos;
                    } else {
                        SpaltenAnz = Spaltenanzahl = HzSpaltenAnz;
                    }
                    i_a_SpaltenAnz = (int)((HzKlangpos3.X - HzKlangpos.X) / Zelldpos * Zelldvar);

                    MatrixXIndex = HzMatrixXIndex;
                    Klangpos = HzKlangpos3;
                    links_rechts  = oben_unten = false;
                    if(Musterausgabe) {
                        //unten_oben_pos_Init() für fraktale Muster
                        if (CLSGlobals.Dezimaler_Z_d) { // fraktales Muster
                            Dezimal_unten_oben_pos_Init();
                        } else {
                            Einfach_unten_oben_pos_Init();
                        }
                    }
                    u_o_pos_Init = false;
                } else {
                    SpaltenAnz -= Zelldvar;
                    MatrixXIndex -= Zelldvar;
                    Klangpos.X -= Zelldpos;
                }

                // With a full width of only one step there are no columns to walk, so the spiral
                // jumps to side 4.
                if (HzSpaltenAnz <= Zelldvar) { // am Mittelpunkt angekommen
                    // Grafikende sofort mittig nach rechts an die Grafikseite drucken
                    Eckpunkt = 4; //  unten links
                    l_r_pos_Init = true;
                } else if (Spaltenanzahl < HzSpaltenAnz || Zeilenanzahl < HzZeilenAnz) {
                    if (SpaltenAnz <= Zelldvar || HzZeilenAnz <= Zelldvar) {
                        Eckpunkt = 2; //  unten rechten Ecke
                        l_r_pos_Init = true;
                    }
                }

                
                // The walk ends on the last step of side 1 once the ring has reached the full
                // width and the full height.
                if (SpaltenAnz <= Zelldvar && Spaltenanzahl >= HzSpaltenAnz && Zeilenanzahl >= HzZeilenAnz) {
                    // ganze Grafik wurde ausgegeben
                    ClKlangausgabe = false;
                    return;
                }

            } else if(Eckpunkt == 2) { // zum Fenstergrafikrand laufen
                if(l_r_pos_Init) {
                    // Side 2 starts at the low column of the high row, i_a_SpaltenAnz cells left
                    // of the high corner. It keeps oben_unten false from the ring start, so it
                    // trims and walks toward lower rows.
                    MatrixXIndex = HzMatrixXIndex - i_a_SpaltenAnz;
                    Klangpos.X = HzKlangpos.X;
                    Klangpos.Y = HzKlangpos3.Y;
                    l_r_pos_Init = false;
                    if (Musterausgabe) {
                        //links_rechts_pos_Init für fraktale Muster
                        if (CLSGlobals.Dezimaler_Z_d) { // fraktales Muster
                            Dezimal_links_rechts_pos_Init();
                        } else {
                            Einfach_links_rechts_pos_Init();
                        }
                    }
                } else {
                    ZeilenAnz -= Zelldvar;
                    MatrixXIndex -= Zelldvar * CLifeS_KLANGAUSG.MatrixSpalten;
                    Klangpos.Y -= Zelldpos;
                }

                // An area one step tall goes straight back to side 1 for the next ring; otherwise
                // side 3 follows once the column is used up.
                if (HzZeilenAnz <= Zelldvar) {
                    Eckpunkt = 1; //  unten links
                    u_o_pos_Init = true;
                    return;
                } else if (ZeilenAnz <= Zelldvar) {
                    Eckpunkt = 3; // links oben Ecke
                    u_o_pos_Init = true;
                    return;
                }

            } else if(Eckpunkt == 3) { // links oben Ecke
                if (u_o_pos_Init) {
                    // Side 3 covers the ring width plus one step, capped at the full width,
                    // starting from the low corner HzKlangpos; links_rechts true sends it to
                    // higher columns.
                    SpaltenAnz = i_a_SpaltenAnz + Zelldvar;
                    if (SpaltenAnz > HzSpaltenAnz) {
                        SpaltenAnz = HzSpaltenAnz;
                    }
                    MatrixXIndex = HzMatrixXIndex - i_a_ZeilenAnz * CLifeS_KLANGAUSG.MatrixSpalten - i_a_SpaltenAnz;
                    Klangpos.X = HzKlangpos.X;
                    Klangpos.Y = HzKlangpos.Y;
                    links_rechts = true;
                    u_o_pos_Init = false;
                    if (Musterausgabe) {
                        //unten_oben_pos_Init() für fraktale Muster
                        if (CLSGlobals.Dezimaler_Z_d) { //fraktales Muster
                            Dezimal_unten_oben_pos_Init();
                        } else {
                            Einfach_unten_oben_pos_Init();
                        }
                    }
                } else {
                    SpaltenAnz -= Zelldvar;
                    MatrixXIndex += Zelldvar;
                    Klangpos.X += Zelldpos;
                }

                if (SpaltenAnz <= Zelldvar) {
                    Eckpunkt = 4; // unten rechten Ecke
                    l_r_pos_Init = true;
                    return;
                }

            } else if(Eckpunkt == 4) { // links oben Ecke
                if (l_r_pos_Init) {
                    // Side 4 covers the ring height plus one step, capped at the full height,
                    // starting at the high column in the low row. While the full width is larger
                    // than the ring, it starts one step further right.
                    ZeilenAnz = i_a_ZeilenAnz + Zelldvar;
                    if (ZeilenAnz > HzZeilenAnz) {
                        ZeilenAnz = HzZeilenAnz;
                    }
                    MatrixXIndex = HzMatrixXIndex - i_a_ZeilenAnz * CLifeS_KLANGAUSG.MatrixSpalten;
                    Klangpos.X = HzKlangpos3.X;
                    Klangpos.Y = HzKlangpos.Y;
                    if (HzSpaltenAnz > i_a_SpaltenAnz) {
                        Klangpos.X += Zelldpos;
                        MatrixXIndex += Zelldvar;
                    }
                    oben_unten = true;
                    l_r_pos_Init = false;
                    if (Musterausgabe) {
                        //links_rechts_pos_Init für fraktale Muster
                        if (CLSGlobals.Dezimaler_Z_d) { // fraktales Muster
                            Dezimal_links_rechts_pos_Init();
                        } else {
                            Einfach_links_rechts_pos_Init();
                        }
                    }
                } else {
                    ZeilenAnz -= Zelldvar;
                    MatrixXIndex += Zelldvar * CLifeS_KLANGAUSG.MatrixSpalten;
                    Klangpos.Y += Zelldpos;
                }

                // Back to side 1 once the column is used up or when the area is only one step
                // wide.
                if (HzSpaltenAnz <= Zelldvar || ZeilenAnz <= Zelldvar) {
                    Eckpunkt = 1; // unten links Ecke
                    u_o_pos_Init = true;
                }
            }

        }
    }
}
