/*
 * Holds the shared settings, lookup tables, colour palettes and rule texts of one COLORLIFESOUND
 * form, on top of what it inherits from CLIFES_TEXTE. The constructor stores the form and the
 * BASIS_GLOBALS object first. It then sets start values, some as plain fields and some through
 * property setters, fills nine palettes of 259 slots each, and links the 25 rule builders into
 * RRAdr with string copies in AbbrRRAdr. Several setters reach outward: GenNull, AktGen and DS_Art
 * mirror their value into check marks of the main and context menus held by BGlobals, Ausgabezwang
 * can raise BGlobals.Pause_Aussetzen, and DS_Art may re-run Klang_Init on the owning theater's
 * CLS_Ablauf_Dialog. PalettenListenIndex decides which palette array ZellenPal refers to. Many
 * settings have a twin field with the prefix Abbr, and the constructor gives four such pairs equal
 * start values.
 */
namespace CLS
{
    using System;
    using System.Drawing;
    using System.Media;
    using System.Text;
    using System.Windows.Forms;
    using zenraTra;
    using TheaterPrj;

    [CLSCompliant(true)]
    public class CLIFES_GLOBALS : CLIFES_TEXTE
    {
        public const int MAXNACHBARN = 8;
        public const int MAXRRINDEX = 24;
        public const int MAXRRTEXTL = 100;
        /// <summary>
        /// MAXDATEIL (256) is passed to the file-name builders further down, where it is only their
        /// starting capacity; a StringBuilder grows when longer text is written into it.
        /// </summary>
        public const int MAXDATEIL = 256;
        public const int ZELLEN_D_MAX = 30;
        public const int ZELLEN_D_MIN = 8;
        /// <summary>
        /// Z_D_ANZ_EINF (40) and Z_D_ANZ_DEZI (67) equal the lengths of the size tables Z_D_EINF
        /// and Z_D_DEZI, and also of their ZPGR and EDITANZ partners, which are indexed in step
        /// with them.
        /// </summary>
        public const int Z_D_ANZ_EINF = 40;
        public const int Z_D_ANZ_DEZI = 67;
        /// <summary>
        /// Z_DMIN (-10) equals the first and lowest entry of both ZPGR tables, the value paired
        /// with the smallest size 0.1.
        /// </summary>
        public const int Z_DMIN = -10;
        public const int ZELLEN_D_DEZ = 4;
        public const int ZD_LINIENFORM_MIN = 2;
        public const int RRDLG_UD_MAX = 1000;
        public const int GESTDLG_UD_MAX = 1000;
        public const int SCHRW_LEBEN_MAX = 511;
        public const int SCHRW_NEUE_MAX = 255;
        public const int GEN_0_KOORDMAX = 100;
        public const int FARBWECHSELMAX = 32;
        public const int FARBWECHSELANF = 1;
        public const int FARBSCHRWMAX = 17;
        public const int FARBSCHRWANF = -4;
        public const int BLINKERZEIT = 1000;
        public const int CLTRACKMINX = 140;
        public const int CLTRACKMINY = 220;
        public const int CLJOYTHRESHOLD = 32;
        public const int ZELLFARBANF = 3;
        /// <summary>
        /// ZELLENFARBEN (259) is ZELLFARBANF (3) plus FARBANZAHLMAX (256), and every palette array
        /// below is created with that many slots.
        /// </summary>
        public const int ZELLENFARBEN = 259;
        public const int FARBANZAHLMAX = 256;
        public const int ZUSATZGROESSE = 15;
        public const int RBMIN = 3;
        public const int RBMAX = 2;
        public const int UMRBREITE = 4;
        public const int TEXTABSTANDX = 4;
        public const int TEXTABSTANDY = 2;
        public const int CLSKLANGTHEMEN = 4;
        /// <summary>
        /// CLSKLANGDATEIEN (24) sizes both CLSBACKBUFFERANZ and ClSoundsLautstaerke, so the two
        /// arrays have one entry per sound file at the same index.
        /// </summary>
        public const int CLSKLANGDATEIEN = 24;
        public const int KLANGTIEFEDLG_UD_MAX = 99;
        public const int SLIDERRANGEMIN_LAUTST = -100;
        public const int SLIDERRANGEMAX_TAKTVAR = 1000;
        public const int IDD_ZELLENFORM = 202;
        public const int IDD_LINIENFORM = 203;
        public const int IDD_BEIDE_MODI = 204;
        /// <summary>
        /// IDD_WEISS to IDD_ZSPAL4 run from 0 to 8 and match the literal cases of the
        /// PalettenListenIndex switch one for one: 0 ZPalHgrweiss, 1 ZPalHgrgruen, 2
        /// ZPalHgrhellgrau, 3 ZPalHgrschwarz, 4 ZPalAnwender, 5 to 8 ZSPal1 to ZSPal4. The switch
        /// uses the literals, so changing a constant here does not change which palette it picks.
        /// </summary>
        public const int IDD_WEISS = 0;
        public const int IDD_GRUEN = 1;
        public const int IDD_HELLGRAU = 2;
        public const int IDD_SCHWARZ = 3;
        public const int IDD_SELBSTDEFINIERT = 4;
        public const int IDD_ZSPAL1 = 5;
        public const int IDD_ZSPAL2 = 6;
        public const int IDD_ZSPAL3 = 7;
        public const int IDD_ZSPAL4 = 8;
        /// <summary>
        /// The constructor starts Farbmodus at IDD_ZELLENALTER; IDD_GENERATION is the other mode
        /// value defined next to it.
        /// </summary>
        public const int IDD_ZELLENALTER = 403;
        public const int IDD_GENERATION = 404;
        public const int IDH_GRUNDFARBENDIALOG = 300;
        public const int IDH_HINTERGRUNDDIALOG = 305;
        public const int IDH_PALETTENDIALOG = 310;
        /// <summary>
        /// The GenNull, AktGen, Ausgabezwang and DS_Art setters dereference this field without a
        /// null check, so it has to be assigned before any of them runs, as the constructor's first
        /// line does.
        /// </summary>
        public BASIS_GLOBALS BGlobals;
        /// <summary>
        /// The DS_Art setter reads MdiParent from this form without a null check, so it must be set
        /// before DS_Art is assigned; the constructor stores it before its DS_Art = 0 line.
        /// </summary>
        public COLORLIFESOUND ColorLIFESound;
        public int[] CLSBACKBUFFERANZ = new int[CLSKLANGDATEIEN];
        public string CLS_Daten_FilenamePath;
        public int Zellenausgabemodus;
        public bool Prog_Init;
        public int Gr_Init;
        public int AblaufDialogSeite;
        public bool Ablaufdialog_Init;
        public int DarstellungDialogSeite;
        public bool Darstellungdialog_Init;
        public StatusBar CLifeS_StBar;
        public float MinStatustextPixel;
        /// <summary>
        /// Extra palettes used by PalettenListenIndex for indices above 8: list index n reads
        /// element n - 9, so index 9 reads element 0. The constructor does not assign it, so it
        /// starts as null.
        /// </summary>
        public Color[][] ZPal_Palettenordner;
        /// <summary>
        /// Written only by the RRIndex setter, so it stays within 0 to MAXRRINDEX and starts at 0.
        /// </summary>
        private int RRIndex_Privat;
        private bool GenNull_Privat;
        public bool HzGenNull;
        private bool AktGen_Privat;
        public bool Ende;
        public int SpfGrmin;
        private bool Ausgabezwang_Privat;
        public int Mindestzeit;
        public int Schrittweite;
        public int RRLeben;
        public int RRNeue;
        public int AbbrRRLeben;
        public int AbbrRRNeue;
        public int AbbrRRIndex;
        public int AbbrMindestzeit;
        public int AbbrSchrittweite;
        public bool Gestalten;
        public bool ausRRListe;
        public int Gen0_RRLeben;
        public int Gen0_RRNeue;
        public int Gen_Wechsel;
        public int Gen_Ende;
        public int Schrw_Leben;
        public int Schrw_Neue;
        public bool Schrw_Zufall;
        public bool Gen0_Nachfrage;
        public bool AbbrGestalten;
        public bool AbbrausRRListe;
        public bool AbbrSchrw_Zufall;
        public bool AbbrGen0_Nachfrage;
        public int AbbrSchrw_Leben;
        public int AbbrSchrw_Neue;
        public int AbbrGen_Wechsel;
        public int AbbrGen_Ende;
        /// <summary>
        /// Its default 0 is none of the three accepted modes; it holds a valid mode only once the
        /// constructor assigns Grafikmodus.
        /// </summary>
        private int Grafikmodus_Privat;
        public int ClHalbe2;
        public bool Dezimaler_Z_d;
        public int Z_d_Einf_Index;
        public int Z_d_Dezi_Index;
        public float Z_d_EditMin;
        public float Z_d_EditMax;
        public float Zellen_d;
        public int ZPGr;
        public bool ZPGrvar;
        public bool ZPGrkleiner1;
        /// <summary>
        /// Unlike the other backing fields, this can end up holding a value that maps to no
        /// palette: when ZPal_Palettenordner is null, an index above 8 is kept while ZellenPal
        /// falls back to ZPalHgrhellgrau.
        /// </summary>
        private int PalettenListenIndex_Privat;
        public int AbbrPalettenListenIndex;
        public int AbbrGrafikmodus;
        public float AbbrZellen_d;
        public bool AbbrDezimaler_Z_d;
        public bool AbbrZPGrvar;
        public bool AbbrZPGrkleiner1;
        public int Farbmodus;
        public int Farbanzahl;
        public int Farbmischung;
        public int Farbwechsel;
        public int AbbrFarbmodus;
        public int AbbrFarbanzahl;
        public int AbbrFarbmischung;
        public int AbbrFarbwechsel;
        public bool eine_Grundfarbe;
        public bool Grundfarben_fortlaufend;
        public int Grundfarbenzuwachs;
        public int Farbschrw_rot;
        public int Farbschrw_gruen;
        public int Farbschrw_blau;
        public int Farbendialog;
        public bool WindowsFarbendialog;
        public int Farbfeldindex;
        public int Farbfeldanzeige;
        public int AbbrFarbschrw_rot;
        public int AbbrFarbschrw_gruen;
        public int AbbrFarbschrw_blau;
        public bool Abbreine_Grundfarbe;
        public bool AbbrGrundfarben_fortlaufend;
        public bool AbbrWindowsFarbendialog;
        public int ClGrafikklangInit;
        public DIRECTSOUND DSound;
        public bool Klanggrafik;
        public bool AbbrKlanggrafik;
        public bool Sound_Bewegung;
        public bool AbbrSound_Bewegung;
        public bool Leerfeldpunkt;
        public bool AbbrLeerfeldpunkt;
        public int ClKlangmodus;
        public int AbbrClKlangmodus;
        public bool Musterausgabe;
        public bool AbbrMusterausgabe;
        public int ClKlangtiefe;
        public int AbbrClKlangtiefe;
        public int ClKlangtakt;
        public int AbbrClKlangtakt;
        public int ClLeerfeldpos;
        public int AbbrClLeerfeldpos;
        /// <summary>
        /// For the menu check marks only zero versus nonzero matters; the stored value is kept as
        /// given.
        /// </summary>
        private int DS_Art_Privat;
        public int DS_Art_Pausestatus;
        public int ClKlangthema;
        public int ClKlangthema_Alt;
        public int ClSounds;
        public int AbbrClSounds;
        public int ClSoundsFocusNr;
        public Point FensterGr;
        public int Z_dDef;
        public Point MatrAusgNp;
        public Point MausZellenPos;
        public bool LMTaste;
        public Point CursorPos;
        public bool Blinker;
        public int Tonsignal;
        /// <summary>
        /// The constructor does not create this timer, so it is null until something else assigns
        /// it.
        /// </summary>
        public System.Timers.Timer BlinkerTimer;
        public int Aktion;
        public bool konstant;
        public bool ausgestorben;
        public bool alternierend;
        public int Generation;
        public long ZellenAnz;
        public string ProgOrdnerpfad;

