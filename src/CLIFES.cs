using System;
using System.Drawing;
using System.Windows.Forms;
using zenraTra;

namespace CLS
{
    /// <summary>
    /// The cell field: generation-0 input, the computation of the generations by the rule masks,
    /// the cell colours, the drawing, the visible part and the design run. A cell of MatrixX is
    /// living and visible when bit 7 (128) is set; bits 0..6 count the generations since its
    /// last colour step and bits 8..15 hold its colour number.
    /// </summary>
    [CLSCompliant(true)]
    public class CLIFES
    {
        private BASIS_GLOBALS BGlobals;
        private CLIFES_GLOBALS CLSGlobals;
        private CLIFES_PROCS CLSProcs;
        private KLANGAUSGABE CLSKlang;
        /// <summary>
        /// Paces the run: one step every Mindestzeit milliseconds.
        /// </summary>
        public Timer Takt = new Timer();
        private bool Im_Takt;
        public bool ClKlangausgabe;
        public bool Neue_Positionen;
        public bool Neuer_Klangtakt;
        /// <summary>
        /// Bit 0 a loaded design waits for its start, bit 16 keeps the cell size through a resize,
        /// bit 32 hides the mouse position.
        /// </summary>
        public int Gestalten_Neu;
        public int Klangtakt;
        public short[] MatrixX;
        private short[] MatrixVorher;
        private short[] MatrixNeu;
        private long ZellenAnzVorher;
        public int MatrixSpalten = 1280;
        public int MatrixZeilen = 1024;
        /// <summary>
        /// First and last occupied column and row (0-based).
        /// </summary>
        public int EbS, EbZ, LbS, LbZ;

        public CLIFES(BASIS_GLOBALS BasisGlobals, CLIFES_GLOBALS CLifeSGlobals, CLIFES_PROCS CLifeSProcs)
        {
            BGlobals = BasisGlobals;
            CLSGlobals = CLifeSGlobals;
            CLSProcs = CLifeSProcs;
            MatrixX = new short[MatrixSpalten * MatrixZeilen];
            MatrixVorher = new short[MatrixX.Length];
            MatrixNeu = new short[MatrixX.Length];
            CLSKlang = new KLANGAUSGABE(BGlobals, CLSGlobals);
            CLSKlang.CLifeS_KLANGAUSG = this;
            Feld_leeren();
            Takt.Tick += delegate
            {
                Takt.Interval = Math.Max(1, CLSGlobals.Mindestzeit);
                if (!Im_Takt)
                {
                    Im_Takt = true;
                    Schritt();
                    Im_Takt = false;
                }
            };
        }

        /// <summary>
        /// Empties the field: generation 0 without cells.
        /// </summary>
        private void Feld_leeren()
        {
            Array.Clear(MatrixX, 0, MatrixX.Length);
            Array.Clear(MatrixVorher, 0, MatrixVorher.Length);
            CLSGlobals.ZellenAnz = 0;
            ZellenAnzVorher = -1;
            CLSGlobals.Generation = 0;
            CLSGlobals.konstant = CLSGlobals.alternierend = CLSGlobals.ausgestorben = false;
            EbS = LbS = EbZ = LbZ = CLIFES_GLOBALS.RBMIN - 1;
            ClKlangausgabe = false;
        }

        /// <summary>
        /// Starts the input: Neu empties the field for generation 0, otherwise the current
        /// generation is kept for editing.
        /// </summary>
        public void Eingabe_Starten(bool Neu)
        {
            BGlobals.BPrj.ThreadSynchroStart();
            try
            {
                if (Neu)
                {
                    Feld_leeren();
                    CLSGlobals.Gen_0_Koord[0].X = CLSGlobals.Gen_0_Koord[0].Y = -1;
                    CLSGlobals.Gestalten = false;
                    Gestalten_Neu = 0;
                    CLSProcs.StatusBarText_Init();
                }
                ClKlangausgabe = false;
                CLSGlobals.Aktion = 4;
                // die Eingabe beendet die Pause, in der das Kontextmenü gewählt wurde
                CLSGlobals.Ende = BGlobals.Pause = false;
                BGlobals.FormPanel.Cursor = Cursors.Cross;
                Grafikausgabe();
                Status();
            }
            finally
            {
                BGlobals.BPrj.ThreadSynchroEnde();
            }
        }