        public int RRIndex
        {
            get
            {
                return this.RRIndex_Privat;
            }
            set
            {
                // The accepted range is 0 to MAXRRINDEX inclusive, the 25 slots of RRAdr and
                // AbbrRRAdr. MAXRRINDEX is 24, the highest valid index, not a count.
                if ((value >= 0) && (value <= MAXRRINDEX))
                {
                    this.RRIndex_Privat = value;
                }
                else
                {
                    this.RRIndex_Privat = 0;
                }
            }
        }

        /// <summary>
        /// The getter returns the stored field and never reads the menus. If either menu is still
        /// null, the setter only stores the value and no check mark changes.
        /// </summary>
        public bool GenNull
        {
            get
            {
                return this.GenNull_Privat;
            }
            set
            {
                this.GenNull_Privat = value;
                // The menu positions are hard-coded: item 4 of the first main-menu entry and item
                // 8 of the context menu. Reordering those menus means changing these numbers.
                if ((this.BGlobals.BasisHauptMenue != null) && (this.BGlobals.BasisKontextMenue != null))
                {
                    this.BGlobals.BasisHauptMenue.MenuItems[0].MenuItems[4].Checked = value;
                    this.BGlobals.BasisKontextMenue.MenuItems[8].Checked = value;
                }
            }
        }

        /// <summary>
        /// Works like GenNull but mirrors into item 2 of the first main-menu entry and item 6 of
        /// the context menu, again only when both menus exist.
        /// </summary>
        public bool AktGen
        {
            get
            {
                return this.AktGen_Privat;
            }
            set
            {
                this.AktGen_Privat = value;
                if ((this.BGlobals.BasisHauptMenue != null) && (this.BGlobals.BasisKontextMenue != null))
                {
                    this.BGlobals.BasisHauptMenue.MenuItems[0].MenuItems[2].Checked = value;
                    this.BGlobals.BasisKontextMenue.MenuItems[6].Checked = value;
                }
            }
        }

        /// <summary>
        /// Setting true also sets BGlobals.Pause_Aussetzen to true. Setting false leaves
        /// Pause_Aussetzen as it was.
        /// </summary>
        public bool Ausgabezwang
        {
            get
            {
                return this.Ausgabezwang_Privat;
            }
            set
            {
                this.Ausgabezwang_Privat = value;
                if (this.Ausgabezwang_Privat)
                {
                    this.BGlobals.Pause_Aussetzen = true;
                }
            }
        }

        /// <summary>
        /// Example: assigning 205 or 0 stores IDD_ZELLENFORM (202), while assigning 203 stores 203.
        /// </summary>
        public int Grafikmodus
        {
            get
            {
                return this.Grafikmodus_Privat;
            }
            set
            {
                // Only the three display modes IDD_ZELLENFORM, IDD_LINIENFORM and IDD_BEIDE_MODI
                // are kept. Anything else becomes IDD_ZELLENFORM.
                if (((value == IDD_ZELLENFORM) || (value == IDD_LINIENFORM)) || (value == IDD_BEIDE_MODI))
                {
                    this.Grafikmodus_Privat = value;
                }
                else
                {
                    this.Grafikmodus_Privat = IDD_ZELLENFORM;
                }
            }
        }

        /// <summary>
        /// Each assignment stores the index first and then re-points ZellenPal. Indices 0 to 8
        /// select one of the built-in palettes. Higher indices read ZPal_Palettenordner, and the
        /// code after the switch also handles the case where that folder is missing or too short.
        /// </summary>
        public int PalettenListenIndex
        {
            get
            {
                return this.PalettenListenIndex_Privat;
            }
            set
            {
                this.PalettenListenIndex_Privat = value;
                switch (this.PalettenListenIndex_Privat)
                {
                    // The cases assign the palette array itself, not a copy, so ZellenPal and the
                    // chosen palette are one object and writes through either show in both.
                    case 0:
                        this.ZellenPal = this.ZPalHgrweiss;
                        return;

                    case 1:
                        this.ZellenPal = this.ZPalHgrgruen;
                        return;

                    case 2:
                        this.ZellenPal = this.ZPalHgrhellgrau;
                        return;

                    case 3:
                        this.ZellenPal = this.ZPalHgrschwarz;
                        return;

                    case 4:
                        this.ZellenPal = this.ZPalAnwender;
                        return;

                    case 5:
                        this.ZellenPal = this.ZSPal1;
                        return;

                    case 6:
                        this.ZellenPal = this.ZSPal2;
                        return;

                    case 7:
                        this.ZellenPal = this.ZSPal3;
                        return;

                    case 8:
                        this.ZellenPal = this.ZSPal4;
                        return;
                }
                // Index n needs at least n - 8 folder entries. With 3 palettes in the folder,
                // index 11 passes (3 >= 3) and reads element 2, while index 12 fails (3 >= 4 is
                // false) and goes to the next branch.
                if ((this.ZPal_Palettenordner != null) && (this.ZPal_Palettenordner.GetLength(0) >= (this.PalettenListenIndex_Privat - 8)))
                {
                    this.ZellenPal = this.ZPal_Palettenordner[(this.PalettenListenIndex_Privat - 8) - 1];
                }
                else if (this.ZPal_Palettenordner != null)
                {
                    // Beeps and re-enters this setter with 2, which lands in case 2 and returns,
                    // so the stored index and ZellenPal both switch to ZPalHgrhellgrau.
                    SystemSounds.Hand.Play();
                    this.PalettenListenIndex = 2;
                }
                else
                {
                    // With no folder, ZellenPal falls back to ZPalHgrhellgrau but the out-of-range
                    // index stays stored, unlike in the branch above.
                    this.ZellenPal = this.ZPalHgrhellgrau;
                }
            }
        }

        /// <summary>
        /// Every assignment, even of an unchanged value, updates the check marks and may call
        /// Klang_Init again.
        /// </summary>
        public int DS_Art
        {
            get
            {
                return this.DS_Art_Privat;
            }
            set
            {
                this.DS_Art_Privat = value;
                if ((this.BGlobals.BasisHauptMenue != null) && (this.BGlobals.BasisKontextMenue != null))
                {
                    // Any nonzero value checks main-menu item 3 and context item 7, and only 0
                    // clears them.
                    if (value != 0)
                    {
                        this.BGlobals.BasisHauptMenue.MenuItems[0].MenuItems[3].Checked = true;
                        this.BGlobals.BasisKontextMenue.MenuItems[7].Checked = true;
                    }
                    else
                    {
                        this.BGlobals.BasisHauptMenue.MenuItems[0].MenuItems[3].Checked = false;
                        this.BGlobals.BasisKontextMenue.MenuItems[7].Checked = false;
                    }
                }
                // The as-cast gives null when the form is not hosted in an ALMEZO_THEATER, and
                // then the dialog is left alone.
                ALMEZO_THEATER mdiParent = this.ColorLIFESound.MdiParent as ALMEZO_THEATER;
                // Klang_Init runs only when the theater holds that dialog and its Owner is this
                // very form. A dialog owned by another COLORLIFESOUND window is left as it is.
                if (((mdiParent != null) && (mdiParent.TheaterGlobals.CLS_Ablauf_Dialog != null)) && (mdiParent.TheaterGlobals.CLS_Ablauf_Dialog.Owner == this.ColorLIFESound))
                {
                    mdiParent.TheaterGlobals.CLS_Ablauf_Dialog.Klang_Init(true, false);
                }
            }
        }

        /// <summary>
        /// Cell sizes for the non-decimal mode, 40 entries: the nine fractions 1/10 to 1/2, then 1
        /// to 31 in steps of 1. Index i here pairs with index i in ZPGR_EINF and EDITANZ_EINF.
        /// </summary>
        public readonly float[] Z_D_EINF = new float[] { 0.1f, 0.11111111f, 0.125f, 0.14285715f, 0.16666667f, 0.2f, 0.25f, 0.33333334f, 0.5f, 1f, 2f, 3f, 4f, 5f, 6f, 7f, 8f, 9f, 10f, 11f, 12f, 13f, 14f, 15f, 16f, 17f, 18f, 19f, 20f, 21f, 22f, 23f, 24f, 25f, 26f, 27f, 28f, 29f, 30f, 31f };

        /// <summary>
        /// Partner values for Z_D_EINF. A fraction 1/n pairs with -n (0.1 gives -10, 0.5 gives -2).
        /// From size 1 on, the value is size + size / 4 in integer division, e.g. 3 gives 3, 4
        /// gives 5, 16 gives 20 and 31 gives 38, so 0 and 4 never appear.
        /// </summary>
        public readonly int[] ZPGR_EINF = new int[] { -10, -9, -8, -7, -6, -5, -4, -3, -2, 1, 2, 3, 5, 6, 7, 8, 10, 11, 12, 13, 15, 16, 17, 18, 20, 21, 22, 23, 25, 26, 27, 28, 30, 31, 32, 33, 35, 36, 37, 38 };