        /// <summary>
        /// Places the cell under the mouse once LMausTaste has set LMTaste. Generation-0 cells are
        /// kept in Gen_0_Koord for a design.
        /// </summary>
        public void Eingabe()
        {
            if (!CLSGlobals.LMTaste)
            {
                return;
            }
            CLSGlobals.LMTaste = false;
            if (CLSGlobals.ZPGr < 0)
            {
                // Zellendurchmesser genauer als ein Pixel: keine Eingabe
                MessageBox.Show(
                    CLIFES_TEXTE.MessageBoxTexte[BGlobals.User_Language - 1, 1],
                    CLIFES_TEXTE.ProjektTexte[BGlobals.User_Language - 1, 0],
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk,
                    MessageBoxDefaultButton.Button1);
                return;
            }
            BGlobals.BPrj.ThreadSynchroStart();
            try
            {
                if (Zelle_setzen(CLSGlobals.MausZellenPos) && CLSGlobals.Generation == 0)
                {
                    int i = Array.FindIndex(CLSGlobals.Gen_0_Koord, p => p.X == -1);
                    if (i >= 0)
                    {
                        CLSGlobals.Gen_0_Koord[i] = CLSGlobals.MausZellenPos;
                        if (i + 1 < CLIFES_GLOBALS.GEN_0_KOORDMAX)
                        {
                            CLSGlobals.Gen_0_Koord[i + 1].X = -1;
                        }
                    }
                }
                Grafikausgabe();
                Status();
            }
            finally
            {
                BGlobals.BPrj.ThreadSynchroEnde();
            }
        }

        /// <summary>
        /// Makes the cell at the one-based position Pos live. Cells in the margin are refused.
        /// </summary>
        private bool Zelle_setzen(Point Pos)
        {
            if (Pos.X < CLIFES_GLOBALS.RBMIN || Pos.Y < CLIFES_GLOBALS.RBMIN
                || Pos.X > MatrixSpalten - CLIFES_GLOBALS.RBMAX || Pos.Y > MatrixZeilen - CLIFES_GLOBALS.RBMAX)
            {
                return false;
            }
            int i = (Pos.Y - 1) * MatrixSpalten + Pos.X - 1;
            if ((MatrixX[i] & 128) != 0)
            {
                return false;
            }
            MatrixX[i] = Neuzelle(CLSGlobals.Generation);
            if (CLSGlobals.ZellenAnz == 0)
            {
                EbS = LbS = Pos.X - 1;
                EbZ = LbZ = Pos.Y - 1;
            }
            EbS = Math.Min(EbS, Pos.X - 1);
            LbS = Math.Max(LbS, Pos.X - 1);
            EbZ = Math.Min(EbZ, Pos.Y - 1);
            LbZ = Math.Max(LbZ, Pos.Y - 1);
            CLSGlobals.ZellenAnz++;
            return true;
        }

        /// <summary>
        /// Ends the input after RMausTaste: the run goes on from here. From generation 0 the rule
        /// in use becomes the design rule.
        /// </summary>
        public void Starten()
        {
            if (CLSGlobals.Aktion != 4)
            {
                return;
            }
            CLSGlobals.Aktion = 1;
            if (CLSGlobals.Generation == 0)
            {
                CLSGlobals.Gen_0_RR.Remove(0, CLSGlobals.Gen_0_RR.Length);
                CLSGlobals.Gen_0_RR.Insert(0, CLSGlobals.RRAdr[CLSGlobals.RRIndex].ToString());
                CLSGlobals.Gen0_RRLeben = CLSGlobals.RRLeben;
                CLSGlobals.Gen0_RRNeue = CLSGlobals.RRNeue;
            }
            Status();
        }