        /// <summary>
        /// The same 40 sizes as Z_D_EINF rounded to three decimals, index for index, e.g. 1/9
        /// becomes 0.111.
        /// </summary>
        public readonly float[] EDITANZ_EINF = new float[] { 0.1f, 0.111f, 0.125f, 0.143f, 0.167f, 0.2f, 0.25f, 0.333f, 0.5f, 1f, 2f, 3f, 4f, 5f, 6f, 7f, 8f, 9f, 10f, 11f, 12f, 13f, 14f, 15f, 16f, 17f, 18f, 19f, 20f, 21f, 22f, 23f, 24f, 25f, 26f, 27f, 28f, 29f, 30f, 31f };

        /// <summary>
        /// These are the 67 cell sizes (Z_D_ANZ_DEZI) for decimal mode. The steps are 0.1
        /// between 0.5 and 3, 0.2 between 3 and 4, and 1 from 4 to 31.
        /// </summary>
        public readonly float[] Z_D_DEZI = new float[] { 0.1f, 0.11111111f, 0.125f, 0.14285715f, 0.16666667f, 0.2f, 0.25f, 0.33333334f, 0.4167f, 0.5f, 0.6f, 0.7f, 0.8f, 0.9f, 1f, 1.1f, 1.2f, 1.3f, 1.4f, 1.5f, 1.6f, 1.7f, 1.8f, 1.9f, 2f, 2.1f, 2.2f, 2.3f, 2.4f, 2.5f, 2.6f, 2.7f, 2.8f, 2.9f, 3f, 3.2f, 3.4f, 3.6f, 3.8f, 4f, 5f, 6f, 7f, 8f, 9f, 10f, 11f, 12f, 13f, 14f, 15f, 16f, 17f, 18f, 19f, 20f, 21f, 22f, 23f, 24f, 25f, 26f, 27f, 28f, 29f, 30f, 31f };

        /// <summary>
        /// These are the 67 partner values for Z_D_DEZI. Neighbouring sizes share values in bands:
        /// 0.4167 and 0.5 give -2, 0.6 to 0.9 give -1, 1 to 1.9 give 1, 2 gives 2, 2.1 to 3 give 3,
        /// and 3.2 to 3.8 give 4. From size 4 (index 39) on, the values match ZPGR_EINF for the
        /// same size, so index 47 (size 12) gives 15.
        /// </summary>
        public readonly int[] ZPGR_DEZI = new int[] { 
            -10, -9, -8, -7, -6, -5, -4, -3, -2, -2, -1, -1, -1, -1, 1, 1, 
            1, 1, 1, 1, 1, 1, 1, 1, 2, 3, 3, 3, 3, 3, 3, 3, 
            3, 3, 3, 4, 4, 4, 4, 5, 6, 7, 8, 10, 11, 12, 13, 15, 16, 17, 
            18, 20, 21, 22, 23, 25, 26, 27, 28, 30, 31, 32, 33, 35, 36, 37, 
            38
         };

        /// <summary>
        /// The same 67 sizes as Z_D_DEZI rounded to three decimals, index for index; 0.4167 appears
        /// here as 0.417.
        /// </summary>
        public readonly float[] EDITANZ_DEZI = new float[] { 0.1f, 0.111f, 0.125f, 0.143f, 0.167f, 0.2f, 0.25f, 0.333f, 0.417f, 0.5f, 0.6f, 0.7f, 0.8f, 0.9f, 1f, 1.1f, 1.2f, 1.3f, 1.4f, 1.5f, 1.6f, 1.7f, 1.8f, 1.9f, 2f, 2.1f, 2.2f, 2.3f, 2.4f, 2.5f, 2.6f, 2.7f, 2.8f, 2.9f, 3f, 3.2f, 3.4f, 3.6f, 3.8f, 4f, 5f, 6f, 7f, 8f, 9f, 10f, 11f, 12f, 13f, 14f, 15f, 16f, 17f, 18f, 19f, 20f, 21f, 22f, 23f, 24f, 25f, 26f, 27f, 28f, 29f, 30f, 31f };

        /// <summary>
        /// Eleven values falling from 0 to -3100 with mostly widening gaps of 90, 110, 100, 150,
        /// 150, 200, 250, 350, 600 and 1100. Index 0 is the only zero entry.
        /// </summary>
        public int[] LAUTSTAERKE_TABELLE = new int[] { 0, -90, -200, -300, -450, -600, -800, -1050, -1400, -2000, -3100 };

        /// <summary>
        /// There are 11 steps that pair with the volume table, running from 0 up to 15000.
        /// SLIDERRANGEMAX_TAKTVAR is 1000.
        /// </summary>
        public int[] TAKTVAR_TABELLE = new int[] { 0, 100, 200, 300, 400, 500, 800, 1400, 2500, 5000, 15000 };

        /// <summary>
        /// Each palette has ZELLENFARBEN (259) slots. Entries not set in the constructor
        /// keep default(Color), which equals Color.Empty.
        /// </summary>
        public Color[] ZPalHgrhellgrau = new Color[ZELLENFARBEN];

        public Color[] ZPalHgrschwarz = new Color[ZELLENFARBEN];

        public Color[] ZPalHgrweiss = new Color[ZELLENFARBEN];

        public Color[] ZPalHgrgruen = new Color[ZELLENFARBEN];

        public Color[] ZPalAnwender = new Color[ZELLENFARBEN];

        public Color[] ZSPal1 = new Color[ZELLENFARBEN];

        public Color[] ZSPal2 = new Color[ZELLENFARBEN];

        public Color[] ZSPal3 = new Color[ZELLENFARBEN];

        public Color[] ZSPal4 = new Color[ZELLENFARBEN];

        /// <summary>
        /// This is a one-slot placeholder, replaced when the constructor sets PalettenListenIndex
        /// to 2. The PalettenListenIndex setter always points it at an existing palette array
        /// rather than a copy.
        /// </summary>
        public Color[] ZellenPal = new Color[1];

        private Color SPuffer = Color.Empty;

        /// <summary>
        /// Each rule text has room for 102 characters, just above MAXRRTEXTL (100). The text
        /// before ';' holds the survival ("Leben") and birth ("Neue") neighbour counts, and the
        /// text after it is a description.
        /// </summary>
        public StringBuilder RR1 = new StringBuilder("Leben 2,3 Neue 3                      ;Standard RR für 16 Farben", 102);

        public StringBuilder RR2 = new StringBuilder("Leben2,3 Neue3,4                     ;meist karoförmige Muster. Gut für Linienform mit 16 Farben", 102);

        public StringBuilder RR3 = new StringBuilder("Leben1-3 Neue3                        ;schöne Muster für beide Ausgabeformen mit 16 Farben", 102);

        public StringBuilder RR4 = new StringBuilder("Leben2,3,6 Neue3                     ;längere Abläufe als bei der Standard RR für 16 Farben", 102);

        public StringBuilder RR5 = new StringBuilder("Leben1,3,5,7 Neue1,3,5,7        ;das Eingabemuster bleibt in anderer Umgebung erhalten", 102);

        public StringBuilder RR6 = new StringBuilder("Leben2-5 Neue1-3                    ;Raummuster 1", 102);

        public StringBuilder RR7 = new StringBuilder("Leben1,2,4-6 Neue1-3              ;Raummuster 2", 102);

        public StringBuilder RR8 = new StringBuilder("Leben1-5 Neue1                        ;Mosaikmuster 1", 102);

        public StringBuilder RR9 = new StringBuilder("Leben2-4,6-8 Neue1,2              ;Mosaikmuster 2", 102);

        public StringBuilder RR10 = new StringBuilder("Leben5-8 Neue2-5                    ;geometrische Formen", 102);

        public StringBuilder RR11 = new StringBuilder("Leben2-6 Neue3                        ;Schmetterlingsmuster 1", 102);

        public StringBuilder RR12 = new StringBuilder("Leben1-5 Neue3                        ;Schmetterlingsmuster 2", 102);

        public StringBuilder RR13 = new StringBuilder("Leben2-8 Neue3,4                     ;Achtecke 1", 102);

        public StringBuilder RR14 = new StringBuilder("Leben2-5 Neue3,4,8                 ;Achtecke 2", 102);

        public StringBuilder RR15 = new StringBuilder("Leben3-4,6-8 Neue1-3,5,7-8   ;quadratische Kunstmuster", 102);

        public StringBuilder RR16 = new StringBuilder("Leben3-4,6-8 Neue1-2,4-8      ;instabile Raummuster", 102);

        public StringBuilder RR17 = new StringBuilder("Leben5-8 Neue1-3,5                 ;kunstvolle Raummuster", 102);

        /// <summary>
        /// RR18 to RR25 carry no neighbour counts after the words Leben and Neue. RR18 is the only
        /// one of them with a description after ';'.
        /// </summary>
        public StringBuilder RR18 = new StringBuilder("Leben Neue           ;Platz für Ihre neuen Rechenregeln", 102);

        public StringBuilder RR19 = new StringBuilder("Leben Neue", 102);

        public StringBuilder RR20 = new StringBuilder("Leben Neue", 102);

        public StringBuilder RR21 = new StringBuilder("Leben Neue", 102);

        public StringBuilder RR22 = new StringBuilder("Leben Neue", 102);

        public StringBuilder RR23 = new StringBuilder("Leben Neue", 102);

        public StringBuilder RR24 = new StringBuilder("Leben Neue", 102);

        public StringBuilder RR25 = new StringBuilder("Leben Neue", 102);

        /// <summary>
        /// Holds the same counts as RR1 with no description. Gen0_RRLeben and Gen0_RRNeue start at
        /// 12 and 8 in the constructor, the same values as RRLeben and RRNeue.
        /// </summary>
        public StringBuilder Gen_0_RR = new StringBuilder("Leben 2,3 Neue 3", 102);

        /// <summary>
        /// There are 25 slots (MAXRRINDEX + 1), and RRIndex is clamped to these. The constructor
        /// fills slot i with the builder RR(i+1), so slot 0 is RR1 and slot 24 is RR25.
        /// </summary>
        public StringBuilder[] RRAdr = new StringBuilder[MAXRRINDEX + 1];

        /// <summary>
        /// Holds string snapshots of RRAdr taken at the end of the constructor. Strings are
        /// immutable, so later edits to the builders do not show here until the array is filled
        /// again.
        /// </summary>
        public string[] AbbrRRAdr = new string[MAXRRINDEX + 1];

        /// <summary>
        /// The constructor does not write to this array, so all 259 slots start as Color.Empty.
        /// </summary>
        public Color[] AbbrGesamtZPalAnwender = new Color[ZELLENFARBEN];

        /// <summary>
        /// There is one volume per sound file, CLSKLANGDATEIEN (24) in all.
        /// </summary>
        public int[] ClSoundsLautstaerke = new int[CLSKLANGDATEIEN];

        /// <summary>
        /// These builders start empty; MAXDATEIL is only their starting capacity. Of them, the
        /// constructor fills only RRDateiname.
        /// </summary>
        public StringBuilder Klang_Dateiname = new StringBuilder(MAXDATEIL);

        public StringBuilder BmDateiname = new StringBuilder(MAXDATEIL);

        public StringBuilder RRDateiname = new StringBuilder(MAXDATEIL);

        public StringBuilder RRDateititel = new StringBuilder(MAXDATEIL);

        public StringBuilder Pal_Dateiname = new StringBuilder(MAXDATEIL);

        public StringBuilder Pal_Dateititel = new StringBuilder(MAXDATEIL);

        public StringBuilder Gen_Dateiname = new StringBuilder(MAXDATEIL);

        /// <summary>
        /// Room for GEN_0_KOORDMAX (100) points. The constructor sets only element 0, to (-1, -1),
        /// and the others stay at (0, 0).
        /// </summary>
        public Point[] Gen_0_Koord = new Point[GEN_0_KOORDMAX];