        /// <summary>
        /// One step of the run: the start of a loaded design, then either sweep steps for the
        /// time of one tick while a sweep is on, or Schrittweite generations, drawn once, and a
        /// new sweep while sound is on.
        /// </summary>
        public void Schritt()
        {
            BGlobals.BPrj.ThreadSynchroStart();
            try
            {
                if (CLSGlobals.Gestalten && CLSGlobals.GenNull && (Gestalten_Neu & 1) != 0)
                {
                    Gestalten_Starten();
                }
                if (CLSGlobals.Ende || CLSGlobals.Aktion == 4 || (BGlobals.Pause && !BGlobals.Pause_Aussetzen))
                {
                    return;
                }
                if (ClKlangausgabe)
                {
                    // der Durchlauf wartet Warteschleifen Aufrufe: so viele, wie ein Takt Zeit lässt
                    int Beginn = Environment.TickCount;
                    do
                    {
                        Klangschritt();
                    } while (ClKlangausgabe && Environment.TickCount - Beginn < Takt.Interval);
                    return;
                }
                int Schritte = Math.Max(1, CLSGlobals.Schrittweite);
                do
                {
                    Generation_Berechnen();
                    if (CLSGlobals.Gestalten)
                    {
                        Gestaltungsablauf();
                    }
                } while (--Schritte > 0 && !CLSGlobals.ausgestorben && !CLSGlobals.Ende);
                Grafikausgabe();
                Status();
                if (CLSGlobals.ausgestorben)
                {
                    CLSGlobals.Ende = true;
                }
                else if (CLSGlobals.DS_Art != 0)
                {
                    ClKlangausgabe = true;
                    CLSGlobals.ClGrafikklangInit = CLSGlobals.ClKlangmodus;
                    Klangschritt();
                }
            }
            catch (Exception ex)
            {
                BGlobals.BPrj.Ausnahmeprotokollierung(ex, true);
            }
            finally
            {
                BGlobals.BPrj.ThreadSynchroEnde();
            }
        }

        /// <summary>
        /// One call of the sound sweep. Switched off (DS_Art 0), the call stops all channels.
        /// </summary>
        public void Klangschritt()
        {
            CLSKlang.Klangausgabe();
            CLSGlobals.ClGrafikklangInit = 0;
            if (CLSGlobals.Klanggrafik)
            {
                BGlobals.FormPanel.Invalidate();
            }
        }

        /// <summary>
        /// Starts a loaded design: the field from Gen_0_Koord with the rule Gen0_RRLeben and
        /// Gen0_RRNeue, running at once.
        /// </summary>
        private void Gestalten_Starten()
        {
            Feld_leeren();
            for (int i = 0; i < CLIFES_GLOBALS.GEN_0_KOORDMAX && CLSGlobals.Gen_0_Koord[i].X != -1; i++)
            {
                Zelle_setzen(CLSGlobals.Gen_0_Koord[i]);
            }
            CLSGlobals.RRLeben = CLSGlobals.Gen0_RRLeben;
            CLSGlobals.RRNeue = CLSGlobals.Gen0_RRNeue;
            CLSGlobals.GenNull = CLSGlobals.HzGenNull = CLSGlobals.AktGen = false;
            Gestalten_Neu &= ~1;
            CLSGlobals.Aktion = 1;
            CLSGlobals.Ende = BGlobals.Pause = BGlobals.Pause_Aussetzen = false;
            BGlobals.FormPanel.Cursor = Cursors.Arrow;
            Grafikausgabe();
            Status();
        }