        /// <summary>
        /// Order matters here. BGlobals and ColorLIFESound are stored first because the GenNull and
        /// DS_Art setters below dereference them. The palette colours are written after
        /// PalettenListenIndex = 2, and this works because ZellenPal then already refers to the
        /// very array being filled.
        /// </summary>
        public CLIFES_GLOBALS(COLORLIFESOUND ColorLIFESound, BASIS_GLOBALS BasisGlobals)
        {
            this.BGlobals = BasisGlobals;
            this.ColorLIFESound = ColorLIFESound;
            this.Ablaufdialog_Init = false;
            this.Darstellungdialog_Init = false;
            this.Zellenausgabemodus = 1;
            // If BGlobals has no menus yet at this point, only the flag is stored.
            this.GenNull = true;
            this.HzGenNull = true;
            // The chained assignment gives the setting and its Abbr twin the same value. The
            // following lines do the same with 8, 5 and 1.
            this.AbbrRRLeben = this.RRLeben = 12;
            this.AbbrRRNeue = this.RRNeue = 8;
            // Inserting at position 0 of the still empty builder leaves exactly this relative path
            // in RRDateiname.
            this.RRDateiname.Insert(0, @"\Rechnen\Start.RR");
            this.Gen0_RRLeben = 12;
            this.Gen0_RRNeue = 8;
            this.AbbrMindestzeit = this.Mindestzeit = 5;
            this.AbbrSchrittweite = this.Schrittweite = 1;
            this.Gen_Wechsel = 30;
            this.Gen_Ende = 300;
            this.Schrw_Leben = 2;
            this.Schrw_Neue = 2;
            this.Schrw_Zufall = true;
            this.Gestalten = false;
            this.ausRRListe = false;
            this.Gen0_Nachfrage = false;
            // This goes through the Grafikmodus setter. IDD_ZELLENFORM is one of the accepted
            // modes, so it is stored unchanged.
            this.Grafikmodus = IDD_ZELLENFORM;
            this.ZPGrkleiner1 = false;
            this.Dezimaler_Z_d = false;
            // Index 24 in Z_D_EINF gives a cell size of 16. ZPGR_EINF[24] gives ZPGr = 20.
            this.Z_d_Einf_Index = 24;
            this.Zellen_d = this.Z_D_EINF[this.Z_d_Einf_Index];
            // Index 47 in Z_D_DEZI is 12.
            this.Z_d_Dezi_Index = 47;
            // The cast truncates toward zero. With Zellen_d at 16 the result is 16, but a
            // fractional size such as 0.5 would give 0.
            this.Z_dDef = (int) this.Zellen_d;
            this.ZPGr = this.ZPGR_EINF[this.Z_d_Einf_Index];
            this.ZPGrvar = true;
            // Through the setter this hits case 2 and makes ZellenPal refer to ZPalHgrhellgrau,
            // whose colours are written further down.
            this.PalettenListenIndex = 2;
            this.Farbmodus = IDD_ZELLENALTER;
            this.Farbanzahl = 16;
            this.eine_Grundfarbe = false;
            this.Grundfarben_fortlaufend = false;
            // The colour steps start at their lower bound; the range reaches up to FARBSCHRWMAX.
            this.Farbschrw_rot = FARBSCHRWANF;
            this.Farbschrw_gruen = FARBSCHRWANF;
            this.Farbschrw_blau = FARBSCHRWANF;
            this.Farbwechsel = FARBWECHSELANF;
            this.WindowsFarbendialog = false;
            this.Farbfeldanzeige = 1;
            this.Farbfeldindex = 1;
            this.Klanggrafik = false;
            this.ClKlangmodus = 1;
            this.ClKlangtiefe = 1;
            this.ClLeerfeldpos = 1;
            this.ClKlangtakt = 100;
            this.ClKlangthema = 1;
            this.ClSounds = 1;
            // With 0, this clears the two menu checks if both menus exist. It calls Klang_Init
            // only if the form's MdiParent is an ALMEZO_THEATER already holding a
            // CLS_Ablauf_Dialog owned by this form.
            this.DS_Art = 0;
            this.FensterGr.X = this.FensterGr.Y = 0;
            this.MatrAusgNp.X = this.MatrAusgNp.Y = 3;
            this.Aktion = 4;
            this.Gen_0_Koord[0].X = (this.Gen_0_Koord[0].Y = -1);
            // Every palette gets the same slot layout. Slots 0, 1 and 2 are set one by one, then
            // sixteen colours go to 3 + 16·k for k = 0 to 15 (3, 19 = 0x13, 35 = 0x23, up to 243 =
            // 0xf3). Slot 1 is black and slot 2 white in all nine palettes, while slot 0 differs.
            this.ZPalHgrhellgrau[0] = Color.FromArgb(0xbf, 0xbf, 0xbf);
            this.ZPalHgrhellgrau[1] = Color.FromArgb(0, 0, 0);
            this.ZPalHgrhellgrau[2] = Color.FromArgb(0xff, 0xff, 0xff);
            this.ZPalHgrhellgrau[3] = Color.FromArgb(0, 0xff, 0xff);
            this.ZPalHgrhellgrau[0x13] = Color.FromArgb(0xff, 0, 0xff);
            this.ZPalHgrhellgrau[0x23] = Color.FromArgb(0x7f, 0, 0x7f);
            this.ZPalHgrhellgrau[0x33] = Color.FromArgb(0, 0, 0x9f);
            this.ZPalHgrhellgrau[0x43] = Color.FromArgb(0, 0, 0xff);
            this.ZPalHgrhellgrau[0x53] = Color.FromArgb(0xff, 0xff, 0x7f);
            this.ZPalHgrhellgrau[0x63] = Color.FromArgb(0xff, 0xff, 0);
            this.ZPalHgrhellgrau[0x73] = Color.FromArgb(0xff, 0, 0);
            this.ZPalHgrhellgrau[0x83] = Color.FromArgb(0xbf, 0, 0x3f);
            this.ZPalHgrhellgrau[0x93] = Color.FromArgb(0x7f, 0xff, 0x7f);
            this.ZPalHgrhellgrau[0xa3] = Color.FromArgb(0, 0x7f, 0);
            this.ZPalHgrhellgrau[0xb3] = Color.FromArgb(0, 0x7f, 0x7f);
            this.ZPalHgrhellgrau[0xc3] = Color.FromArgb(0, 0x7f, 0x3f);
            this.ZPalHgrhellgrau[0xd3] = Color.FromArgb(0, 0x3f, 0);
            this.ZPalHgrhellgrau[0xe3] = Color.FromArgb(0xbf, 0xbf, 0xff);
            this.ZPalHgrhellgrau[0xf3] = Color.FromArgb(0xff, 0xff, 0xff);
            // In ZPalHgrschwarz, slot 0 is black and slot 3 is white, the same as slot 2.
            this.ZPalHgrschwarz[0] = Color.FromArgb(0, 0, 0);
            this.ZPalHgrschwarz[1] = Color.FromArgb(0, 0, 0);
            this.ZPalHgrschwarz[2] = Color.FromArgb(0xff, 0xff, 0xff);
            this.ZPalHgrschwarz[3] = Color.FromArgb(0xff, 0xff, 0xff);
            this.ZPalHgrschwarz[0x13] = Color.FromArgb(0xff, 0, 0x7f);
            this.ZPalHgrschwarz[0x23] = Color.FromArgb(0xbf, 0, 0x3f);
            this.ZPalHgrschwarz[0x33] = Color.FromArgb(0xff, 0, 0xff);
            this.ZPalHgrschwarz[0x43] = Color.FromArgb(0xff, 0x7f, 0xbf);
            this.ZPalHgrschwarz[0x53] = Color.FromArgb(0x7f, 0, 0x7f);
            this.ZPalHgrschwarz[0x63] = Color.FromArgb(0xbf, 0xff, 0xff);
            this.ZPalHgrschwarz[0x73] = Color.FromArgb(0, 0xff, 0xff);
            this.ZPalHgrschwarz[0x83] = Color.FromArgb(0, 0, 0xff);
            this.ZPalHgrschwarz[0x93] = Color.FromArgb(0x3f, 0, 0xbf);
            this.ZPalHgrschwarz[0xa3] = Color.FromArgb(0x7f, 0x7f, 0x3f);
            this.ZPalHgrschwarz[0xb3] = Color.FromArgb(0xff, 0xff, 0);
            this.ZPalHgrschwarz[0xc3] = Color.FromArgb(0, 0xbf, 0);
            this.ZPalHgrschwarz[0xd3] = Color.FromArgb(0, 0x7f, 0);
            this.ZPalHgrschwarz[0xe3] = Color.FromArgb(0, 0x7f, 0x7f);
            this.ZPalHgrschwarz[0xf3] = Color.FromArgb(0xbf, 0xbf, 0xbf);
            // In ZPalHgrweiss, slot 0 is white and the last colour slot 0xf3 is black.
            this.ZPalHgrweiss[0] = Color.FromArgb(0xff, 0xff, 0xff);
            this.ZPalHgrweiss[1] = Color.FromArgb(0, 0, 0);
            this.ZPalHgrweiss[2] = Color.FromArgb(0xff, 0xff, 0xff);
            this.ZPalHgrweiss[3] = Color.FromArgb(0, 0, 0xff);
            this.ZPalHgrweiss[0x13] = Color.FromArgb(0, 0xff, 0xff);
            this.ZPalHgrweiss[0x23] = Color.FromArgb(0xff, 0xff, 0x7f);
            this.ZPalHgrweiss[0x33] = Color.FromArgb(0xff, 0xff, 0);
            this.ZPalHgrweiss[0x43] = Color.FromArgb(0xff, 0x7f, 0x3f);
            this.ZPalHgrweiss[0x53] = Color.FromArgb(0xff, 0, 0);
            this.ZPalHgrweiss[0x63] = Color.FromArgb(0xbf, 0, 0x3f);
            this.ZPalHgrweiss[0x73] = Color.FromArgb(0xff, 0x3f, 0xff);
            this.ZPalHgrweiss[0x83] = Color.FromArgb(0x7f, 0, 0x7f);
            this.ZPalHgrweiss[0x93] = Color.FromArgb(0x3f, 0x3f, 0xff);
            this.ZPalHgrweiss[0xa3] = Color.FromArgb(0, 0, 0x9f);
            this.ZPalHgrweiss[0xb3] = Color.FromArgb(0, 0xff, 0);
            this.ZPalHgrweiss[0xc3] = Color.FromArgb(0xbf, 0xbf, 0xbf);
            this.ZPalHgrweiss[0xd3] = Color.FromArgb(0, 0x7f, 0x7f);
            this.ZPalHgrweiss[0xe3] = Color.FromArgb(0, 0x7f, 0);
            this.ZPalHgrweiss[0xf3] = Color.FromArgb(0, 0, 0);
            this.ZPalHgrgruen[0] = Color.FromArgb(0, 0x3f, 0x3f);
            this.ZPalHgrgruen[1] = Color.FromArgb(0, 0, 0);
            this.ZPalHgrgruen[2] = Color.FromArgb(0xff, 0xff, 0xff);
            this.ZPalHgrgruen[3] = Color.FromArgb(0xff, 0, 0xff);
            this.ZPalHgrgruen[0x13] = Color.FromArgb(0xbf, 0xff, 0xbf);
            this.ZPalHgrgruen[0x23] = Color.FromArgb(0xff, 0xff, 0);
            this.ZPalHgrgruen[0x33] = Color.FromArgb(0x7f, 0x7f, 0);
            this.ZPalHgrgruen[0x43] = Color.FromArgb(0, 0x7f, 0);
            this.ZPalHgrgruen[0x53] = Color.FromArgb(0, 0xff, 0x7f);
            this.ZPalHgrgruen[0x63] = Color.FromArgb(0, 0xff, 0xff);
            this.ZPalHgrgruen[0x73] = Color.FromArgb(0x7f, 0xff, 0xff);
            this.ZPalHgrgruen[0x83] = Color.FromArgb(0, 0, 0xff);
            this.ZPalHgrgruen[0x93] = Color.FromArgb(0, 0x3f, 0x7f);
            this.ZPalHgrgruen[0xa3] = Color.FromArgb(0xff, 0, 0);
            this.ZPalHgrgruen[0xb3] = Color.FromArgb(0x7f, 0x3f, 0);
            this.ZPalHgrgruen[0xc3] = Color.FromArgb(0x7f, 0x3f, 0x7f);
            this.ZPalHgrgruen[0xd3] = Color.FromArgb(0xff, 0xff, 0xff);
            this.ZPalHgrgruen[0xe3] = Color.FromArgb(0xbf, 0xbf, 0xbf);
            this.ZPalHgrgruen[0xf3] = Color.FromArgb(0, 0, 0);
            // ZPalAnwender is filled with the same layout; its Abbr twin AbbrGesamtZPalAnwender is
            // not copied from it here.
            this.ZPalAnwender[0] = Color.FromArgb(0x3f, 0, 0x7f);
            this.ZPalAnwender[1] = Color.FromArgb(0, 0, 0);
            this.ZPalAnwender[2] = Color.FromArgb(0xff, 0xff, 0xff);
            this.ZPalAnwender[3] = Color.FromArgb(0xff, 0xff, 0xff);
            this.ZPalAnwender[0x13] = Color.FromArgb(0xff, 0xff, 0);
            this.ZPalAnwender[0x23] = Color.FromArgb(0, 0xff, 0);
            this.ZPalAnwender[0x33] = Color.FromArgb(0, 0xbf, 0);
            this.ZPalAnwender[0x43] = Color.FromArgb(0x7f, 0xbf, 0xbf);
            this.ZPalAnwender[0x53] = Color.FromArgb(0xbf, 0xbf, 0xbf);
            this.ZPalAnwender[0x63] = Color.FromArgb(0x7f, 0xff, 0xff);
            this.ZPalAnwender[0x73] = Color.FromArgb(0, 0xff, 0xff);
            this.ZPalAnwender[0x83] = Color.FromArgb(0, 0, 0xff);
            this.ZPalAnwender[0x93] = Color.FromArgb(0, 0x7f, 0x7f);
            this.ZPalAnwender[0xa3] = Color.FromArgb(0, 0, 0x7f);
            this.ZPalAnwender[0xb3] = Color.FromArgb(0x7f, 0, 0x7f);
            this.ZPalAnwender[0xc3] = Color.FromArgb(0xff, 0x3f, 0xff);
            this.ZPalAnwender[0xd3] = Color.FromArgb(0xff, 0, 0);
            this.ZPalAnwender[0xe3] = Color.FromArgb(0xbf, 0, 0x3f);
            this.ZPalAnwender[0xf3] = Color.FromArgb(0x7f, 0x7f, 0);
            // ZSPal1 to ZSPal4 follow the same slot layout, each with its own sixteen colours.
            this.ZSPal1[0] = Color.FromArgb(0, 0, 0x80);
            this.ZSPal1[1] = Color.FromArgb(0, 0, 0);
            this.ZSPal1[2] = Color.FromArgb(0xff, 0xff, 0xff);
            this.ZSPal1[3] = Color.FromArgb(0xcd, 0x76, 0x72);
            this.ZSPal1[0x13] = Color.FromArgb(0xfd, 230, 0xa2);
            this.ZSPal1[0x23] = Color.FromArgb(0xcd, 160, 210);
            this.ZSPal1[0x33] = Color.FromArgb(0x9d, 0x30, 0xfc);
            this.ZSPal1[0x43] = Color.FromArgb(0x6d, 0x4c, 0xcc);
            this.ZSPal1[0x53] = Color.FromArgb(0x3d, 0xbc, 0x9c);
            this.ZSPal1[0x63] = Color.FromArgb(13, 0xca, 0x6c);
            this.ZSPal1[0x73] = Color.FromArgb(0x25, 0x5a, 0x3b);
            this.ZSPal1[0x83] = Color.FromArgb(0x55, 0x22, 12);
            this.ZSPal1[0x93] = Color.FromArgb(0x85, 0x92, 0x24);
            this.ZSPal1[0xa3] = Color.FromArgb(0xb5, 0xf4, 0x54);
            this.ZSPal1[0xb3] = Color.FromArgb(0x81, 0x84, 0x84);
            this.ZSPal1[0xc3] = Color.FromArgb(0x81, 20, 180);
            this.ZSPal1[0xd3] = Color.FromArgb(0xb5, 0x68, 0x80);
            this.ZSPal1[0xe3] = Color.FromArgb(0x85, 0xd8, 0xea);
            this.ZSPal1[0xf3] = Color.FromArgb(0x55, 0xae, 0xba);
            this.ZSPal2[0] = Color.FromArgb(0xff, 0x80, 0x40);
            this.ZSPal2[1] = Color.FromArgb(0, 0, 0);
            this.ZSPal2[2] = Color.FromArgb(0xff, 0xff, 0xff);
            this.ZSPal2[3] = Color.FromArgb(0, 0, 0xff);
            this.ZSPal2[0x13] = Color.FromArgb(0x40, 0x40, 0xbf);
            this.ZSPal2[0x23] = Color.FromArgb(0x80, 0x80, 0x7f);
            this.ZSPal2[0x33] = Color.FromArgb(0xc0, 0xc0, 0x3f);
            this.ZSPal2[0x43] = Color.FromArgb(0xf8, 0xf8, 7);
            this.ZSPal2[0x53] = Color.FromArgb(0x47, 0xb8, 0x47);
            this.ZSPal2[0x63] = Color.FromArgb(120, 120, 0x87);
            this.ZSPal2[0x73] = Color.FromArgb(0x38, 0x38, 0xc7);
            this.ZSPal2[0x83] = Color.FromArgb(8, 8, 0xf7);
            this.ZSPal2[0x93] = Color.FromArgb(0x48, 0x48, 0xb7);
            this.ZSPal2[0xa3] = Color.FromArgb(0x88, 0x88, 0x77);
            this.ZSPal2[0xb3] = Color.FromArgb(0xc8, 0xc8, 0x37);
            this.ZSPal2[0xc3] = Color.FromArgb(240, 240, 15);
            this.ZSPal2[0xd3] = Color.FromArgb(0xb0, 0xb0, 0x4f);
            this.ZSPal2[0xe3] = Color.FromArgb(0x70, 0x70, 0x8f);
            this.ZSPal2[0xf3] = Color.FromArgb(0x30, 0x30, 0xcf);
            this.ZSPal3[0] = Color.FromArgb(0xc0, 0, 0);
            this.ZSPal3[1] = Color.FromArgb(0, 0, 0);
            this.ZSPal3[2] = Color.FromArgb(0xff, 0xff, 0xff);
            this.ZSPal3[3] = Color.FromArgb(0xff, 0xff, 0xff);
            this.ZSPal3[0x13] = Color.FromArgb(0xdf, 0xbf, 0x11);
            this.ZSPal3[0x23] = Color.FromArgb(0xbf, 0x7f, 0xdd);
            this.ZSPal3[0x33] = Color.FromArgb(0x9f, 0x3f, 0x33);
            this.ZSPal3[0x43] = Color.FromArgb(0x7f, 7, 0xbb);
            this.ZSPal3[0x53] = Color.FromArgb(0x5f, 0x47, 0x55);
            this.ZSPal3[0x63] = Color.FromArgb(0x3f, 0x87, 0x99);
            this.ZSPal3[0x73] = Color.FromArgb(0x1f, 0xc7, 0x77);
            this.ZSPal3[0x83] = Color.FromArgb(3, 0xf7, 0x77);
            this.ZSPal3[0x93] = Color.FromArgb(0x23, 0xb7, 0x99);
            this.ZSPal3[0xa3] = Color.FromArgb(0x43, 0x77, 0x55);
            this.ZSPal3[0xb3] = Color.FromArgb(0x63, 0x37, 0xbb);
            this.ZSPal3[0xc3] = Color.FromArgb(0x83, 15, 0x33);
            this.ZSPal3[0xd3] = Color.FromArgb(0xa3, 0x4f, 0xdd);
            this.ZSPal3[0xe3] = Color.FromArgb(0xc3, 0x8f, 0x11);
            this.ZSPal3[0xf3] = Color.FromArgb(180, 0xcf, 0xff);
            this.ZSPal4[0] = Color.FromArgb(0x80, 0x40, 0);
            this.ZSPal4[1] = Color.FromArgb(0, 0, 0);
            this.ZSPal4[2] = Color.FromArgb(0xff, 0xff, 0xff);
            this.ZSPal4[3] = Color.FromArgb(0, 0xff, 0xff);
            this.ZSPal4[0x13] = Color.FromArgb(0x80, 0x60, 240);
            this.ZSPal4[0x23] = Color.FromArgb(240, 0xc0, 0x90);
            this.ZSPal4[0x33] = Color.FromArgb(0x70, 0xd8, 0x30);
            this.ZSPal4[0x43] = Color.FromArgb(0x10, 120, 0x30);
            this.ZSPal4[0x53] = Color.FromArgb(0x90, 0x18, 0x90);
            this.ZSPal4[0x63] = Color.FromArgb(0xe0, 0x48, 240);
            this.ZSPal4[0x73] = Color.FromArgb(0x60, 0xa8, 0xa8);
            this.ZSPal4[0x83] = Color.FromArgb(0x20, 240, 0x48);
            this.ZSPal4[0x93] = Color.FromArgb(160, 0x90, 0x18);
            this.ZSPal4[0xa3] = Color.FromArgb(0xd0, 0x30, 120);
            this.ZSPal4[0xb3] = Color.FromArgb(80, 0x30, 0xd8);
            this.ZSPal4[0xc3] = Color.FromArgb(0x30, 0x90, 0xc0);
            this.ZSPal4[0xd3] = Color.FromArgb(0xb0, 240, 0x60);
            this.ZSPal4[0xe3] = Color.FromArgb(0xc0, 0xa8, 0);
            this.ZSPal4[0xf3] = Color.FromArgb(0x40, 0x48, 0x60);
            // The builders are shared, not copied, so text changed through RRAdr[i] also changes
            // the matching RR field, and the other way round.
            this.RRAdr[0] = this.RR1;
            this.RRAdr[1] = this.RR2;
            this.RRAdr[2] = this.RR3;
            this.RRAdr[3] = this.RR4;
            this.RRAdr[4] = this.RR5;
            this.RRAdr[5] = this.RR6;
            this.RRAdr[6] = this.RR7;
            this.RRAdr[7] = this.RR8;
            this.RRAdr[8] = this.RR9;
            this.RRAdr[9] = this.RR10;
            this.RRAdr[10] = this.RR11;
            this.RRAdr[11] = this.RR12;
            this.RRAdr[12] = this.RR13;
            this.RRAdr[13] = this.RR14;
            this.RRAdr[14] = this.RR15;
            this.RRAdr[15] = this.RR16;
            this.RRAdr[16] = this.RR17;
            this.RRAdr[17] = this.RR18;
            this.RRAdr[18] = this.RR19;
            this.RRAdr[19] = this.RR20;
            this.RRAdr[20] = this.RR21;
            this.RRAdr[21] = this.RR22;
            this.RRAdr[22] = this.RR23;
            this.RRAdr[23] = this.RR24;
            this.RRAdr[24] = this.RR25;
            // The loop runs to MAXRRINDEX inclusive and covers all 25 slots. It must stay after
            // RRAdr is filled, or ToString would be called on null.
            for (int i = 0; i <= MAXRRINDEX; i++)
            {
                this.AbbrRRAdr[i] = this.RRAdr[i].ToString();
            }
        }
    }
}