        /// <summary>
        /// The design run after each generation: every Gen_Wechsel generations another rule of
        /// RRAdr, at random or in turn between the entries Schrw_Leben..Schrw_Neue; the end
        /// after Gen_Ende generations, announced one generation before.
        /// </summary>
        private void Gestaltungsablauf()
        {
            int Gen = CLSGlobals.Generation;
            if (Gen >= CLSGlobals.Gen_Ende)
            {
                CLSGlobals.Ende = true;
                CLSGlobals.Gestalten = false;
                Gestalten_Neu = 0;
                CLSProcs.StatusBarText_Init();
                return;
            }
            if (Gen % CLSGlobals.Gen_Wechsel == 0)
            {
                int von = CLSGlobals.Schrw_Leben - 1;
                int bis = CLSGlobals.Schrw_Neue - 1;
                if (CLSGlobals.Schrw_Zufall)
                {
                    CLSGlobals.RRIndex = BGlobals.rand.Next(bis - von + 1) + von;
                }
                else
                {
                    CLSGlobals.RRIndex = (CLSGlobals.RRIndex < von || CLSGlobals.RRIndex >= bis) ? von : CLSGlobals.RRIndex + 1;
                }
                CLSProcs.RREingUmw(ref CLSGlobals.RRLeben, ref CLSGlobals.RRNeue, CLSGlobals.RRAdr[CLSGlobals.RRIndex].ToString());
            }
            if (Gen == CLSGlobals.Gen_Ende - 1)
            {
                // Gestaltungsablauf endet nach der nächsten Generation
                MessageBox.Show(
                    CLIFES_TEXTE.MessageBoxTexte[BGlobals.User_Language - 1, 3],
                    CLIFES_TEXTE.ProjektTexte[BGlobals.User_Language - 1, 0],
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk,
                    MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Computes the next generation: a living cell stays when bit n of RRLeben is set, an
        /// empty one is born when bit n of RRNeue is set, n being its living neighbours. The
        /// margin (RBMIN, RBMAX) stays empty.
        /// </summary>
        public void Generation_Berechnen()
        {
            short[] Neu = MatrixNeu;
            Array.Clear(Neu, 0, Neu.Length);
            int MS = MatrixSpalten;
            int z1 = Math.Max(EbZ - 1, CLIFES_GLOBALS.RBMIN - 1);
            int z2 = Math.Min(LbZ + 1, MatrixZeilen - CLIFES_GLOBALS.RBMAX - 1);
            int s1 = Math.Max(EbS - 1, CLIFES_GLOBALS.RBMIN - 1);
            int s2 = Math.Min(LbS + 1, MatrixSpalten - CLIFES_GLOBALS.RBMAX - 1);
            int Gen = CLSGlobals.Generation + 1;
            long Anz = 0;
            bool gleich = true;
            bool wie_vorher = true;
            int nEbS = s2, nLbS = s1, nEbZ = z2, nLbZ = z1;
            for (int z = z1; z <= z2; z++)
            {
                for (int s = s1; s <= s2; s++)
                {
                    int i = z * MS + s;
                    int n = ((MatrixX[i - MS - 1] & 128) + (MatrixX[i - MS] & 128) + (MatrixX[i - MS + 1] & 128)
                        + (MatrixX[i - 1] & 128) + (MatrixX[i + 1] & 128)
                        + (MatrixX[i + MS - 1] & 128) + (MatrixX[i + MS] & 128) + (MatrixX[i + MS + 1] & 128)) >> 7;
                    bool lebt = (MatrixX[i] & 128) != 0;
                    short Wert = 0;
                    if (lebt && ((CLSGlobals.RRLeben >> n) & 1) != 0)
                    {
                        Wert = Altern(MatrixX[i]);
                    }
                    else if (!lebt && ((CLSGlobals.RRNeue >> n) & 1) != 0)
                    {
                        Wert = Neuzelle(Gen);
                    }
                    if (Wert == 0)
                    {
                        gleich &= !lebt;
                        continue;
                    }
                    Neu[i] = Wert;
                    Anz++;
                    gleich &= lebt;
                    wie_vorher &= (MatrixVorher[i] & 128) != 0;
                    nEbS = Math.Min(nEbS, s);
                    nLbS = Math.Max(nLbS, s);
                    nEbZ = Math.Min(nEbZ, z);
                    nLbZ = Math.Max(nLbZ, z);
                }
            }
            CLSGlobals.konstant = gleich;
            CLSGlobals.alternierend = !gleich && wie_vorher && Anz == ZellenAnzVorher;
            CLSGlobals.ausgestorben = Anz == 0;
            MatrixNeu = MatrixVorher;
            MatrixVorher = MatrixX;
            MatrixX = Neu;
            ZellenAnzVorher = CLSGlobals.ZellenAnz;
            CLSGlobals.ZellenAnz = Anz;
            CLSGlobals.Generation = Gen;
            if (Anz == 0)
            {
                nEbS = nLbS = nEbZ = nLbZ = CLIFES_GLOBALS.RBMIN - 1;
            }
            EbS = nEbS;
            LbS = nLbS;
            EbZ = nEbZ;
            LbZ = nLbZ;
        }

        /// <summary>
        /// The value of a cell born in generation Gen: colour number 0 by age, or the colour
        /// number of that generation.
        /// </summary>
        private short Neuzelle(int Gen)
        {
            int Farbnr = 0;
            if (CLSGlobals.Farbmodus == CLIFES_GLOBALS.IDD_GENERATION)
            {
                Farbnr = (Gen / CLSGlobals.Farbwechsel) % CLSGlobals.Farbanzahl;
            }
            return (short)(((Farbnr & 0xFF) << 8) | 128);
        }

        /// <summary>
        /// A surviving cell grows one generation older; by age its colour number steps on every
        /// Farbwechsel generations, through Farbanzahl colours.
        /// </summary>
        private short Altern(short Wert)
        {
            if (CLSGlobals.Farbmodus != CLIFES_GLOBALS.IDD_ZELLENALTER)
            {
                return Wert;
            }
            int Alter = ((Wert & 0x7F) + 1) & 0x7F;
            int Farbnr = (Wert >> 8) & 0xFF;
            if (Alter >= CLSGlobals.Farbwechsel)
            {
                Alter = 0;
                Farbnr = (Farbnr + 1) % CLSGlobals.Farbanzahl;
            }
            return (short)(((Farbnr & 0xFF) << 8) | 128 | Alter);
        }

        /// <summary>
        /// The colour of a cell: its colour number spread over the 256 shades of ZellenPal, from
        /// ZELLFARBANF (3) on. ClMerkmalszelle is the palette index.
        /// </summary>
        public void Zellenfarbe(short MatrixzellenWert, out Color Farbe, out short ClMerkmalszelle)
        {
            int Farbnr = ((MatrixzellenWert >> 8) & 0xFF) % CLSGlobals.Farbanzahl;
            ClMerkmalszelle = (short)(CLIFES_GLOBALS.ZELLFARBANF + Farbnr * CLIFES_GLOBALS.FARBANZAHLMAX / CLSGlobals.Farbanzahl);
            Farbe = CLSGlobals.ZellenPal[ClMerkmalszelle];
        }

        /// <summary>
        /// For cell sizes below 1 (ZPGr &lt; 0) one pixel shows -ZPGr x -ZPGr fields: the joined
        /// value is the first living field's (0 when none lives). Farbmischung 1 mixes the colours
        /// of the living fields, 2 hands them back in FraktalePalette.
        /// </summary>
        public short Fiktives_Matrixfeld(int MatrixXIndex, int Farbmischung, out Color Farbe, ref Color[] FraktalePalette,
                                         out int FraktalePalettenzahl, int ZeilenAnz, int MatrixSpalten)
        {
            int Felder = CLSGlobals.ZPGr < 0 ? -CLSGlobals.ZPGr : 1;
            int Zeilen = Math.Min(Felder, ZeilenAnz);
            int Spalten = Math.Min(Felder, MatrixSpalten - MatrixXIndex % MatrixSpalten);
            short Wert = 0;
            Farbe = CLSGlobals.ZellenPal[0];
            FraktalePalettenzahl = 0;
            for (int z = 0; z < Zeilen; z++)
            {
                for (int s = 0; s < Spalten; s++)
                {
                    short Feld = MatrixX[MatrixXIndex + z * MatrixSpalten + s];
                    if ((Feld & 128) == 0)
                    {
                        continue;
                    }
                    Color Feldfarbe;
                    short Merkmal;
                    Zellenfarbe(Feld, out Feldfarbe, out Merkmal);
                    if (Wert == 0)
                    {
                        Wert = Feld;
                        Farbe = Feldfarbe;
                    }
                    else if (Farbmischung == 1)
                    {
                        Farbe = CLSProcs.Color_Add(Farbe, Feldfarbe);
                    }
                    if (Farbmischung == 2 && FraktalePalettenzahl < FraktalePalette.Length)
                    {
                        FraktalePalette[FraktalePalettenzahl++] = Feldfarbe;
                    }
                }
            }
            return Wert;
        }

        /// <summary>
        /// Pixels from one field to the next: ZPGr from 4 on, else the cell size Zellen_d, and
        /// 1/-ZPGr below 1.
        /// </summary>
        private float Rasterweite()
        {
            if (CLSGlobals.ZPGr < 0)
            {
                return 1F / -CLSGlobals.ZPGr;
            }
            return CLSGlobals.ZPGr >= 4 ? CLSGlobals.ZPGr : CLSGlobals.Zellen_d;
        }

        /// <summary>
        /// Draws one cell whose slot starts at ZelleMitte: IDD_ZELLENFORM a filled cell of
        /// Zellen_d, IDD_LINIENFORM lines toward the living neighbours of MatrixzellenRichtung
        /// (1 down-left, 2 down, 4 down-right, 8 right), IDD_BEIDE_MODI both, the lines in the
        /// right half from ClHalbe2. The cell is drawn in Farbe; every caller draws a visible
        /// cell on a cleared field, so ClMerkmalszelle, Sichtbar and Loeschen are not read.
        /// </summary>
        public void Zellenausgabe(int Zellenausgabemodus, Graphics g, int MatrixzellenRichtung, Point ZelleMitte,
                                  bool Sichtbar, Color Farbe, short ClMerkmalszelle, bool Loeschen)
        {
            float d = Math.Max(1F, CLSGlobals.Zellen_d);
            float r = Math.Max(1F, Rasterweite());
            using (SolidBrush Pinsel = new SolidBrush(Farbe))
            using (Pen Stift = new Pen(Farbe, Math.Max(1F, d / 5F)))
            {
                if (CLSGlobals.Grafikmodus != CLIFES_GLOBALS.IDD_LINIENFORM)
                {
                    if (d < 3F)
                    {
                        g.FillRectangle(Pinsel, ZelleMitte.X, ZelleMitte.Y, d, d);
                    }
                    else
                    {
                        g.FillEllipse(Pinsel, ZelleMitte.X, ZelleMitte.Y, d, d);
                    }
                }
                if (CLSGlobals.Grafikmodus != CLIFES_GLOBALS.IDD_ZELLENFORM)
                {
                    float x = ZelleMitte.X + d / 2F;
                    float y = ZelleMitte.Y + d / 2F;
                    if (CLSGlobals.Grafikmodus == CLIFES_GLOBALS.IDD_BEIDE_MODI)
                    {
                        x += CLSGlobals.ClHalbe2;
                    }
                    g.FillRectangle(Pinsel, x - Stift.Width / 2F, y - Stift.Width / 2F, Stift.Width, Stift.Width);
                    if ((MatrixzellenRichtung & 1) != 0)
                    {
                        g.DrawLine(Stift, x, y, x - r, y + r);
                    }
                    if ((MatrixzellenRichtung & 2) != 0)
                    {
                        g.DrawLine(Stift, x, y, x, y + r);
                    }
                    if ((MatrixzellenRichtung & 4) != 0)
                    {
                        g.DrawLine(Stift, x, y, x + r, y + r);
                    }
                    if ((MatrixzellenRichtung & 8) != 0)
                    {
                        g.DrawLine(Stift, x, y, x + r, y);
                    }
                }
            }
        }

        /// <summary>
        /// Draws the visible part of the field into GDIPlus, background ZellenPal[0], and has the
        /// drawing area show it.
        /// </summary>
        public void Grafikausgabe()
        {
            Graphics g = BGlobals.GDIPlus;
            if (g == null)
            {
                return;
            }
            BGlobals.BPrj.ThreadSynchroStart();
            try
            {
                g.Clear(CLSGlobals.ZellenPal[0]);
                int s0 = CLSGlobals.MatrAusgNp.X - 1;
                int z0 = CLSGlobals.MatrAusgNp.Y - 1;
                int MS = MatrixSpalten;
                Color Farbe;
                short Merkmal;
                if (CLSGlobals.ZellenAnz == 0)
                {
                    return;
                }
                if (CLSGlobals.ZPGr < 0)
                {
                    // ein Pixel zeigt -ZPGr x -ZPGr Felder
                    int f = -CLSGlobals.ZPGr;
                    Color[] Palette = new Color[f * f];
                    int Anzahl;
                    for (int py = Math.Max(0, (EbZ - z0) / f); py <= (LbZ - z0) / f && z0 + py * f < MatrixZeilen; py++)
                    {
                        for (int px = Math.Max(0, (EbS - s0) / f); px <= (LbS - s0) / f && s0 + px * f < MS; px++)
                        {
                            int z = z0 + py * f;
                            short Wert = Fiktives_Matrixfeld(z * MS + s0 + px * f, CLSGlobals.Farbmischung, out Farbe, ref Palette,
                                                             out Anzahl, MatrixZeilen - z, MS);
                            if ((Wert & 128) != 0)
                            {
                                Zellenausgabe(CLSGlobals.Zellenausgabemodus, g, 0, new Point(px, py), true, Farbe, 0, false);
                            }
                        }
                    }
                    return;
                }
                float r = Rasterweite();
                for (int z = Math.Max(EbZ, z0); z <= Math.Min(LbZ, z0 + CLSGlobals.FensterGr.Y - 1); z++)
                {
                    for (int s = Math.Max(EbS, s0); s <= Math.Min(LbS, s0 + CLSGlobals.FensterGr.X - 1); s++)
                    {
                        int i = z * MS + s;
                        if ((MatrixX[i] & 128) == 0)
                        {
                            continue;
                        }
                        int Richtung = ((MatrixX[i + MS - 1] & 128) >> 7) | ((MatrixX[i + MS] & 128) >> 6)
                            | ((MatrixX[i + MS + 1] & 128) >> 5) | ((MatrixX[i + 1] & 128) >> 4);
                        Zellenfarbe(MatrixX[i], out Farbe, out Merkmal);
                        Zellenausgabe(CLSGlobals.Zellenausgabemodus, g, Richtung, new Point((int)((s - s0) * r), (int)((z - z0) * r)),
                                      true, Farbe, Merkmal, false);
                    }
                }
            }
            finally
            {
                BGlobals.BPrj.ThreadSynchroEnde();
                BGlobals.FormPanel.Invalidate();
            }
        }

        /// <summary>
        /// After a zoom, a resize or a new display form: the count of visible cells (FensterGr)
        /// beside the scroll bars, the scroll ranges of MatrAusgNp over the matrix, and the drawing.
        /// </summary>
        public void Ansicht_Neu()
        {
            float r = Rasterweite();
            // die Rollbalken verdecken den rechten und den unteren Rand der Zeichenfläche
            int Breite = CLSGlobals.Grafikmodus == CLIFES_GLOBALS.IDD_BEIDE_MODI
                ? CLSGlobals.ClHalbe2 : BGlobals.GDIPlusClientSize.Width - BGlobals.VSProps.Width;
            int Hoehe = BGlobals.GDIPlusClientSize.Height - BGlobals.HSProps.Height;
            CLSGlobals.FensterGr.X = (int)Math.Ceiling(Breite / r);
            CLSGlobals.FensterGr.Y = (int)Math.Ceiling(Hoehe / r);
            // am Ende der Rollbalken ist die letzte Spalte und Zeile ganz zu sehen
            Point Vert = new Point(CLIFES_GLOBALS.RBMIN, MatrixZeilen - CLIFES_GLOBALS.RBMAX - (int)(Hoehe / r) + 1);
            Point Horz = new Point(CLIFES_GLOBALS.RBMIN, MatrixSpalten - CLIFES_GLOBALS.RBMAX - (int)(Breite / r) + 1);
            CLSGlobals.MatrAusgNp.X = Math.Max(Horz.X, Math.Min(CLSGlobals.MatrAusgNp.X, Horz.Y));
            CLSGlobals.MatrAusgNp.Y = Math.Max(Vert.X, Math.Min(CLSGlobals.MatrAusgNp.Y, Vert.Y));
            CLSProcs.Rollbalkenverw(Vert, Horz, CLSGlobals.MatrAusgNp, true);
            Grafikausgabe();
            Status();
        }

        private void Status()
        {
            CLSProcs.StatusBarText(63, CLSGlobals.Aktion, CLSGlobals.konstant, CLSGlobals.alternierend,
                CLSGlobals.ausgestorben, CLSGlobals.Generation, CLSGlobals.ZellenAnz, CLSGlobals.MausZellenPos, Gestalten_Neu);
        }
    }
}
