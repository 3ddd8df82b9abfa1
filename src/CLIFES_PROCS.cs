using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Resources;
using System.Drawing;
using System.IO;
using System.Media;
using zenraTra;
using TheaterPrj;

namespace CLS
{
    /// <summary>
    /// Holds no state of its own beyond two file buffers and the last applied scrollbar values.
    /// Everything else is read and written through BGlobals and CLSGlobals, so its methods act on
    /// what the forms see only when the instance is built with the same globals objects the forms
    /// use.
    /// </summary>
    [System.CLSCompliant(true)]
    public class CLIFES_PROCS
    {
        /// <summary>
        /// Copied from BGlobals.BPrj once in the constructor and not looked up again. It is used
        /// for exception logging, for the ThreadSynchroStart/ThreadSynchroEnde bracket and for the
        /// window size in ErzeugeCLifeSStatusBar.
        /// </summary>
        private BASISPROJEKT BPrj;
        private BASIS_GLOBALS BGlobals;
        private CLIFES_GLOBALS CLSGlobals;
        /// <summary>
        /// Text of the last file GetPPString read from disk. GetPPString refills it when it gets a
        /// file name and reuses it unchanged when the name is null. Paletten_Array_Init relies on
        /// this to read a palette file once for many keys.
        /// </summary>
        private string Datei_Buffer = string.Empty;
        /// <summary>
        /// Working copy of the file WritePPString is editing. The file is read whole, changed in
        /// memory and written back whole, and the text stays here until the next WritePPString call
        /// replaces it.
        /// </summary>
        private string Dateipuffer = string.Empty;
        /// <summary>
        /// Last vertical range applied by Rollbalkenverw, with X as the minimum and Y as the
        /// maximum. It is compared with the next request so that an unchanged range skips the
        /// control update.
        /// </summary>
        private Point VertRbGrAlt;
        /// <summary>
        /// Last horizontal range applied by Rollbalkenverw, with X as the minimum and Y as the
        /// maximum, used the same way as the vertical one.
        /// </summary>
        private Point HorzRbGrAlt;
        /// <summary>
        /// Last thumb position applied. X belongs to the horizontal bar and Y to the vertical bar,
        /// and each half is stored only when its own bar was updated.
        /// </summary>
        private Point AbgriffPosAlt;

        /// <summary>
        /// Stores both globals objects. BPrj is copied from BasisGlobals here, so a later change of
        /// BGlobals.BPrj is not seen by this instance.
        /// </summary>
        public CLIFES_PROCS(BASIS_GLOBALS BasisGlobals, CLIFES_GLOBALS CLifeSGlobals)
        {
            BGlobals = BasisGlobals;
            BPrj = BGlobals.BPrj;
            CLSGlobals = CLifeSGlobals;
        }

        ~CLIFES_PROCS()
        {
        }

        /// <summary>
        /// Start-up sequence: builds the status bar, fills the shaded palettes, loads the palette
        /// folder, then starts the sound theme or warns that sound is unavailable. The last two
        /// steps turn the flag ClKlangausgabe into DS_Art: when the flag is false DS_Art becomes 0,
        /// and the flag is cleared afterwards in every case. A second call therefore also zeroes
        /// DS_Art unless the flag is set again in between.
        /// </summary>
        public void Aufbauen()
        {
            // Passed by ref because ErzeugeCLifeSStatusBar disposes any existing bar and stores
            // the new one in this same field.
            ErzeugeCLifeSStatusBar(ref CLSGlobals.CLifeS_StBar);
            // Shades are computed in place in the eight arrays held by CLSGlobals. Schattierungen
            // writes up to index 258, so each array needs at least 259 entries and its base
            // entries filled before this call.
            Init_Schattierungen(
                CLSGlobals.ZPalHgrweiss,
                CLSGlobals.ZPalHgrgruen,
                CLSGlobals.ZPalHgrhellgrau,
                CLSGlobals.ZPalHgrschwarz,
                CLSGlobals.ZSPal1,
                CLSGlobals.ZSPal2,
                CLSGlobals.ZSPal3,
                CLSGlobals.ZSPal4);
            // Rebuilds CLSGlobals.ZPal_Palettenordner from the *.pal files in the palette folder.
            // Its errors are logged there and do not stop start-up.
            Paletten_Array_Init();
            // A null DSound and a DSound reporting DirectSoundOK false take the same warning path,
            // and no sound theme is started.
            if (
                CLSGlobals.DSound == null
                || !CLSGlobals.DSound.DirectSoundOK)
            {
                // Sound nicht verfügbar
                SystemSounds.Exclamation.Play();
                // Message texts come from two-dimensional tables indexed by User_Language - 1, so
                // language codes start at 1. A code of 0 would index -1 and throw an
                // IndexOutOfRangeException here, which this method does not catch.
                MessageBox.Show(
                    CLIFES_TEXTE.MessageBoxTexte2[BGlobals.User_Language - 1,5],
                    CLIFES_TEXTE.ProjektTexte[BGlobals.User_Language - 1,0],
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk,
                    MessageBoxDefaultButton.Button1);
            }
            else
            {
                // A fixed source rectangle and target point are passed unchanged to CLSKlangthema
                // together with the theme number currently held in ClKlangthema.
                System.Drawing.Rectangle Quelle = new System.Drawing.Rectangle(
                    0,
                    0,
                    1000,
                    1000);
                Point Zielpos = new Point(
                    0,
                    128);
                CLSGlobals.DSound.CLSKlangthema(
                    Quelle,
                    Zielpos,
                    CLSGlobals.ClKlangthema,
                    true);
            }
            // ClKlangausgabe is a field of the form object, not of CLSGlobals. When it is false at
            // this point, DS_Art is reset to 0.
            if (!CLSGlobals.ColorLIFESound.CLifeS.ClKlangausgabe)
            {
                CLSGlobals.DS_Art = 0;
            }
            // Cleared after it has been used, so the flag affects only this one pass through
            // Aufbauen.
            CLSGlobals.ColorLIFESound.CLifeS.ClKlangausgabe = false;
        }

        /// <summary>
        /// Runs Schattierungen over the eight palettes with fixed channel steps in the order red,
        /// green, blue. The four background palettes step every channel by -4 and use one base
        /// colour per block of 16. ZSPal1 to ZSPal3 grow one chain from entry 3; ZSPal1 steps green
        /// by 7 while red and blue step by 3, ZSPal2 steps blue by -4, and ZSPal3 steps by -2, -4
        /// and -6. ZSPal4 uses per-block bases with -8, -2 and +6.
        /// </summary>
        private void Init_Schattierungen(
            System.Drawing.Color[] ZPalHgrweiss,
            System.Drawing.Color[] ZPalHgrgruen,
            System.Drawing.Color[] ZPalHgrhellgrau,
            System.Drawing.Color[] ZPalHgrschwarz,
            System.Drawing.Color[] ZSPal1,
            System.Drawing.Color[] ZSPal2,
            System.Drawing.Color[] ZSPal3,
            System.Drawing.Color[] ZSPal4)
        {
            // Schattenfarbtöne
            Schattierungen(
                ZPalHgrweiss,
                false,
                -4,
                -4,
                -4);
            Schattierungen(
                ZPalHgrgruen,
                false,
                -4,
                -4,
                -4);
            Schattierungen(
                ZPalHgrhellgrau,
                false,
                -4,
                -4,
                -4);
            Schattierungen(
                ZPalHgrschwarz,
                false,
                -4,
                -4,
                -4);
            Schattierungen(
                ZSPal1,
                true,
                3,
                7,
                3);
            Schattierungen(
                ZSPal2,
                true,
                4,
                4,
                -4);
            Schattierungen(
                ZSPal3,
                true,
                -2,
                -4,
                -6);
            Schattierungen(
                ZSPal4,
                false,
                -8,
                -2,
                6);
        }

        /// <summary>
        /// Fills a palette with shades by stepping each RGB channel away from a base colour. With
        /// eine_Grundfarbe false, entries 3, 19, 35 … 243 are bases read from the array and the 15
        /// entries after each base are derived from it. With true, entry 3 is the only base and
        /// entries 4 to 258 form one chain, each computed from the one before. Every channel
        /// bounces between 0 and 255: a step that would leave the range flips that channel's
        /// direction. The direction flags carry over from one block to the next.
        /// </summary>
        public void Schattierungen(
            System.Drawing.Color[] ZellenPal,
            bool eine_Grundfarbe,
            int Farbschrw_rot,
            int Farbschrw_gruen,
            int Farbschrw_blau)
        {
            // Index of the entry written last. It starts one below the first index the loops
            // touch.
            int fnr;
            int i;
            // Direction flag per channel: false adds the step and true subtracts it. The flags are
            // set once here, so a new block starts in the direction the previous block ended in.
            bool rot_pos = false;
            bool blau_pos = false;
            bool gruen_pos = false;
            if (!eine_Grundfarbe)
            {
                fnr = 2; // farbe[2] ist Dezimal 16
            }
            else
            {
                fnr = 3; // farbe[ 0..3] sind GDI-Farben, erster Schattierungswert ist farbe[4]
            }
            // Base colour for the single-chain mode. In block mode it is replaced by each block's
            // base before use.
            System.Drawing.Color Grundfarbe = ZellenPal[3];
            // One pass per block of 16 entries. The loop ends after index 258 has been written,
            // because the last block's inner loop leaves fnr at 258.
            do
            {
            // i counts the entries of the current block. In single-chain mode the first block
            // counts the base at 3 as its first member, so it yields 15 shades (4 to 18), and
            // every later block starts at 0 and yields 16.
            if (eine_Grundfarbe && (fnr == 3))
            {
                i = 1;
            }
            else
            {
                i = 0;
            }
            // Block mode: step to the next base entry and count it as the block's first member, so
            // the inner loop derives 15 shades. On the first pass fnr goes from 2 to 3, the base
            // is ZellenPal[3], and the shades go to 4 to 18; the next base is then ZellenPal[19].
            if (!eine_Grundfarbe)
            {
                fnr += 1;
                i += 1;
                Grundfarbe = ZellenPal[fnr];
            }
            // Derives one shade per pass from the previous colour held in Grundfarbe and stops
            // when i reaches a multiple of 16.
            do
            {
                fnr += 1;
                i += 1;
                byte rot = Grundfarbe.R;
                byte blau = Grundfarbe.B;
                byte gruen = Grundfarbe.G;
                // Red bounce traced with a step of 3: red 254 gives 257, which is above 255, so
                // the flag turns true and 254 - 3 = 251 is stored. Red keeps falling until red - 3
                // would be negative; at red 2, 2 - 3 = -1 turns the flag false and 2 + 3 = 5 is
                // stored.
                if (!rot_pos)
                {
                    if (rot + Farbschrw_rot > 255 || rot + Farbschrw_rot < 0)
                    {
                        rot_pos = true;
                    }
                }
                else if (rot - Farbschrw_rot > 255 || rot - Farbschrw_rot < 0)
                {
                    rot_pos = false;
                }
                if (rot_pos)
                {
                    // The cast turns a negative step into its byte pattern, e.g. (byte)-4 is 252,
                    // and a byte compound assignment wraps modulo 256. Subtracting 252 from 2
                    // therefore gives 6, the same as adding 4, so a negative step still reverses
                    // correctly at the range ends.
                    rot -= (byte)Farbschrw_rot;
                }
                else
                {
                    // Adds the step modulo 256. For a negative step such as -4 the value 252 is
                    // added, so 100 becomes 96.
                    rot += (byte)Farbschrw_rot;
                }
                // Blue follows the same bounce rule as red, with its own flag and step.
                if (!blau_pos)
                {
                    if (blau + Farbschrw_blau > 255
                        || blau + Farbschrw_blau < 0)
                    {
                        blau_pos = true;
                    }
                }
                else if (blau - Farbschrw_blau > 255
                    || blau - Farbschrw_blau < 0)
                {
                    blau_pos = false;
                }
                if (blau_pos)
                {
                    blau -= (byte)Farbschrw_blau;
                }
                else
                {
                    blau += (byte)Farbschrw_blau;
                }
                // Green follows the same bounce rule, with its own flag and step.
                if (!gruen_pos)
                {
                    if (gruen + Farbschrw_gruen > 255
                        || gruen + Farbschrw_gruen < 0)
                    {
                        gruen_pos = true;
                    }
                }
                else if (gruen - Farbschrw_gruen > 255
                    || gruen - Farbschrw_gruen < 0)
                {
                    gruen_pos = false;
                }
                if (gruen_pos)
                {
                    gruen -= (byte)Farbschrw_gruen;
                }
                else
                {
                    gruen += (byte)Farbschrw_gruen;
                }
                // Color.FromArgb with three components sets alpha to 255, so every shade is
                // opaque. The new colour is also the base for the next shade.
                Grundfarbe = System.Drawing.Color.FromArgb(rot, gruen, blau);
                ZellenPal[fnr] = Grundfarbe;
            } while (i % 16 != 0);
            } while (fnr < 258);
        }

        /// <summary>
        /// Each *.pal file becomes one palette of ZELLENFARBEN colours. The keys FW0, FW1, FW2 … in
        /// section Color LIFE go to entries 0, 3, 4 …, so entries 1 and 2 stay Color.Empty, and so
        /// does any entry whose key is missing. Stored values are BGR integers and are turned into
        /// opaque RGB colours. When the folder is absent, the existing palette array is kept and
        /// AnzPal stays 8 for the index check at the end.
        /// </summary>
        private void Paletten_Array_Init()
        // liest Paletten aus dem Unterverzeichnis Paletten_Grafikliste und weißt die Paletten
        // dem Array ZPal_Palettenordner zu.
        // *.pal - Dateien mit der vorgeschriebenen Paletten_Struktur ins Unterverzeichnis zu packen,
        // liegt jetzt in der Verantwortung des Programm-Anwenders!
        {
            try
            {
                string Palpfad;
                // The folder name is appended to the program folder with a backslash separator.
                Palpfad = CLSGlobals.ProgOrdnerpfad + "\\Paletten_Grafikliste";
                DirectoryInfo Palordner;
                Palordner = new DirectoryInfo(Palpfad);
                int Farbe;
                int FarbNr;
                int PalNr;
                // The default of 8 is used only by the PalettenListenIndex check, when the folder
                // does not exist.
                int AnzPal = 8;
                int ZeilenNr;
                if (Palordner.Exists)
                {
                    FileInfo[] DateiinfoArray;
                    // The n-th file returned by GetFiles becomes palette n.
                    DateiinfoArray = Palordner.GetFiles("*.pal");
                    AnzPal = DateiinfoArray.GetLength(0);
                    // The array is rebuilt with one row per file. With zero files it is empty.
                    CLSGlobals.ZPal_Palettenordner =
                        new System.Drawing.Color[AnzPal][];
                    // All rows are allocated before any file is read. If an exception stops the
                    // reading midway, the rows for the files not yet read stay at Color.Empty.
                    for (PalNr = 0; PalNr < AnzPal; PalNr++)
                    {
                        CLSGlobals.ZPal_Palettenordner[PalNr] =
                            new System.Drawing.Color[CLIFES_GLOBALS.ZELLENFARBEN];
                    }
                    for (PalNr = 0; PalNr < AnzPal; PalNr++)
                    {
                        string DateiX;
                        DateiX = Path.Combine(Palpfad, DateiinfoArray[PalNr].ToString());
                        bool DateiOK = true;
                        // FarbNr numbers the key and ZeilenNr the target entry. After the first
                        // key they differ, because entries 1 and 2 are skipped.
                        FarbNr = ZeilenNr = 0;
                        do
                        {
                            string Zeile = "FW" + FarbNr;
                            // The default is compared right below; getting it back marks the key
                            // as missing and the file as faulty.
                            Farbe = GetPPInt(
                                "Color LIFE",
                                Zeile,
                                1944175970,
                                DateiX);
                            // The first call reads the file into Datei_Buffer. Setting DateiX to
                            // null makes the following GetPPInt calls search that cached text
                            // instead of reopening the file for each key.
                            DateiX = null;
                            if (Farbe == 1944175970)
                            {
                                DateiOK = false;
                            }
                            else
                            {
                                // Stored values are BGR. This call swaps red and blue and forces
                                // alpha to 0xFF, so 0x0000FF becomes 0xFFFF0000, opaque red.
                                Farbwert_Format_Umwandlung(ref Farbe, false);
                                CLSGlobals.ZPal_Palettenordner[PalNr][ZeilenNr]
                                    = System.Drawing.Color.FromArgb(
                                    Farbe);
                            }
                            // After FW0 goes to entry 0, the next target is entry 3: FW1 goes to
                            // 3, FW2 to 4, and so on until ZeilenNr reaches ZELLENFARBEN.
                            if (FarbNr == 0)
                            {
                                ZeilenNr = 3;
                            }
                            else
                            {
                                ZeilenNr += 1;
                            }
                            FarbNr += 1;
                        } while (ZeilenNr < CLIFES_GLOBALS.ZELLENFARBEN);
                        // DateiOK turns false when at least one key was missing. There is
                        // one message for each faulty file.
                        if (!DateiOK)
                        {
                            // Farbpalette fehlerhaft!
                            MessageBox.Show(
                                CLIFES_TEXTE.MessageBoxTexte[BGlobals.User_Language - 1,7],
                                CLIFES_TEXTE.ProjektTexte[BGlobals.User_Language - 1,0],
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Asterisk,
                                MessageBoxDefaultButton.Button1);
                        }
                    }
                }
                // The palette list index is reset to 0 when it lies beyond the file count plus 8.
                // With 3 files an index of 12 becomes 0, while 11 is kept.
                if (CLSGlobals.PalettenListenIndex > AnzPal + 8)
                {
                    CLSGlobals.PalettenListenIndex = 0;
                }
                else
                {
                    CLSGlobals.PalettenListenIndex = CLSGlobals.PalettenListenIndex;
                }
            }
            catch (Exception ex)
            {
                // Any exception, for example from an unreadable folder, is logged and leaves the
                // palettes built so far in place.
                BGlobals.BPrj.Ausnahmeprotokollierung(ex,true);
            }
        }

        /// <summary>
        /// Decides where the rule list comes from. It tries the file named by RRDateiname, then the
        /// same title in the program's Rechnen folder, then Rechnen\Start.rr, and finally the
        /// built-in text in RRAdr[0]. The decision runs in finally, so it happens even when a path
        /// check throws. With TESTVERSION set every file except Start.rr is ignored. Afterwards
        /// RRLeben and RRNeue are parsed, RRDateiname names the file read or is empty, and Gen_0_RR
        /// may have taken over the active slot.
        /// </summary>
        public void Programm_Init_Kontrolle()
        // soll als Erstes nach erfolgter Initialisierung aufgerufen werden (Form2_Load)
        // soll prüfen, ob der vom Betriebssystem in  RRDateiname übergebene Parameter ein Rr-Datei ist.
        // andernfalls: versucht die Datei  *.\Rechnen\Start.rr zu öffnen
        // hier wird nur auf verfügbare Datei hin geprüft. Dateninhalt wird in Rr_Datei geprüft!
        {
            // Datei: a usable file was found from the passed name or its title. StartDatei: only
            // the default Start.rr was found. gefunden: a file title could be taken from the
            // passed name.
            bool Datei = false;
            bool StartDatei = false;
            bool gefunden = false;

            try
            {
                // Versuchen, ob der vom Betriebssystem in RRDateiname übergebene Parameter als gültig erkannt wird
                if (File.Exists(CLSGlobals.RRDateiname.ToString())
                    && !(BGlobals.TESTVERSION))
                {
                    Datei = true;
                }
                // prüfen, ob der Dateititel der vom Betriebssystem in RRDateiname übergebenen Datei entnommen werden kann
                string RRDateititelGetFileName = Path.GetFileName(CLSGlobals.RRDateiname.ToString());
                // The title is taken whenever the passed name has a file part, even if that file
                // does not exist, so a missing full path can still be found by its title in
                // Rechnen.
                if (RRDateititelGetFileName != null
                    && RRDateititelGetFileName != string.Empty
                    && !(BGlobals.TESTVERSION))
                {
                    CLSGlobals.RRDateititel.Remove(0, CLSGlobals.RRDateititel.Length);
                    CLSGlobals.RRDateititel.Insert(0, RRDateititelGetFileName);
                    gefunden = true;
                }
                // The passed path did not exist: RRDateiname is rebuilt as the program folder plus
                // \Rechnen\ plus either the passed title or Start.rr.
                if (!Datei)
                {
                    // Dateipfad
                    CLSGlobals.RRDateiname.Remove(0, CLSGlobals.RRDateiname.Length);
                    CLSGlobals.RRDateiname.Insert(0, CLSGlobals.ProgOrdnerpfad);
                    CLSGlobals.RRDateiname.Append("\\Rechnen\\");
                    if (!gefunden)
                    {
                        // ohne Dateititel soll die Datei Start.rr sein
                        CLSGlobals.RRDateiname.Append("Start.rr");
                        CLSGlobals.RRDateititel.Remove(0, CLSGlobals.RRDateititel.Length);
                        CLSGlobals.RRDateititel.Insert(0, "Start.rr");

                        // This sets StartDatei but not Datei, so the no-file branch at the end
                        // still runs when only Start.rr is used.
                        if (File.Exists(CLSGlobals.RRDateiname.ToString()))
                        {
                            StartDatei = true;
                        }
                    }
                    else
                    {
                        // der Dateititel ist bekannt
                        // Verzeichnis ./Rechnen
                        CLSGlobals.RRDateiname.Append(CLSGlobals.RRDateititel.ToString());
                        // im Verzeichnis ./Rechnen
                        if (File.Exists(CLSGlobals.RRDateiname.ToString()) && !(BGlobals.TESTVERSION))
                        {
                            Datei = true;
                        }
                    }
                }
            }
            catch
            {
            }
            finally
            {
                // A file was found: all rules are read from it and the slot RRIndex points to is
                // parsed into RRLeben and RRNeue.
                if (Datei || StartDatei)
                {
                    RRLesen(
                        CLSGlobals.RRDateiname,
                        CLSGlobals.RRIndex,
                        CLSGlobals.RRAdr,
                        ref CLSGlobals.RRLeben,
                        ref CLSGlobals.RRNeue);
                }
                else
                {
                    // No file: slot 0 supplies the rule. RRDateiname is cleared, and RR_Datei
                    // later refills an empty name from ProgOrdnerpfad before it opens a dialog.
                    CLSGlobals.RRIndex = 0;
                    RREingUmw(
                        ref CLSGlobals.RRLeben,
                        ref CLSGlobals.RRNeue,
                        CLSGlobals.RRAdr[CLSGlobals.RRIndex].ToString());
                    CLSGlobals.RRDateiname.Remove(0, CLSGlobals.RRDateiname.Length);
                    CLSGlobals.RRDateititel.Remove(0, CLSGlobals.RRDateititel.Length);
                    CLSGlobals.RRDateititel.Insert(0, "Start.rr");
                }
                // When Gestalten is set and ausRRListe is not, the rule text Gen_0_RR replaces the
                // active slot. The RREingUmw call inside the condition also writes RRLeben and
                // RRNeue when the text is valid, so the running rule changes even though the block
                // only updates the list text. The && chain stops early, so with TESTVERSION set
                // the parse is skipped.
                if (CLSGlobals.Gestalten
                    && !CLSGlobals.ausRRListe
                    && CLSGlobals.Gen_0_RR.Length > 0
                    && !BGlobals.TESTVERSION
                    && RREingUmw(
                    ref CLSGlobals.RRLeben,
                    ref CLSGlobals.RRNeue,
                    CLSGlobals.Gen_0_RR.ToString()))
                {
                    // RREingUmw prüft, ob der neue String den Regeln entspricht und ob er
                    // RREingUmw(...) liefert als gültig getestete Argumente
                    // in die Variablen RRLeben und RRNeue, wenn der Rechenregelstring korrekt wahr.
                    CLSGlobals.RRAdr[CLSGlobals.RRIndex].Remove(0, CLSGlobals.RRAdr[CLSGlobals.RRIndex].Length);
                    CLSGlobals.RRAdr[CLSGlobals.RRIndex].Insert(0, CLSGlobals.Gen_0_RR.ToString());
                }
                // Without a file from the passed name, Gestalten and ausRRListe are switched off
                // and Gen_Dateiname is cleared. This also happens when Start.rr was read.
                if (!Datei)
                {
                    CLSGlobals.ausRRListe = CLSGlobals.Gestalten = false;
                    CLSGlobals.Gen_Dateiname.Remove(0, CLSGlobals.Gen_Dateiname.Length);
                    if (!(BGlobals.TESTVERSION))
                    {
                        // Keine gültige *.rr - Datei wurde vom Betriebssystem oder beim Start gefunden, 
                        // nur Standardeinstellung wird genutzt.
                        MessageBox.Show(
                            CLIFES_TEXTE.MessageBoxTexte[BGlobals.User_Language - 1, 10],
                            CLIFES_TEXTE.ProjektTexte[BGlobals.User_Language - 1, 0],
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Asterisk,
                            MessageBoxDefaultButton.Button1);
                    }
                }
            }
        }

        /// <summary>
        /// Builds a fresh seven-panel status bar docked at the top of the ColorLIFESound form,
        /// sized from the smaller side of the project window, and then fills every panel once. The
        /// work runs between ThreadSynchroStart and ThreadSynchroEnde, and the finally makes sure
        /// the end call also happens when setup throws.
        /// </summary>
        public void ErzeugeCLifeSStatusBar(ref StatusBar StBar)
        // erzeugt die FormTheater-Statusbar mit ihren sieben Panelen.
        {
            try
            {
                BPrj.ThreadSynchroStart();
                // An existing bar is disposed first, so repeated calls replace the bar instead of
                // stacking bars on the form.
                if (StBar != null)
                    StBar.Dispose();
                StBar = new System.Windows.Forms.StatusBar();
                // The bar is kept hidden while its panels and size are set and is shown once it is
                // complete.
                StBar.Visible = false;
                // The parent is the ColorLIFESound form, so the bar shows on that form and Dock
                // Top places it along the form's top edge.
                StBar.Parent = CLSGlobals.ColorLIFESound;
                StBar.Dock = DockStyle.Top;
                StBar.SizingGrip = false;
                StBar.Cursor = Cursors.Arrow;
                StBar.ShowPanels = true;
                // Seven identical panels, borderless and sized to their text. StatusBarText
                // addresses them by index 0 to 6, so the count and order must stay as they are.
                StatusBarPanel SBP1 = new StatusBarPanel();
                SBP1.BorderStyle = StatusBarPanelBorderStyle.None;
                SBP1.AutoSize = StatusBarPanelAutoSize.Contents;
                StBar.Panels.Add(SBP1);
                StatusBarPanel SBP2 = new StatusBarPanel();
                SBP2.BorderStyle = StatusBarPanelBorderStyle.None;
                SBP2.AutoSize = StatusBarPanelAutoSize.Contents;
                StBar.Panels.Add(SBP2);
                StatusBarPanel SBP3 = new StatusBarPanel();
                SBP3.BorderStyle = StatusBarPanelBorderStyle.None;
                SBP3.AutoSize = StatusBarPanelAutoSize.Contents;
                StBar.Panels.Add(SBP3);
                StatusBarPanel SBP4 = new StatusBarPanel();
                SBP4.BorderStyle = StatusBarPanelBorderStyle.None;
                SBP4.AutoSize = StatusBarPanelAutoSize.Contents;
                StBar.Panels.Add(SBP4);
                StatusBarPanel SBP5 = new StatusBarPanel();
                SBP5.BorderStyle = StatusBarPanelBorderStyle.None;
                SBP5.AutoSize = StatusBarPanelAutoSize.Contents;
                StBar.Panels.Add(SBP5);
                StatusBarPanel SBP6 = new StatusBarPanel();
                SBP6.BorderStyle = StatusBarPanelBorderStyle.None;
                SBP6.AutoSize = StatusBarPanelAutoSize.Contents;
                StBar.Panels.Add(SBP6);
                StatusBarPanel SBP7 = new StatusBarPanel();
                SBP7.BorderStyle = StatusBarPanelBorderStyle.None;
                SBP7.AutoSize = StatusBarPanelAutoSize.Contents;
                StBar.Panels.Add(SBP7);
                // Anzeigebreite von Form2 feststellen ...
                int Wert = Math.Min(BPrj.Width, BPrj.Height);
                // ' ... Font-Höhe festlegen
                StBar.Height = Math.Max(16, (Wert / 16));
                StBar.Height = Math.Min(36, StBar.Height);
                StBar.Width = BPrj.ClientSize.Width;
                // The font size is 60 percent of the bar height, so a height of 36 gives 21.6.
                StBar.Font =
                    new System.Drawing.Font(
                    "Arial",
                    StBar.Height - 0.4f * StBar.Height,
                    FontStyle.Bold);
                StBar.Visible = true; // wichtig für Statusbarhöhe
                // Bar width below which StatusBarText switches to short labels: 35 times the font
                // size, so a font size of 21.6 gives 756 pixels.
                CLSGlobals.MinStatustextPixel = 35.0f * StBar.Font.Size;
                // 0xFFFF sets every flag bit StatusBarText checks (1 to 32), so all seven panels
                // get text.
                StatusBarText(0xFFFF, CLSGlobals.Aktion, CLSGlobals.konstant, CLSGlobals.alternierend,
                         CLSGlobals.ausgestorben, CLSGlobals.Generation, CLSGlobals.ZellenAnz,
                         CLSGlobals.MausZellenPos, CLSGlobals.ColorLIFESound.CLifeS.Gestalten_Neu);
            }
            catch (Exception ex)
            {
                BPrj.Ausnahmeprotokollierung(ex, true);
            }
            finally
            {
                BPrj.ThreadSynchroEnde();
            }
        }

        /// <summary>
        /// Its parameters must match StatusBarText in type and order, because BeginInvoke hands the
        /// object array to the method by position.
        /// </summary>
        private delegate void StatusBarTextDelegate(
            int StBar_Paneltext,
            int Aktion,
            bool konstant,
            bool alternierend,
            bool ausgestorben,
            int Generation,
            long ZellenAnz,
            Point MausZellenPos,
            int Gestalten_Neu);

        /// <summary>
        /// Updates only the panels whose bit is set in StBar_Paneltext: 1 the label in panel 0, 2
        /// the generation number in panel 1, 4 the state word in panel 2, 8 the cell count in panel
        /// 3, 16 the cell word in panel 4, and 32 the mouse coordinates in panels 5 and 6. Language
        /// codes 1 to 6 choose the text and any other code falls back to the German words. When it
        /// is called from another thread, the method re-posts itself to the bar's thread and
        /// returns at once.
        /// </summary>
        public void StatusBarText(
            int StBar_Paneltext,
            int Aktion,
            bool konstant,
            bool alternierend,
            bool ausgestorben,
            int Generation,
            long ZellenAnz,
            Point MausZellenPos,
            int Gestalten_Neu)
        {
            try
            {
                // The bar is read from the globals on each call, so a bar replaced by
                // ErzeugeCLifeSStatusBar is picked up. Before any bar exists the call does
                // nothing.
                StatusBar Bar = CLSGlobals.CLifeS_StBar;
                if (Bar == null)
                {
                    return;
                }
                if (Bar.InvokeRequired)
                {
                    // BeginInvoke does not wait, so the caller continues before the panels change,
                    // and the arguments are the values as they were at the time of the call.
                    Bar.BeginInvoke(
                        new StatusBarTextDelegate(StatusBarText),
                        new object[]
                        {
                            StBar_Paneltext, //Integer
                            Aktion, //Integer
                            konstant, //Boolean
                            alternierend, //Boolean
                            ausgestorben, //Boolean
                            Generation, //Integer
                            ZellenAnz, //Long
                            MausZellenPos, //Point
                            Gestalten_Neu //Integer
                        });
                    return;
                }
                if ((StBar_Paneltext & 1) != 0)
                {
                    // The long label is used only when the bar is wider than MinStatustextPixel;
                    // otherwise the short form G. is shown.
                    if (Bar.Width > CLSGlobals.MinStatustextPixel)
                    {
                        switch (BGlobals.User_Language)
                        {
                            case 1:
                            case 2:
                                Bar.Panels[0].Text = " Generation";
                                break;
                            case 3:
                                Bar.Panels[0].Text = " Generación";
                                break;
                            case 4:
                                Bar.Panels[0].Text = " Geração";
                                break;
                            case 5:
                                Bar.Panels[0].Text = " Generazione";
                                break;
                            case 6:
                                Bar.Panels[0].Text = " Génération";
                                break;
                            default:
                                Bar.Panels[0].Text = " Generation";
                                break;
                        }
                    }
                    else
                    {
                        Bar.Panels[0].Text = " G.";
                    }
                }
                if ((StBar_Paneltext & 2) != 0)
                {
                    // The generation number is shown as plain decimal text, e.g. 125.
                    Bar.Panels[1].Text = Generation.ToString();
                }
                if ((StBar_Paneltext & 4) != 0)
                {
                    // Extinction is shown only after generation 0, and this branch also blanks
                    // panels 3 and 4 so that no old count remains. Bits 8 and 16 below skip those
                    // panels while ausgestorben is true.
                    if (ausgestorben && (Generation > 0))
                    {
                        switch (BGlobals.User_Language)
                        {
                            case 1:
                                Bar.Panels[2].Text = "ausgestorben.";
                                break;
                            case 2:
                                Bar.Panels[2].Text = "extinct.";
                                break;
                            case 3:
                                Bar.Panels[2].Text = "extinto.";
                                break;
                            case 4:
                                Bar.Panels[2].Text = "extinto.";
                                break;
                            case 5:
                                Bar.Panels[2].Text = "estinto.";
                                break;
                            case 6:
                                Bar.Panels[2].Text = "disparu.";
                                break;
                            default:
                                Bar.Panels[2].Text = "ausgestorben.";
                                break;
                        }
                        Bar.Panels[3].Text = Bar.Panels[4].Text = "";
                    }
                    else
                    {
                        // With Aktion 4 the constant and alternating words are not shown, and only
                        // the plain with-word remains.
                        if (konstant && (Aktion != 4))
                        {
                            switch (BGlobals.User_Language)
                            {
                                case 1:
                                    Bar.Panels[2].Text = "konstant mit";
                                    break;
                                case 2:
                                    Bar.Panels[2].Text = "constant with";
                                    break;
                                case 3:
                                    Bar.Panels[2].Text = "constante con";
                                    break;
                                case 4:
                                    Bar.Panels[2].Text = "constante com";
                                    break;
                                case 5:
                                    Bar.Panels[2].Text = "costante con";
                                    break;
                                case 6:
                                    Bar.Panels[2].Text = "constant avec";
                                    break;
                                default:
                                    Bar.Panels[2].Text = "konstant mit";
                                    break;
                            }
                        }
                        else
                        {
                            if (alternierend && (Aktion != 4))
                            {
                                switch (BGlobals.User_Language)
                                {
                                    case 1:
                                        Bar.Panels[2].Text = "alternierend mit";
                                        break;
                                    case 2:
                                        Bar.Panels[2].Text = "alternating with";
                                        break;
                                    case 3:
                                        Bar.Panels[2].Text = "alternando con";
                                        break;
                                    case 4:
                                        Bar.Panels[2].Text = "alternando com";
                                        break;
                                    case 5:
                                        Bar.Panels[2].Text = "avvicendando con";
                                        break;
                                    case 6:
                                        Bar.Panels[2].Text = "alterner avec";
                                        break;
                                    default:
                                        Bar.Panels[2].Text = "alternierend mit";
                                        break;
                                }
                            }
                            else
                            {
                                switch (BGlobals.User_Language)
                                {
                                    case 1:
                                        Bar.Panels[2].Text = "mit";
                                        break;
                                    case 2:
                                        Bar.Panels[2].Text = "with";
                                        break;
                                    case 3:
                                        Bar.Panels[2].Text = "con";
                                        break;
                                    case 4:
                                        Bar.Panels[2].Text = "com";
                                        break;
                                    case 5:
                                        Bar.Panels[2].Text = "con";
                                        break;
                                    case 6:
                                        Bar.Panels[2].Text = "avec";
                                        break;
                                    default:
                                        Bar.Panels[2].Text = "mit";
                                        break;
                                }
                            }
                        }
                    }
                }
                if (((StBar_Paneltext & 8) != 0)
                    && (!ausgestorben))
                {
                    // The cell count is written only while ausgestorben is false, so panel 3 keeps
                    // the blank set by the extinction branch.
                    Bar.Panels[3].Text = ZellenAnz.ToString();
                }
                if ((StBar_Paneltext & 16) != 0
                    && !ausgestorben)
                {
                    // The shortened cell word is used only when the bar is narrow and Aktion is 4.
                    // Language code 1 gets Z. and every other code gets c.
                    if (Bar.Width < CLSGlobals.MinStatustextPixel
                        && Aktion == 4)
                    {
                        if (BGlobals.User_Language == 1)
                        {
                            Bar.Panels[4].Text = "Z.";
                        }
                        else
                        {
                            Bar.Panels[4].Text = "c.";
                        }
                    }
                    else
                    {
                        switch (BGlobals.User_Language)
                        {
                            case 1:
                                Bar.Panels[4].Text = "Zellen.";
                                break;
                            case 2:
                                Bar.Panels[4].Text = "cells.";
                                break;
                            case 3:
                                Bar.Panels[4].Text = "células.";
                                break;
                            case 4:
                                Bar.Panels[4].Text = "celas.";
                                break;
                            case 5:
                                Bar.Panels[4].Text = "cellule.";
                                break;
                            case 6:
                                Bar.Panels[4].Text = "cellules.";
                                break;
                            default:
                                Bar.Panels[4].Text = "Zellen.";
                                break;
                        }
                    }
                }
                if ((StBar_Paneltext & 32) != 0)
                {
                    // Coordinates are shown only with Aktion 4 and bit 32 of Gestalten_Neu clear;
                    // otherwise panels 5 and 6 are emptied.
                    if (Aktion == 4
                        && (Gestalten_Neu & 32) == 0)
                    {
                        Bar.Panels[5].Text = "X: " + MausZellenPos.X.ToString();
                        Bar.Panels[6].Text = "Y: " + MausZellenPos.Y.ToString();
                    }
                    else
                    {
                        Bar.Panels[5].Text = Bar.Panels[6].Text = "";
                    }
                }

            }
            catch (Exception ex)
            {
                // Exceptions, for example a panel index beyond the panel count, are logged and end
                // the update.
                BPrj.Ausnahmeprotokollierung(ex,true);
            }
        }

        /// <summary>
        /// Parameterless signature used to re-post StatusBarText_Init to the UI thread.
        /// </summary>
        private delegate void StatusBarTextInitDelegate();

        /// <summary>
        /// Writes panel 0 of BGlobals.StBar, a different field from the CLifeS_StBar bar written by
        /// StatusBarText. Only panel 0 and its tooltip change.
        /// </summary>
        public void StatusBarText_Init()
        {
            // wird eingesetzt, wenn vorher andere Programmtexte in Showtext standen.
            // Es wird der Dateititel der Birth-Datei oder die Hilfstext-Variante angezeigt.
            StatusBar Bar = BGlobals.StBar;
            if (Bar == null)
            {
                return;
            }
            if (Bar.InvokeRequired)
            {
                Delegate Aufruf = new StatusBarTextInitDelegate(StatusBarText_Init);

                // Re-posted to the UI thread with an empty argument array, matching the
                // parameterless delegate.
                Bar.BeginInvoke(
                    Aufruf,
                    new object[]
                {
                    // keine Argumente
                });
                return;
            }
            StatusBarPanel Panel = Bar.Panels[0];
            // The file name is shown only while Gestalten is set and Gen_Dateiname is not empty.
            // Klangdatei copies its own path into Gen_Dateiname, so a loaded .Klg file is also
            // shown here.
            if (CLSGlobals.Gestalten && CLSGlobals.Gen_Dateiname.Length != 0)
            {
                Panel.Text = Path.GetFileName(CLSGlobals.Gen_Dateiname.ToString());
                Panel.ToolTipText = CLIFES_TEXTE.MessageBoxTexte[BGlobals.User_Language - 1,0];
            }
            else
            {
                Panel.Text = CLIFES_TEXTE.ProjektTexte[BGlobals.User_Language - 1,2];
                Panel.ToolTipText = BASIS_TEXTE.BasisTexte[BGlobals.User_Language - 1,3];
            }
        }

        /// <summary>
        /// Turns the mouse pixel position into a cell position in MausZellenPos, shows it in panels
        /// 5 and 6, and, while the left button is held, passes the event to LMausTaste whenever the
        /// cell under the mouse changes. It acts only when Aktion is 4 and the program is not
        /// paused. The previous cell is recomputed from CursorPos, the pixel of the last handled
        /// click, with the same formula, so moves inside one cell do not call LMausTaste again.
        /// </summary>
        public void Mausbewegung(MouseEventArgs mea)
        {
            Point mea_loc = Point.Empty;
            Point MausZellenPosAlt = Point.Empty;
            try
            {
                if (CLSGlobals.Aktion == 4 && !(BGlobals.Pause))
                {
                    mea_loc.X = mea.X;
                    mea_loc.Y = mea.Y;
                    // In graphics mode IDD_BEIDE_MODI the view is split in two halves. Positions in
                    // the right half are moved onto the left half, so both halves map to the same
                    // cells.
                    if (CLSGlobals.Grafikmodus == CLIFES_GLOBALS.IDD_BEIDE_MODI)
                    {
                        if (mea_loc.X >= CLSGlobals.ClHalbe2)
                        {
                            mea_loc.X -= CLSGlobals.ClHalbe2;
                        }
                    }
                    // Negative pixels, as from a drag past the left or top edge, are clamped to 0
                    // so the cell is not taken from before the output origin MatrAusgNp.
                    if (mea_loc.X < 0)
                    {
                        mea_loc.X = 0;
                    }
                    if (mea_loc.Y < 0)
                    {
                        mea_loc.Y = 0;
                    }
                    // Three scales. A negative ZPGr means one pixel spans -ZPGr cells: ZPGr -2 and
                    // x 100 give origin + 200. A ZPGr below 4 divides by the fractional cell size
                    // Zellen_d. Otherwise ZPGr is the cell size in pixels: x 100 with ZPGr 8 gives
                    // origin + 12 by integer division.
                    if (CLSGlobals.ZPGr < 0)
                    {
                        CLSGlobals.MausZellenPos.X =
                            CLSGlobals.MatrAusgNp.X + mea_loc.X * -CLSGlobals.ZPGr;
                        CLSGlobals.MausZellenPos.Y =
                            CLSGlobals.MatrAusgNp.Y + mea_loc.Y * -CLSGlobals.ZPGr;
                        MausZellenPosAlt.X =
                            CLSGlobals.MatrAusgNp.X + CLSGlobals.CursorPos.X * -CLSGlobals.ZPGr;

                        MausZellenPosAlt.Y =
                            CLSGlobals.MatrAusgNp.Y + CLSGlobals.CursorPos.Y * -CLSGlobals.ZPGr;
                    }
                    else
                    {
                        if (CLSGlobals.ZPGr < 4)
                        {
                            // The cast truncates toward zero, so x 11 with Zellen_d 2.5 gives 4.4
                            // and then 4 cells.
                            CLSGlobals.MausZellenPos.X =
                                CLSGlobals.MatrAusgNp.X + (int)(mea_loc.X / CLSGlobals.Zellen_d);
                            CLSGlobals.MausZellenPos.Y =
                                CLSGlobals.MatrAusgNp.Y + (int)(mea_loc.Y / CLSGlobals.Zellen_d);
                            MausZellenPosAlt.X =
                                CLSGlobals.MatrAusgNp.X + (int)(CLSGlobals.CursorPos.X / CLSGlobals.Zellen_d);
                            MausZellenPosAlt.Y =
                                CLSGlobals.MatrAusgNp.Y + (int)(CLSGlobals.CursorPos.Y / CLSGlobals.Zellen_d);
                        }
                        else
                        {
                            CLSGlobals.MausZellenPos.X =
                                CLSGlobals.MatrAusgNp.X + mea_loc.X / CLSGlobals.ZPGr;
                            CLSGlobals.MausZellenPos.Y =
                                CLSGlobals.MatrAusgNp.Y + mea_loc.Y / CLSGlobals.ZPGr;
                            MausZellenPosAlt.X =
                                CLSGlobals.MatrAusgNp.X + CLSGlobals.CursorPos.X / CLSGlobals.ZPGr;
                            MausZellenPosAlt.Y =
                                CLSGlobals.MatrAusgNp.Y + CLSGlobals.CursorPos.Y / CLSGlobals.ZPGr;
                        }
                    }
                    // Mask 32 refreshes only the coordinate panels.
                    StatusBarText(32, CLSGlobals.Aktion,
                        CLSGlobals.konstant, CLSGlobals.alternierend, CLSGlobals.ausgestorben,
                        CLSGlobals.Generation, CLSGlobals.ZellenAnz, CLSGlobals.MausZellenPos,
                        CLSGlobals.ColorLIFESound.CLifeS.Gestalten_Neu);
                    // Only a change of cell passes the drag on to LMausTaste, which also moves
                    // CursorPos to the new pixel, so the next comparison starts from there.
                    if (mea.Button == MouseButtons.Left)
                    {
                        if (CLSGlobals.MausZellenPos.X != MausZellenPosAlt.X
                            || CLSGlobals.MausZellenPos.Y != MausZellenPosAlt.Y)
                        {
                            LMausTaste(mea);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                BPrj.Ausnahmeprotokollierung(ex, true);
            }
        }

        /// <summary>
        /// With Aktion 4 and no pause, stores the click pixel in CursorPos and sets LMTaste for the
        /// code that acts on it. Otherwise a cross cursor only beeps, and any other cursor pauses
        /// the program and opens the base context menu at the mouse position.
        /// </summary>
        public void LMausTaste(MouseEventArgs mea)
        {
            if (CLSGlobals.Aktion == 4 && !(BGlobals.Pause))
            {
                CLSGlobals.CursorPos.X = mea.X;
                CLSGlobals.CursorPos.Y = mea.Y;
                CLSGlobals.LMTaste = true;
            }
            else
            {
                if (BGlobals.FormPanel.Cursor == Cursors.Cross)
                {
                    SystemSounds.Beep.Play();
                    //  noch Einstellungen voren Start zu machen!
                }
                else
                {
                    //  Programm Aktion dasselbe wie nach einer START-Aktion wäre.
                    //  Kontextmenü (BasisTheaterKontextMenue1.. .10) wird nach MausPos
                    //                    dargestellt
                    BGlobals.Pause = true;
                    // Pause is set before the menu opens, so the program stays paused while the
                    // menu is shown.
                    BGlobals.BasisKontextMenue.Show(BGlobals.FormPanel, mea.Location);
                }
            }
        }

        /// <summary>
        /// Clears GenNull, HzGenNull, AktGen and Ende and restores the arrow cursor. The mouse
        /// arguments are not read.
        /// </summary>
        public void RMausTaste(MouseEventArgs mea)
        {
            CLSGlobals.GenNull = CLSGlobals.HzGenNull = false;
            CLSGlobals.AktGen = CLSGlobals.Ende = false;
            BGlobals.FormPanel.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Its parameters must match Rollbalkenverw in type and order for the positional
        /// BeginInvoke call.
        /// </summary>
        private delegate void RollbalkenverwDelegate(
            Point VertRbGr,
            Point HorzRbGr,
            Point AbgriffPos,
            bool Aktualisieren);

        /// <summary>
        /// Applies scrollbar ranges and thumb positions to the panel's own scrollbars and to
        /// VSProps and HSProps, on the UI thread. In each range point X is the minimum and Y the
        /// maximum, and a range whose minimum is above its maximum hides that bar. Each bar is
        /// touched only when its range or its thumb coordinate differs from the last applied
        /// values, or when Aktualisieren forces it, so repeated calls with unchanged data leave the
        /// controls alone.
        /// </summary>
        public void Rollbalkenverw(Point VertRbGr, Point HorzRbGr, Point AbgriffPos, bool Aktualisieren)
        {
            if (BGlobals.FormPanel.InvokeRequired)
            {
                Delegate Aufruf = new RollbalkenverwDelegate(Rollbalkenverw);

                // Re-posted without waiting, so the caller continues before the bars change.
                BGlobals.FormPanel.BeginInvoke(
                    Aufruf,
                    new object[]
                {
                    VertRbGr, // Drawing.Point
                    HorzRbGr, // Drawing.Point
                    AbgriffPos, // Drawing.Point
                    Aktualisieren // Boolean
                });
                return;
            }
            try
            {
                if (!(VertRbGrAlt.X == VertRbGr.X && VertRbGrAlt.Y == VertRbGr.Y)
                    || !(AbgriffPosAlt.Y == AbgriffPos.Y)
                    || Aktualisieren)
                {
                    // A range with X above Y, e.g. X 0 and Y -1, hides both the panel's bar and
                    // VSProps.
                    if (VertRbGr.X > VertRbGr.Y)
                    {
                        BGlobals.FormPanel.VerticalScroll.Visible = false;
                        BGlobals.VSProps.Visible = false;
                    }
                    else
                    {
                        // The panel's own scrollbar and VSProps are shown together and kept in
                        // step.
                        BGlobals.FormPanel.VerticalScroll.Visible = true;
                        BGlobals.VSProps.Visible = true;
                        BGlobals.VSProps.Minimum = VertRbGr.X;
                        BGlobals.VSProps.Maximum = VertRbGr.Y;
                        // The thumb position is capped at the maximum, so 120 with a range of 0 to
                        // 100 gives 100.
                        BGlobals.VSProps.Value = Math.Min(AbgriffPos.Y, VertRbGr.Y);
                        BGlobals.VSProps.Enabled = true;
                    }
                    // Stored only after the bar was updated, so the next call compares against
                    // what is shown.
                    VertRbGrAlt = VertRbGr;
                    AbgriffPosAlt.Y = AbgriffPos.Y;
                }
                if (!(HorzRbGrAlt.X == HorzRbGr.X && HorzRbGrAlt.Y == HorzRbGr.Y)
                    || !(AbgriffPosAlt.X == AbgriffPos.X)
                    || Aktualisieren)
                {
                    if (HorzRbGr.X > HorzRbGr.Y)
                    {
                        BGlobals.FormPanel.HorizontalScroll.Visible = false;
                        BGlobals.HSProps.Visible = false;
                    }
                    else
                    {
                        BGlobals.FormPanel.HorizontalScroll.Visible = true;
                        BGlobals.HSProps.Visible = true;
                        BGlobals.HSProps.Minimum = HorzRbGr.X;
                        BGlobals.HSProps.Maximum = HorzRbGr.Y;
                        BGlobals.HSProps.Value = Math.Min(AbgriffPos.X, HorzRbGr.Y);
                        BGlobals.HSProps.Enabled = true;
                    }
                    // Stored only after the horizontal bar was updated, in the same way as for the
                    // vertical bar.
                    HorzRbGrAlt = HorzRbGr;
                    AbgriffPosAlt.X = AbgriffPos.X;
                }
            }
            catch (Exception ex)
            {
                BPrj.Ausnahmeprotokollierung(ex, true);
            }
        }

        /// <summary>
        /// Moves the vertical output origin MatrAusgNp.Y for one scroll event. Small steps move by
        /// one cell, large steps by the window height FensterGr.Y, thumb events move to the thumb
        /// value, and First and Last move to the range ends. The result is clamped to the range of
        /// VSProps and written back to it, and Aktualisieren reports whether the value changed. For
        /// example, Y 50 plus a large step of 30 with a range of 0 to 70 ends at 70 and reports
        /// true when the bar showed 50.
        /// </summary>
        public void VertRollbalken(
            ScrollEventArgs sea,
            Point FensterGr,
            ref Point MatrAusgNp,
            out bool Aktualisieren)
        {
            Aktualisieren = false;
            switch (sea.Type)
            {
                case ScrollEventType.SmallDecrement:
                    // A small step moves the origin by one cell.
                    MatrAusgNp.Y -= 1;
                    break;
                case ScrollEventType.SmallIncrement:
                    MatrAusgNp.Y += 1;
                    break;
                case ScrollEventType.LargeDecrement:
                    MatrAusgNp.Y -= FensterGr.Y;
                    break;
                case ScrollEventType.LargeIncrement:
                    MatrAusgNp.Y += FensterGr.Y;
                    break;
                case ScrollEventType.ThumbPosition:
                    // ThumbPosition and ThumbTrack both take the thumb value as the new origin, so
                    // the view follows the thumb while it is dragged.
                    MatrAusgNp.Y = sea.NewValue;
                    break;
                case ScrollEventType.ThumbTrack:
                    MatrAusgNp.Y = sea.NewValue;
                    break;
                case ScrollEventType.First:
                    MatrAusgNp.Y = BGlobals.VSProps.Minimum;
                    break;
                case ScrollEventType.Last:
                    MatrAusgNp.Y = BGlobals.VSProps.Maximum;
                    break;
                // Other event types, such as EndScroll, change nothing and leave Aktualisieren
                // false.
                default:
                    return;
            }
            // Clamped to the bar's range: a large decrement of 30 from 10 gives -20 and then the
            // minimum.
            if (MatrAusgNp.Y < BGlobals.VSProps.Minimum)
            {
                MatrAusgNp.Y = BGlobals.VSProps.Minimum;
            }
            if (MatrAusgNp.Y > BGlobals.VSProps.Maximum)
            {
                MatrAusgNp.Y = BGlobals.VSProps.Maximum;
            }
            // Written back only on change, so repeated events at a range end report false.
            if (MatrAusgNp.Y != BGlobals.VSProps.Value)
            {
                BGlobals.VSProps.Value = MatrAusgNp.Y;
                Aktualisieren = true;
            }
        }

        /// <summary>
        /// Same as VertRollbalken for the horizontal axis: it moves MatrAusgNp.X, uses FensterGr.X
        /// as the page step and clamps to the range of HSProps.
        /// </summary>
        public void HorzRollbalken(
            ScrollEventArgs sea,
            Point FensterGr,
            ref Point MatrAusgNp,
            out bool Aktualisieren)
        {
            Aktualisieren = false;
            switch (sea.Type)
            {
                case ScrollEventType.SmallDecrement:
                    // A small step moves the origin by one cell.
                    MatrAusgNp.X -= 1;
                    break;
                case ScrollEventType.SmallIncrement:
                    MatrAusgNp.X += 1;
                    break;
                case ScrollEventType.LargeDecrement:
                    MatrAusgNp.X -= FensterGr.X;
                    break;
                case ScrollEventType.LargeIncrement:
                    MatrAusgNp.X += FensterGr.X;
                    break;
                case ScrollEventType.ThumbPosition:
                    MatrAusgNp.X = sea.NewValue;
                    break;
                case ScrollEventType.ThumbTrack:
                    MatrAusgNp.X = sea.NewValue;
                    break;
                case ScrollEventType.First:
                    MatrAusgNp.X = BGlobals.HSProps.Minimum;
                    break;
                case ScrollEventType.Last:
                    MatrAusgNp.X = BGlobals.HSProps.Maximum;
                    break;
                default:
                    return;
            }
            // Clamped to the range of HSProps before it is written back.
            if (MatrAusgNp.X < BGlobals.HSProps.Minimum)
            {
                MatrAusgNp.X = BGlobals.HSProps.Minimum;
            }
            if (MatrAusgNp.X > BGlobals.HSProps.Maximum)
            {
                MatrAusgNp.X = BGlobals.HSProps.Maximum;
            }
            if (MatrAusgNp.X != BGlobals.HSProps.Value)
            {
                BGlobals.HSProps.Value = MatrAusgNp.X;
                Aktualisieren = true;
            }
        }

        /// <summary>
        /// Sets the cell size Zellen_d and the pixel scale ZPGr in CLSGlobals. Neu 16 recomputes a
        /// default from the window size, Neu 1 and -1 step one place up or down in the active size
        /// table (Z_D_DEZI or Z_D_EINF, chosen by Dezimaler_Z_d), and Neu 0 keeps the current size.
        /// In every case the size is then snapped to a table entry, which fixes ZPGr, the table
        /// index and the edit limits, and ClHalbe2 is recomputed for Mausbewegung. The ref
        /// parameter is neither read nor written.
        /// </summary>
        public void Zellen_d_Array_Index(ref float Zellen_d, int Neu)
        {
            int n;
            if (Neu == 16)// Form neue Größe
            {
                if (BGlobals.GDIPlusClientSize.Width > BGlobals.GDIPlusClientSize.Height)
                {
                    // ZPGr first becomes a 24th of the longer client side, so 1200 x 800 gives 50.
                    // The snap below replaces it with the table value.
                    CLSGlobals.ZPGr = BGlobals.GDIPlusClientSize.Width / 24;
                }
                else
                {
                    CLSGlobals.ZPGr = BGlobals.GDIPlusClientSize.Height / 24;
                }
                // The default cell size is four fifths of that, so 50 gives 40, which is then
                // limited to ZELLEN_D_MIN to ZELLEN_D_MAX.
                CLSGlobals.Z_dDef = 4 * CLSGlobals.ZPGr / 5;
                if (CLSGlobals.Z_dDef > CLIFES_GLOBALS.ZELLEN_D_MAX)
                {
                    CLSGlobals.Z_dDef = CLIFES_GLOBALS.ZELLEN_D_MAX;
                }
                if (CLSGlobals.Z_dDef < CLIFES_GLOBALS.ZELLEN_D_MIN)
                {
                    CLSGlobals.Z_dDef = CLIFES_GLOBALS.ZELLEN_D_MIN;
                }
                // Bit 16 of Gestalten_Neu set: with ZPGrvar the size is capped at 1.0, otherwise
                // the current size is kept. Bit clear: the default is taken.
                if ((CLSGlobals.ColorLIFESound.CLifeS.Gestalten_Neu & 16) != 0
                    && CLSGlobals.ZPGrvar && (CLSGlobals.Zellen_d > 1.0f))
                {
                    CLSGlobals.Zellen_d = 1.0f;
                }
                else if ((CLSGlobals.ColorLIFESound.CLifeS.Gestalten_Neu & 16) == 0)
                {
                    CLSGlobals.Zellen_d = CLSGlobals.Z_dDef;
                }
                // Clears bit 16. The mask 0xEF also drops any bits above the low eight.
                CLSGlobals.ColorLIFESound.CLifeS.Gestalten_Neu =
                    CLSGlobals.ColorLIFESound.CLifeS.Gestalten_Neu & 0xEF; //clear bit 16
            }
            else if (Neu != 0) // 0 momentane Aktion
            {
                if (Neu == 1)
                {
                    if (CLSGlobals.Dezimaler_Z_d)
                    {
                        // The index moves one step and is clamped to the table end, so repeated
                        // steps at an end leave it there.
                        if (++CLSGlobals.Z_d_Dezi_Index >= CLIFES_GLOBALS.Z_D_ANZ_DEZI)
                        {
                            CLSGlobals.Z_d_Dezi_Index = CLIFES_GLOBALS.Z_D_ANZ_DEZI - 1;
                        }
                    }
                    else
                    {
                        if (++CLSGlobals.Z_d_Einf_Index >= CLIFES_GLOBALS.Z_D_ANZ_EINF)
                        {
                            CLSGlobals.Z_d_Einf_Index = CLIFES_GLOBALS.Z_D_ANZ_EINF - 1;
                        }
                    }
                }
                else if (Neu == -1)
                {
                    if (CLSGlobals.Dezimaler_Z_d)
                    {
                        // The index moves one step down and is clamped at 0.
                        if (--CLSGlobals.Z_d_Dezi_Index < 0)
                        {
                            CLSGlobals.Z_d_Dezi_Index = 0;
                        }
                    }
                    else
                    {
                        if (--CLSGlobals.Z_d_Einf_Index < 0)
                        {
                            CLSGlobals.Z_d_Einf_Index = 0;
                        }
                    }
                }
                // The stepped index picks the new size directly from the active table.
                if (CLSGlobals.Dezimaler_Z_d)
                {
                    CLSGlobals.Zellen_d = CLSGlobals.Z_D_DEZI[CLSGlobals.Z_d_Dezi_Index];
                }
                else
                {
                    CLSGlobals.Zellen_d = CLSGlobals.Z_D_EINF[CLSGlobals.Z_d_Einf_Index];
                }
            }
            // Sizes below one pixel are allowed only when ZPGrkleiner1 is set.
            if (!(CLSGlobals.ZPGrkleiner1) && (CLSGlobals.Zellen_d < 1.0f))
            {
                CLSGlobals.Zellen_d = 1.0f;
            }
            n = 0;
            // Snap to a table entry. The while loop's body is empty (note the semicolon), so it
            // only scans for the first entry at least as large as Zellen_d and stops at the last
            // index; the braced block after it runs once. With a table of 0.5, 1, 2, 4, a size of
            // 1.5 ends at index 2 with value 2, and a size of 5 ends at the last index with value
            // 4.
            if (CLSGlobals.Dezimaler_Z_d)
            {
                while (!(CLSGlobals.Z_D_DEZI[n] >= CLSGlobals.Zellen_d) && ++n < CLIFES_GLOBALS.Z_D_ANZ_DEZI - 1) ;
                {
                    // ZPGr, Zellen_d and the index are taken from the same table position, so they
                    // stay consistent with each other.
                    CLSGlobals.ZPGr = CLSGlobals.ZPGR_DEZI[n];
                    CLSGlobals.Zellen_d = CLSGlobals.Z_D_DEZI[n];
                    CLSGlobals.Z_d_Dezi_Index = n;
                    // The edit limits span the whole table, from the first to the last entry.
                    CLSGlobals.Z_d_EditMin = CLSGlobals.EDITANZ_DEZI[0];
                    CLSGlobals.Z_d_EditMax = CLSGlobals.EDITANZ_DEZI[CLIFES_GLOBALS.Z_D_ANZ_DEZI - 1];
                }
            }
            else
            {
                while (!(CLSGlobals.Z_D_EINF[n] >= CLSGlobals.Zellen_d) && ++n < CLIFES_GLOBALS.Z_D_ANZ_EINF - 1) ;
                {
                    // Same snap for the integer table Z_D_EINF and its parallel arrays ZPGR_EINF
                    // and EDITANZ_EINF.
                    CLSGlobals.ZPGr = CLSGlobals.ZPGR_EINF[n];
                    CLSGlobals.Zellen_d = CLSGlobals.Z_D_EINF[n];
                    CLSGlobals.Z_d_Einf_Index = n;
                    CLSGlobals.Z_d_EditMin = CLSGlobals.EDITANZ_EINF[0];
                    CLSGlobals.Z_d_EditMax = CLSGlobals.EDITANZ_EINF[CLIFES_GLOBALS.Z_D_ANZ_EINF - 1];
                }
            }
            // Without ZPGrkleiner1 the lowest size offered for editing is 1.
            if (!(CLSGlobals.ZPGrkleiner1))
            {
                CLSGlobals.Z_d_EditMin = 1.0f;
            }
            // ClHalbe2 is where the right half starts in the split view. With a negative scale it
            // is half the width plus one, so 801 pixels give 401. Otherwise it is half the width
            // rounded down to a multiple of ZPGr plus one cell, so a width of 1001 and ZPGr 8 give
            // 500 - 4 + 8 = 504.
            if (CLSGlobals.ZPGr < 0)
            {
                CLSGlobals.ClHalbe2 = BGlobals.GDIPlusClientSize.Width / 2 + 1;
            }
            else
            {
                CLSGlobals.ClHalbe2 =
                    BGlobals.GDIPlusClientSize.Width / 2
                    - (BGlobals.GDIPlusClientSize.Width / 2) % CLSGlobals.ZPGr
                    + CLSGlobals.ZPGr;
            }
        }

        /// <summary>
        /// Reads the rule list RR1 to RR(MAXRRINDEX + 1) from section Color LIFE of the named file
        /// into RRAdr and then parses slot RRIndex into RRLeben and RRNeue. Every entry is checked
        /// with RREingUmw. A missing key yields the default 123, which fails the check, so missing
        /// and malformed entries both become Leben Neue and lead to one warning for the whole file.
        /// RRAdr must hold MAXRRINDEX + 1 builders, and each key read opens the file again.
        /// </summary>
        public void RRLesen(StringBuilder RRDateiname, int RRIndex, StringBuilder[] RRAdr, ref int RRLeben, ref int RRNeue)
        {
            int i;
            string Zahlstr;
            // Reused for every key; GetPPString clears it before it writes.
            StringBuilder KeyString = new StringBuilder(102);
            bool DateiOK = true;
            int HzWert = 0;
            for (i = 0; i <= CLIFES_GLOBALS.MAXRRINDEX; i++)
            {
                // Keys are numbered from 1 while slots start at 0, so RR1 goes to RRAdr[0].
                Zahlstr = "RR" + (i + 1).ToString();
                GetPPString("Color LIFE", Zahlstr, "123", KeyString, CLIFES_GLOBALS.MAXRRTEXTL, RRDateiname.ToString());
                // HzWert is used twice here only as scratch. This call checks the syntax and
                // does not keep its result.
                if (!RREingUmw(ref HzWert, ref HzWert, KeyString.ToString()))
                {
                    // The replacement text is itself valid and parses to RRLeben 0 and RRNeue 0.
                    KeyString.Remove(0, KeyString.Length);
                    KeyString.Insert(0, "Leben Neue");
                    DateiOK = false;
                }
                // The slot builder is emptied and refilled in place, so other holders of the same
                // builder see the new text.
                RRAdr[i].Remove(0, RRAdr[i].Length);
                RRAdr[i].Insert(0, KeyString.ToString());
            }
            if (!(DateiOK))
            {
                // Fehler in der Rechenregel-Datei gefunden: es werden die korrekten Regeln geladen.
                MessageBox.Show(
                    CLIFES_TEXTE.MessageBoxTexte2[BGlobals.User_Language - 1,2],
                    CLIFES_TEXTE.ProjektTexte[BGlobals.User_Language - 1,0],
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk,
                    MessageBoxDefaultButton.Button1);
            }
            // The return value is ignored; every slot was just made valid, so the parse succeeds
            // as long as RRIndex lies within 0 to MAXRRINDEX.
            RREingUmw(ref RRLeben, ref RRNeue, RRAdr[RRIndex].ToString());
        }

        /// <summary>
        /// Accepted form: Leben, an optional number list, Neue and an optional number list, with
        /// white space allowed around the words. A list item is a digit run from 0 to 8 or an
        /// ascending range a-b, with items separated by commas, and each number sets bit n of the
        /// result. Leben2,3 Neue3 gives 4 + 8 = 12 and 8, the fallback values the file loaders use.
        /// A Neue list containing 0 is rejected, and on any failure neither output is changed.
        /// </summary>
        public bool RREingUmw(ref int RRLeben, ref int RRNeue, string RRString)
// RRString: die vom Anwender eingegebene Regel wird auf ihre Korrektheit geprüft.
// War die Eingabe korrekt, liefert RREingUmw die RRLeben und RRNeue-Zahlenwerte
// entsprechend in Ihren Variablen (RRLeben,RRNeue) zurück.
// sonst wird false zurückgeliefert.
        {
            int HoechsteZahl = 0;
            int RRNl = 0;
            bool fehler = false;
            // The appended semicolon marks the end for RRZahlUmw, so a list ending at the end of
            // the text is accepted, and at least one character remains after Leben is removed.
            string RRZiffer = RRString + ";";

            try
            {
                RRZiffer = RRZiffer.Trim();
                if (!RRZiffer.StartsWith("Leben"))
                {
                    return false;
                }
                // TrimStart(null) removes leading white space.
                RRZiffer = RRZiffer.Remove(0, 5).TrimStart(null);
                // No digit after Leben means an empty list, which is mask 0.
                if (Char.IsDigit(RRZiffer[0]))
                {
                    // Returns the text after the list, which then has to begin with Neue for the
                    // check below.
                    RRZiffer = RRZahlUmw(RRZiffer, ref fehler, ref RRNl);
                    if (fehler)
                    {
                        return false;
                    }
                }
                else
                {
                    RRNl = 0;
                }
                if (!RRZiffer.StartsWith("Neue"))
                {
                    return false;
                }
                RRZiffer = RRZiffer.Remove(0, 4).TrimStart(null);
                if (RRZiffer.Length > 0 && Char.IsDigit(RRZiffer[0]))
                {
                    RRZiffer = RRZahlUmw(RRZiffer, ref fehler, ref HoechsteZahl);
                    // Bit 0 of the Neue mask makes the rule invalid: Neue0,3 gives 1 + 8 = 9,
                    // which is odd, so the result is false.
                    if (fehler || (HoechsteZahl & 1) > 0)
                    {
                        return false;
                    }
                }
                else
                {
                    HoechsteZahl = 0;
                }
                // Outputs are written only here, after both parts passed, so callers can pass the
                // same scratch variable for both.
                RRLeben = RRNl;
                RRNeue = HoechsteZahl;
            }
            catch
            {
                // Any exception counts as invalid input, for example an overflow in
                // Convert.ToInt32 for a very long digit run.
                return false;
            }
            return true;
        }

        /// <summary>
        /// Takes one number list from the front of RRZiffer, ORs one bit per number into RRVs and
        /// returns the text after it. Items must be separated by a comma or joined by a hyphen, and
        /// after the list the next character must be N or a semicolon, otherwise RRFehler is set.
        /// Trace of 2-4;: 2 sets bit 2, the hyphen starts a range, 4 closes it through
        /// RRBindestrich, and RRVs ends as 4 + 8 + 16 = 28 with ; returned.
        /// </summary>
        private string RRZahlUmw(string RRZiffer, ref bool RRFehler, ref int RRVs)
        {
            int RRZhl = 0;
            int RRNr;
            bool Bindestrich = false;

            RRFehler = false;
            // RRVs is reset here, so a previous value in the caller's variable does not reach the
            // result.
            RRVs = 0;
            do
            {
                int Stelle = 0;
                // Length of the leading digit run.
                while (Stelle < RRZiffer.Length && Char.IsDigit(RRZiffer[Stelle]))
                    Stelle++;
                string Ziffer;
                if (Stelle < RRZiffer.Length)
                {
                    Ziffer = RRZiffer.Remove(Stelle, RRZiffer.Length - Stelle);
                }
                else
                {
                    Ziffer = RRZiffer;
                }
                // Convert.ToInt32 throws on values beyond the int range; the caller's catch turns
                // that into false.
                RRNr = Convert.ToInt32(Ziffer);
                RRZiffer = RRZiffer.Remove(0, Stelle).TrimStart(null);
                // Numbers above 8 are rejected, so the mask uses bits 0 to 8 only.
                if (RRNr > 8)
                {
                    RRFehler = true;
                }
                else if (Bindestrich)
                {
                    RRBindestrich(ref RRFehler, ref RRVs, RRZhl, RRNr);
                }
                else
                {
                    RRVs |= 1 << RRNr;
                }

                if (RRZiffer.Length > 0)
                {
                    // A space is not a separator between numbers: with 2 3 the text left after the
                    // trim above starts with 3, which is not in the allowed set, so RRFehler is
                    // set.
                    if (!(RRZiffer[0] == ',' || RRZiffer[0] == '-' || RRZiffer[0] == 'N' || RRZiffer[0] == ';'))
                    {
                        RRFehler = true;
                    }
                    else
                    {
                        // A hyphen stores the left end, so the next number closes a range.
                        if (RRZiffer[0] == '-')
                        {
                            Bindestrich = true;
                            RRZhl = RRNr;
                        }
                        else
                        {
                            Bindestrich = false;
                        }
                        // Only commas, hyphens and spaces are stripped, so N and the semicolon
                        // stay for the caller. Several separators in a row, as in 2,,3, are
                        // stripped together.
                        RRZiffer = RRZiffer.TrimStart(new char[] { ',', '-', ' ' });
                    }
                }
            }
            while (!RRFehler && RRZiffer.Length > 0 && Char.IsDigit(RRZiffer[0]));
            // After the list only N or a semicolon may follow; any other character makes the text
            // invalid.
            if ((RRZiffer.Length > 0 && RRZiffer[0] != 'N' && RRZiffer[0] != ';'))
            {
                RRFehler = true;
            }
            return RRZiffer;
        }

        /// <summary>
        /// Sets bits Startzahl through Zahl, both included, in RRVs. The range must ascend: 2 and 4
        /// set bits 2, 3 and 4, while 4 and 2, or 3 and 3, set RRFehler and add nothing.
        /// </summary>
        private void RRBindestrich(
            ref bool RRFehler,
            ref int RRVs,
            int Startzahl,
            int Zahl)
        {
            if (Startzahl >= Zahl)
            {
                RRFehler = true;
                return;
            }
            do
            {
                RRVs |= 1 << Startzahl;
                Startzahl++;
            }
            while (Startzahl <= Zahl);
        }

        /// <summary>
        /// Lets the user pick a rule file to load or a name to save under. Loading reads the list
        /// into RRAdr and reinitialises CLS_Ablauf_Dialog; saving writes the entries of its rule
        /// combo box to the file. Cancelling a dialog sets RRDateiFehler and returns without a
        /// message, and exceptions are logged rather than thrown.
        /// </summary>
        public void RR_Datei(bool RR_Laden, ref bool RRDateiFehler)
        {
            try
            {
                RRDateiFehler = false;
                // An empty name is seeded with the program folder so the dialogs can take a start
                // directory from it.
                if (CLSGlobals.RRDateiname.Length == 0)
                {
                    CLSGlobals.RRDateiname.Insert(0, CLSGlobals.ProgOrdnerpfad);
                }
                if (RR_Laden)
                {
                    OpenFileDialog Rr = new OpenFileDialog();
                    // The open dialog starts with the current title without its extension, in the
                    // folder of the current path.
                    Rr.FileName = Path.GetFileNameWithoutExtension(CLSGlobals.RRDateititel.ToString());
                    Rr.InitialDirectory = Path.GetDirectoryName(CLSGlobals.RRDateiname.ToString());
                    Rr.Filter = "Rechenregeln (*.RR)|*.RR";
                    if (Rr.ShowDialog() != DialogResult.OK)
                    {
                        RRDateiFehler = true;
                        return;
                    }
                    CLSGlobals.RRDateiname.Remove(0, CLSGlobals.RRDateiname.Length);
                    CLSGlobals.RRDateiname.Insert(0, Rr.FileName);
                }
                else
                {
                    // es soll gespeichert werden: FilDialog zur Dateinamenfestlegung starten
                    SaveFileDialog Rr = new SaveFileDialog();
                    Rr.InitialDirectory = Path.GetDirectoryName(CLSGlobals.RRDateiname.ToString());
                    Rr.FileName = Path.GetFileNameWithoutExtension(CLSGlobals.RRDateititel.ToString());
                    Rr.AddExtension = true;
                    Rr.Filter = "Rechenregeln (*.RR)|*.RR";
                    if (Rr.ShowDialog() != DialogResult.OK)
                    {
                        RRDateiFehler = true;
                        return;
                    }
                    CLSGlobals.RRDateiname.Remove(0, CLSGlobals.RRDateiname.Length);
                    CLSGlobals.RRDateiname.Insert(0, Rr.FileName);
                    FileStream datei;
                    // File.Create makes an empty file and replaces any old content, so
                    // WritePPString finds an existing file to read and starts from empty text.
                    datei = File.Create(Rr.FileName);
                    datei.Close();
                }
                CLSGlobals.RRDateititel.Remove(0, CLSGlobals.RRDateititel.Length);
                CLSGlobals.RRDateititel.Insert(0, Path.GetFileName(CLSGlobals.RRDateiname.ToString()));
                // The as cast yields null when the MDI parent is of another type; the member
                // access below would then throw and be logged.
                ALMEZO_THEATER FormPrj1 = CLSGlobals.ColorLIFESound.MdiParent as ALMEZO_THEATER;
                FormPrj1.TheaterGlobals.CLS_Ablauf_Dialog.RRDateiname_Label.Text
                    = CLSGlobals.RRDateititel.ToString();
                int IndexRR = 0;
                int IndexLS = 0;
                bool LSOK = true;
                string Zahlstr;
                StringBuilder KeyString = new StringBuilder(102);
                int HzWert = 0;
                if (RR_Laden)
                {
                    RRLesen(
                        CLSGlobals.RRDateiname,
                        CLSGlobals.RRIndex,
                        CLSGlobals.RRAdr,
                        ref CLSGlobals.RRLeben,
                        ref CLSGlobals.RRNeue);
                    // CLS_Ablauf_Dialog is reinitialised after the list has changed.
                    FormPrj1.TheaterGlobals.CLS_Ablauf_Dialog.Generationen_Init(true, false);
                }
                else // RR-Datei soll gespeichert werden
                {
                    // Saving walks combo box items 0 to MAXRRINDEX, so the box needs at least that
                    // many items. Only valid rules are written, numbered one after the other:
                    // items 0 valid, 1 invalid and 2 valid are written as RR1 and RR2. A failed
                    // write ends the loop.
                    do
                    {
                        Zahlstr = "RR" + (IndexLS + 1).ToString();
                        KeyString.Remove(0, KeyString.Length);
                        // Rechenregelstring für das angewählte Index holen:
                        KeyString.Insert(
                            0,
                            FormPrj1.TheaterGlobals.CLS_Ablauf_Dialog.Rechenregel_ComboBox.Items[IndexRR].ToString());
                        if (RREingUmw(ref HzWert, ref HzWert, KeyString.ToString()))
                        {
                            // Rechenregeln wird in RR.RR[i] gesichert
                            if (!WritePPString(
                                    "Color LIFE",
                                    Zahlstr,
                                    KeyString,
                                    CLSGlobals.RRDateiname.ToString()))
                            {
                                RRDateiFehler = true;
                            }
                            IndexLS++;
                        }
                        else
                        {
                            LSOK = false;
                        }
                        IndexRR++;
                    }
                    while (IndexRR <= CLIFES_GLOBALS.MAXRRINDEX && !RRDateiFehler);
                }
                // A write error takes precedence over the message about invalid entries.
                if (RRDateiFehler)
                {
                    MessageBox.Show(
                        CLIFES_TEXTE.MessageBoxTexte2[BGlobals.User_Language - 1,1],
                        CLIFES_TEXTE.ProjektTexte[BGlobals.User_Language - 1,0],
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Asterisk,
                        MessageBoxDefaultButton.Button1);
                }
                else if (!LSOK)
                {
                    if (RR_Laden)
                    {
                        MessageBox.Show(
                            CLIFES_TEXTE.MessageBoxTexte2[BGlobals.User_Language - 1,2],
                            CLIFES_TEXTE.ProjektTexte[BGlobals.User_Language - 1,0],
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Asterisk,
                            MessageBoxDefaultButton.Button1);
                    }
                    else
                    {
                        MessageBox.Show(
                            CLIFES_TEXTE.MessageBoxTexte2[BGlobals.User_Language - 1,3],
                            CLIFES_TEXTE.ProjektTexte[BGlobals.User_Language - 1,0],
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Asterisk,
                            MessageBoxDefaultButton.Button1);
                    }
                }
            }
            catch (Exception ex)
            {
                BPrj.Ausnahmeprotokollierung(ex, true);
            }
        }

        /// <summary>
        /// Loads or saves a .Gen file, an INI-style text with the rule under Color LIFE / RR,
        /// settings under Daten and start cells under Koord. Loading puts the rule into slot
        /// RRIndex and Gen_0_RR, may switch to a rule list file named in the file and pick a slot
        /// at random, reads the coordinates, and then sets Gestalten and reinitialises
        /// CLS_Ablauf_Dialog. Saving writes the same keys from the globals. The dialogs run before
        /// the synchronised section, and the finally releases it on every later exit.
        /// </summary>
        public void Gen_Datei(bool Gen_Laden, ref bool GenDateiFehler)
        {
            GenDateiFehler = false;
            // An empty path is seeded with the program folder so the dialog's start directory can
            // be taken from it.
            if (CLSGlobals.Gen_Dateiname.Length == 0)
            {
                CLSGlobals.Gen_Dateiname.Insert(0, CLSGlobals.ProgOrdnerpfad);
            }
            if (Gen_Laden)
            {
                OpenFileDialog Gen = new OpenFileDialog();
                Gen.InitialDirectory = Path.GetDirectoryName(CLSGlobals.Gen_Dateiname.ToString());
                Gen.Filter = "Gestaltungsdaten (*.Gen)|*.Gen";
                if (Gen.ShowDialog() != DialogResult.OK)
                {
                    GenDateiFehler = true;
                    return;
                }
                // The chosen path replaces the stored one before anything is read, so it stays set
                // even if the content later proves faulty.
                CLSGlobals.Gen_Dateiname.Remove(0, CLSGlobals.Gen_Dateiname.Length);
                CLSGlobals.Gen_Dateiname.Insert(0, Gen.FileName);
            }
            else
            {
                // es soll gepeichert werden: FilDialog zur Dateinamenfestlegung starten
                SaveFileDialog Gen = new SaveFileDialog();
                Gen.InitialDirectory = Path.GetDirectoryName(CLSGlobals.Gen_Dateiname.ToString());
                Gen.AddExtension = true;
                Gen.Filter = "Gestaltungsdaten (*.Gen)|*.Gen";
                if (Gen.ShowDialog() != DialogResult.OK)
                {
                    GenDateiFehler = true;
                    return;
                }
                CLSGlobals.Gen_Dateiname.Remove(0, CLSGlobals.Gen_Dateiname.Length);
                CLSGlobals.Gen_Dateiname.Insert(0, Gen.FileName);
                FileStream datei;
                // Creates or empties the target file so that WritePPString reads an existing,
                // empty file.
                datei = File.Create(Gen.FileName);
                datei.Close();
            }
            try
            {
                BPrj.ThreadSynchroStart();
                // Slot that receives the file's own rule.
                int Index = CLSGlobals.RRIndex;
                bool RREingUmwOK = true;
                string Bereich;
                string Zeile = "RR";
                StringBuilder KeyString = new StringBuilder(102);
                StringBuilder KeyStr = new StringBuilder(10);
                int HzWert = 0;
                ALMEZO_THEATER FormPrj1 = CLSGlobals.ColorLIFESound.MdiParent as ALMEZO_THEATER;
                // RRDatei +++++++++++++++++++++++++++++
                if (Gen_Laden)
                {
                    // The default 123 is not a valid rule, so a missing RR key takes the fallback
                    // branch.
                    GetPPString(
                        "Color LIFE",
                        Zeile,
                        "123",
                        KeyString,
                        CLIFES_GLOBALS.MAXRRTEXTL,
                        CLSGlobals.Gen_Dateiname.ToString());
                    if (!RREingUmw(
                        ref CLSGlobals.RRLeben,
                        ref CLSGlobals.RRNeue,
                        KeyString.ToString()))
                    {
                        // The fallback rule and its parsed masks are set together: Leben2,3 Neue3
                        // is 12 and 8.
                        KeyString.Remove(0, KeyString.Length);
                        KeyString.Insert(0, "Leben2,3 Neue3");
                        CLSGlobals.RRLeben = 12;
                        CLSGlobals.RRNeue = 8;
                        RREingUmwOK = false;
                    }
// Standardvorgabe wird bei Fehler bzw. fehlenden *.Gen-Inhalt in den ComboBoxen 
// „Standard“  und „Zufall oder Wechsel zwischen“ schon beim Form2_Show sichtbar.
// eine Kontrolle auf explizite *.Gen-Einträge oder auf Standardvorgabe wird zur Vermeidung
// von Rechenzeitverlust nicht vorgenommen. 
                    CLSGlobals.Gen0_RRLeben = CLSGlobals.RRLeben;
                    CLSGlobals.Gen0_RRNeue = CLSGlobals.RRNeue;
                    // The slot, Gen_0_RR and the combo box entry at RRIndex all receive the same
                    // text, so list, stored rule and dialog agree.
                    CLSGlobals.RRAdr[Index].Remove(0, CLSGlobals.RRAdr[Index].Length);
                    CLSGlobals.RRAdr[Index].Insert(0, KeyString.ToString());
                    // 'RRAdr(RRIndex) merkt sich die Standardvorgaben
                    // Änderung der Standardvorgabe wird über Form2_Closed wieder aktuell geschrieben(Rr_Datei)
                    CLSGlobals.Gen_0_RR.Remove(0, CLSGlobals.Gen_0_RR.Length);
                    CLSGlobals.Gen_0_RR.Insert(0, KeyString.ToString());
                    // 'Gen_0_RR stellt die Standardvorgabe parat
                    FormPrj1.TheaterGlobals.CLS_Ablauf_Dialog.Rechenregel_ComboBox.Items.RemoveAt(CLSGlobals.RRIndex);
                    FormPrj1.TheaterGlobals.CLS_Ablauf_Dialog.Rechenregel_ComboBox.Items.Insert(
                        CLSGlobals.RRIndex,
                        KeyString.ToString());
                    // RRIndex'te Standardvorgabe eintragen!
                    FormPrj1.TheaterGlobals.CLS_Ablauf_Dialog.Rechenregel_ComboBox.Text = KeyString.ToString();

                   // Gestaltungsdaten wird beim Form2_Show schon sichtbare Wirkung im Rechenregelträger haben.
                   // kontrolliert wird aber auf explizite *.Gen-Einträge oder auf Standardvorgabe nicht.
                }
                else
                {
                    // gesetzlichen Ausschluss bei fehlerhaftem Rechenregelstring beachten 
                    if (RREingUmw(ref HzWert, ref HzWert, CLSGlobals.Gen_0_RR.ToString()))
                    {
                        // Rechenregeln wird in RR.RR[i] gesichert
                        if (!WritePPString(
                               "Color LIFE",
                               Zeile,
                               CLSGlobals.Gen_0_RR,
                               CLSGlobals.Gen_Dateiname.ToString()))
                        {
                            GenDateiFehler = true;
                        }
                    }
                    else
                    {
                        RREingUmwOK = false;
                    }
                }
                // Shown both when a loaded rule fell back and when the rule to save was invalid;
                // in the second case the RR key is not written but the rest of the file is.
                if (!RREingUmwOK)
                {
                    MessageBox.Show(
                        CLIFES_TEXTE.MessageBoxTexte2[BGlobals.User_Language - 1,6],
                        CLIFES_TEXTE.ProjektTexte[BGlobals.User_Language - 1,0],
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Asterisk,
                        MessageBoxDefaultButton.Button1);
                }

                // ++++++++++++++++++++++++++++ Gen-Datei
                Bereich = "Daten";
                if (Gen_Laden)
                {
                    Zeile = "Leben";
                    // Defaults for missing keys: Leben 2, Neue 2, Bereich 0, Wechsel 30, Ende 300,
                    // Nachfrage 0 and RRListe 0.
                    CLSGlobals.Schrw_Leben = GetPPInt(
                        Bereich,
                        Zeile,
                        2,
                        CLSGlobals.Gen_Dateiname.ToString());
                    // Schrw_Leben and Schrw_Neue only have upper limits here (SCHRW_LEBEN_MAX and
                    // SCHRW_NEUE_MAX). Negative values are kept.
                    if (CLSGlobals.Schrw_Leben > CLIFES_GLOBALS.SCHRW_LEBEN_MAX)
                    {
                        CLSGlobals.Schrw_Leben = CLIFES_GLOBALS.SCHRW_LEBEN_MAX;
                    }
                    Zeile = "Neue";
                    CLSGlobals.Schrw_Neue = GetPPInt(
                        Bereich,
                        Zeile,
                        2,
                        CLSGlobals.Gen_Dateiname.ToString());
                    if (CLSGlobals.Schrw_Neue > CLIFES_GLOBALS.SCHRW_NEUE_MAX)
                    {
                        CLSGlobals.Schrw_Neue = CLIFES_GLOBALS.SCHRW_NEUE_MAX;
                    }
                    Zeile = "Bereich";
                    HzWert = GetPPInt(
                        Bereich,
                        Zeile,
                        0,
                        CLSGlobals.Gen_Dateiname.ToString());
                    // Any non-zero value counts as true.
                    if (HzWert == 0)
                    {
                        CLSGlobals.Schrw_Zufall = false;
                    }
                    else
                    {
                        CLSGlobals.Schrw_Zufall = true;
                    }
                    Zeile = "Wechsel";
                    CLSGlobals.Gen_Wechsel = GetPPInt(
                        Bereich,
                        Zeile,
                        30,
                        CLSGlobals.Gen_Dateiname.ToString());
                    // Wechsel and Ende are kept at 1 or more, so a stored 0 becomes 1.
                    if (CLSGlobals.Gen_Wechsel < 1)
                    {
                        CLSGlobals.Gen_Wechsel = 1;
                    }
                    Zeile = "Ende";
                    CLSGlobals.Gen_Ende = GetPPInt(
                        Bereich,
                        Zeile,
                        300,
                        CLSGlobals.Gen_Dateiname.ToString());
                    if (CLSGlobals.Gen_Ende < 1)
                    {
                        CLSGlobals.Gen_Ende = 1;
                    }
                    Zeile = "Nachfrage";
                    HzWert = GetPPInt(
                           Bereich,
                           Zeile,
                           0,
                           CLSGlobals.Gen_Dateiname.ToString());
                    if (HzWert == 0)
                    {
                        CLSGlobals.Gen0_Nachfrage = false;
                    }
                    else
                    {
                        CLSGlobals.Gen0_Nachfrage = true;
                    }
                    Zeile = "RRListe";
                    HzWert = GetPPInt(
                           Bereich,
                           Zeile,
                           0,
                           CLSGlobals.Gen_Dateiname.ToString());
                    if (HzWert == 0)
                    {
                        CLSGlobals.ausRRListe = false;
                    }
                    else
                    {
                        CLSGlobals.ausRRListe = true;
                    }
                    // With ausRRListe set the rule comes from a rule list file named by
                    // RRDateititel, looked up first in the program's Rechnen folder and then in
                    // the folder of the .Gen file.
                    if (CLSGlobals.ausRRListe)
                    {
                        // Rechenregeldatei dem Ordner ./Rechen entnehmen und setzen
                        // RRDateiname ist massgeblich
                        Zeile = "RRDateititel";
                        // Reads straight into the global RRDateititel; a missing key leaves the
                        // text 123 as the title that is looked for.
                        GetPPString(
                            Bereich,
                            Zeile,
                            "123",
                            CLSGlobals.RRDateititel,
                            255,
                            CLSGlobals.Gen_Dateiname.ToString());
                        // MAXDATEIL only sets the builder's starting capacity; the path is built
                        // by Append.
                        StringBuilder RRPfad = new StringBuilder(CLSGlobals.ProgOrdnerpfad, CLIFES_GLOBALS.MAXDATEIL);
                        RRPfad.Append("\\Rechnen\\" + CLSGlobals.RRDateititel.ToString());
                        FileInfo Datei = new FileInfo(RRPfad.ToString());
                        if (!Datei.Exists)
                        {
                            // Kontrolle, ob Datei auch ohne ./Rechnen vorhanden ist
                            RRPfad.Remove(0, RRPfad.Length);
                            RRPfad.Insert(0, Path.GetDirectoryName(CLSGlobals.Gen_Dateiname.ToString()));
                            RRPfad.Append("\\" + CLSGlobals.RRDateititel.ToString());
                            Datei = new FileInfo(RRPfad.ToString());
                        }
                        if (Datei.Exists)
                        {
                            // Kontrolle, ob Zufallgeneratorbereich aktiviert ist
                            if (CLSGlobals.Schrw_Zufall)
                            {
                                // Picks a random list index from Schrw_Leben-1 to Schrw_Neue-1.
                                // Example: 2 and 5 give 1..4. Results outside 0..MAXRRINDEX fall
                                // back to 0.
                                CLSGlobals.RRIndex =
                                    BGlobals.rand.Next(
                                    CLSGlobals.Schrw_Neue - CLSGlobals.Schrw_Leben + 1)
                                    + CLSGlobals.Schrw_Leben
                                    - 1;
                                if (CLSGlobals.RRIndex < 0 || CLSGlobals.RRIndex > CLIFES_GLOBALS.MAXRRINDEX)
                                {
                                    CLSGlobals.RRIndex = 0;
                                }
                            }
                            else
                            {
                                CLSGlobals.RRIndex = 0;
                            }
                            // RRLesen replaces the whole list and the active masks. Gen_0_RR and
                            // the Gen0 masks then take the chosen slot, so the list rule replaces
                            // the one read from the RR key above.
                            RRLesen(
                                RRPfad,
                                CLSGlobals.RRIndex,
                                CLSGlobals.RRAdr,
                                ref CLSGlobals.RRLeben,
                                ref CLSGlobals.RRNeue);
                            CLSGlobals.Gen_0_RR.Remove(0, CLSGlobals.Gen_0_RR.Length);
                            CLSGlobals.Gen_0_RR.Insert(0, CLSGlobals.RRAdr[CLSGlobals.RRIndex].ToString());
                            CLSGlobals.Gen0_RRLeben = CLSGlobals.RRLeben;
                            CLSGlobals.Gen0_RRNeue = CLSGlobals.RRNeue;
                            FormPrj1.TheaterGlobals.CLS_Ablauf_Dialog.Generationen_Init(true, false);
                            // RRDateiname, RRDateititel and the dialog label are switched to the
                            // list file that was actually used.
                            CLSGlobals.RRDateiname.Remove(0, CLSGlobals.RRDateiname.Length);
                            CLSGlobals.RRDateiname.Insert(0, RRPfad.ToString());
                            CLSGlobals.RRDateititel.Remove(0, CLSGlobals.RRDateititel.Length);
                            CLSGlobals.RRDateititel.Insert(0, Path.GetFileName(CLSGlobals.RRDateiname.ToString()));
                            FormPrj1.TheaterGlobals.CLS_Ablauf_Dialog.RRDateiname_Label.Text
                                = CLSGlobals.RRDateititel.ToString();
                        }
                        else
                        {
                            // No rule list file was found: the rule from the RR key stays active
                            // and only a message is shown.
                            MessageBox.Show(
                                CLIFES_TEXTE.MessageBoxTexte2[BGlobals.User_Language - 1,7],
                                CLIFES_TEXTE.ProjektTexte[BGlobals.User_Language - 1,0],
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Asterisk,
                                MessageBoxDefaultButton.Button1);
                        }
                    }
                }
                else // Gen_Datei soll geschaffen werden
                {
                    // The save path writes the Daten keys with the same names the load path reads.
                    Zeile = "Leben";
                    KeyStr.Remove(0, KeyStr.Length);
                    KeyStr.Insert(0, CLSGlobals.Schrw_Leben.ToString());
                    WritePPString(Bereich, Zeile, KeyStr, CLSGlobals.Gen_Dateiname.ToString());
                    Zeile = "Neue";
                    KeyStr.Remove(0, KeyStr.Length);
                    KeyStr.Insert(0, CLSGlobals.Schrw_Neue.ToString());
                    WritePPString(Bereich, Zeile, KeyStr, CLSGlobals.Gen_Dateiname.ToString());
                    Zeile = "Bereich";
                    KeyStr.Remove(0, KeyStr.Length);
                    if (CLSGlobals.Schrw_Zufall)
                    {
                        HzWert = 1;
                    }
                    else
                    {
                        HzWert = 0;
                    }
                    KeyStr.Insert(0, HzWert.ToString());
                    WritePPString(Bereich, Zeile, KeyStr, CLSGlobals.Gen_Dateiname.ToString());
                    Zeile = "Wechsel";
                    KeyStr.Remove(0, KeyStr.Length);
                    KeyStr.Insert(0, CLSGlobals.Gen_Wechsel.ToString());
                    WritePPString(Bereich, Zeile, KeyStr, CLSGlobals.Gen_Dateiname.ToString());
                    Zeile = "Ende";
                    KeyStr.Remove(0, KeyStr.Length);
                    KeyStr.Insert(0, CLSGlobals.Gen_Ende.ToString());
                    WritePPString(Bereich, Zeile, KeyStr, CLSGlobals.Gen_Dateiname.ToString());
                    Zeile = "Nachfrage";
                    KeyStr.Remove(0, KeyStr.Length);
                    if (CLSGlobals.Gen0_Nachfrage)
                    {
                        HzWert = 1;
                    }
                    else
                    {
                        HzWert = 0;
                    }
                    KeyStr.Insert(0, HzWert.ToString());
                    WritePPString(Bereich, Zeile, KeyStr, CLSGlobals.Gen_Dateiname.ToString());
                    Zeile = "RRListe";
                    KeyStr.Remove(0, KeyStr.Length);
                    if (CLSGlobals.ausRRListe)
                    {
                        HzWert = 1;
                    }
                    else
                    {
                        HzWert = 0;
                    }
                    KeyStr.Insert(0, HzWert.ToString());
                    WritePPString(Bereich, Zeile, KeyStr, CLSGlobals.Gen_Dateiname.ToString());
                    // RRDateititel is written only when ausRRListe is set, and the load path reads
                    // it only in that case.
                    if (CLSGlobals.ausRRListe)
                    {
                        Zeile = "RRDateititel";
                        WritePPString(Bereich, Zeile, CLSGlobals.RRDateititel, CLSGlobals.Gen_Dateiname.ToString());
                    }
                }
                // Koord holds the pairs X1/Y1, X2/Y2 and so on, up to GEN_0_KOORDMAX. A pair whose
                // X is -1 ends the list: on load a missing X gives -1, and on save the first entry
                // with X -1 is written as the end marker before the loop stops.
                Bereich = "Koord";
                int Zelle = 0;
                do
                {
                    Zeile = "X" + (Zelle + 1).ToString();
                    if (Gen_Laden)
                    {
                        CLSGlobals.Gen_0_Koord[Zelle].X = GetPPInt(
                            Bereich,
                            Zeile,
                            -1,
                            CLSGlobals.Gen_Dateiname.ToString());
                    }
                    else
                    {
                        KeyStr.Remove(0, KeyStr.Length);
                        KeyStr.Insert(0, CLSGlobals.Gen_0_Koord[Zelle].X.ToString());
                        WritePPString(Bereich, Zeile, KeyStr, CLSGlobals.Gen_Dateiname.ToString());
                    }
                    Zeile = "Y" + (Zelle + 1).ToString();
                    if (Gen_Laden)
                    {
                        CLSGlobals.Gen_0_Koord[Zelle].Y = GetPPInt(
                            Bereich,
                            Zeile,
                            -1,
                            CLSGlobals.Gen_Dateiname.ToString());
                    }
                    else
                    {
                        KeyStr.Remove(0, KeyStr.Length);
                        KeyStr.Insert(0, CLSGlobals.Gen_0_Koord[Zelle].Y.ToString());
                        WritePPString(Bereich, Zeile, KeyStr, CLSGlobals.Gen_Dateiname.ToString());
                    }
                    // Ende: keine Koordinate mehr da
                    Zelle++;
                } while (!(CLSGlobals.Gen_0_Koord[Zelle - 1].X == -1) && (Zelle < CLIFES_GLOBALS.GEN_0_KOORDMAX));
                // Here only a failed RR write sets this flag; the results of the other writes are
                // not checked. Returning inside the try still runs the finally, so
                // ThreadSynchroEnde is called.
                if (GenDateiFehler)
                {
                    // Gestaltungsdatei wurde nicht gefunden
                    MessageBox.Show(
                        CLIFES_TEXTE.MessageBoxTexte2[BGlobals.User_Language - 1,1],
                        CLIFES_TEXTE.ProjektTexte[BGlobals.User_Language - 1,0],
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Asterisk,
                        MessageBoxDefaultButton.Button1);
                    return;
                }
                // After a load, Gestalten is set, CLS_Ablauf_Dialog is reinitialised, and
                // Ausgabezwang, GenNull, HzGenNull and Gestalten_Neu 255 are set for the code that
                // runs next.
                if (Gen_Laden)
                {
                    CLSGlobals.Gestalten = true;
                    FormPrj1.TheaterGlobals.CLS_Ablauf_Dialog.Gestalten_Init(true, true);
                    BGlobals.FormPanel.Cursor = Cursors.Arrow;
                    CLSGlobals.Ausgabezwang = true;
                    CLSGlobals.HzGenNull = CLSGlobals.GenNull = true;
                    CLSGlobals.ColorLIFESound.CLifeS.Gestalten_Neu = 255;
                }
                // Runs after both load and save, so panel 0 shows the new file name.
                StatusBarText_Init();
            }
            catch (Exception ex)
            {
                BPrj.Ausnahmeprotokollierung(ex, true);
            }
            finally
            {
                BPrj.ThreadSynchroEnde();
            }
        }

        /// <summary>
        /// Loads or saves a .Klg file: the same RR, Koord and Daten content as a .Gen file plus the
        /// sections Farben, Rechnen and Klang. Unlike Gen_Datei it handles Koord before Daten, and
        /// it reads or writes Farben, Rechnen and Klang right after Daten. After a load it
        /// refreshes the CLS_Darstellung_Dialog and CLS_Ablauf_Dialog dialogs and copies the path
        /// into Gen_Dateiname, so StatusBarText_Init shows it.
        /// </summary>
        public void Klangdatei(bool Klang_Laden, ref bool KlangDateiFehler)
        {
            KlangDateiFehler = false;
            if (CLSGlobals.Klang_Dateiname.Length == 0)
            {
                // An empty path is seeded with the program folder so the dialog's start directory
                // can be taken from it.
                CLSGlobals.Klang_Dateiname.Insert(0, CLSGlobals.ProgOrdnerpfad);
            }
            if (Klang_Laden)
            {
                OpenFileDialog Klg = new OpenFileDialog();
                Klg.InitialDirectory = Path.GetDirectoryName(CLSGlobals.Klang_Dateiname.ToString());
                Klg.Filter = "Klangdaten (*.Klg)|*.Klg";
                if (Klg.ShowDialog() != DialogResult.OK)
                {
                    KlangDateiFehler = true;
                    return;
                }
                CLSGlobals.Klang_Dateiname.Remove(0, CLSGlobals.Klang_Dateiname.Length);
                CLSGlobals.Klang_Dateiname.Insert(0, Klg.FileName);
            }
            else
            {
                // es soll gepeichert werden: FilDialog zur Dateinamenfestlegung starten
                SaveFileDialog Klg = new SaveFileDialog();
                Klg.InitialDirectory = Path.GetDirectoryName(CLSGlobals.Klang_Dateiname.ToString());
                Klg.AddExtension = true;
                Klg.Filter = "Klangdaten (*.Klg)|*.Klg";
                if (Klg.ShowDialog() != DialogResult.OK)
                {
                    KlangDateiFehler = true;
                    return;
                }
                CLSGlobals.Klang_Dateiname.Remove(0, CLSGlobals.Klang_Dateiname.Length);
                CLSGlobals.Klang_Dateiname.Insert(0, Klg.FileName);
                FileStream datei;
                // Creates or empties the target file so that WritePPString reads an existing,
                // empty file.
                datei = File.Create(Klg.FileName);
                datei.Close();
            }
            try
            {
                BPrj.ThreadSynchroStart();
                // Slot that receives the file's own rule, as in Gen_Datei.
                int Index = CLSGlobals.RRIndex;
                bool RREingUmwOK = true;
                string Bereich;
                string Zeile = "RR";
                StringBuilder KeyString = new StringBuilder(102);
                StringBuilder KeyStr = new StringBuilder(10);
                int HzWert = 0;
                int Zelle1;
                int Zelle2;
                ALMEZO_THEATER FormPrj1 = CLSGlobals.ColorLIFESound.MdiParent as ALMEZO_THEATER;
                // RRDatei +++++++++++++++++++++++++++++
                if (Klang_Laden)
                {
                    // Same rule handling as Gen_Datei: missing or invalid text falls back to
                    // Leben2,3 Neue3 with masks 12 and 8.
                    GetPPString(
                        "Color LIFE",
                        Zeile,
                        "123",
                        KeyString,
                        CLIFES_GLOBALS.MAXRRTEXTL,
                        CLSGlobals.Klang_Dateiname.ToString());
                    if (!RREingUmw(
                        ref CLSGlobals.RRLeben,
                        ref CLSGlobals.RRNeue,
                        KeyString.ToString()))
                    {
                        KeyString.Remove(0, KeyString.Length);
                        KeyString.Insert(0, "Leben2,3 Neue3");
                        CLSGlobals.RRLeben = 12;
                        CLSGlobals.RRNeue = 8;
                        RREingUmwOK = false;
                    }
// Standardvorgabe wird bei Fehler bzw. fehlenden *.Gen-Inhalt in den ComboBoxen 
// „Standard“  und „Zufall oder Wechsel zwischen“ schon beim Form2_Show sichtbar.
// eine Kontrolle auf explizite *.Gen-Einträge oder auf Standardvorgabe wird zur Vermeidung
// von Rechenzeitverlust nicht vorgenommen.
                    CLSGlobals.Gen0_RRLeben = CLSGlobals.RRLeben;
                    CLSGlobals.Gen0_RRNeue = CLSGlobals.RRNeue;
                    CLSGlobals.RRAdr[Index].Remove(0, CLSGlobals.RRAdr[Index].Length);
                    CLSGlobals.RRAdr[Index].Insert(0, KeyString.ToString());
                    // 'RRAdr(RRIndex) merkt sich die Standardvorgaben
                    // Änderung der Standardvorgabe wird über Form2_Closed wieder aktuell geschrieben(Rr_Datei)
                    CLSGlobals.Gen_0_RR.Remove(0, CLSGlobals.Gen_0_RR.Length);
                    CLSGlobals.Gen_0_RR.Insert(0, KeyString.ToString());
                    // 'Gen_0_RR stellt die Standardvorgabe parat
                    FormPrj1.TheaterGlobals.CLS_Ablauf_Dialog.Rechenregel_ComboBox.Items.RemoveAt(CLSGlobals.RRIndex);
                    FormPrj1.TheaterGlobals.CLS_Ablauf_Dialog.Rechenregel_ComboBox.Items.Insert(
                        CLSGlobals.RRIndex,
                        KeyString.ToString());
                    // RRIndex'te Standardvorgabe eintragen!
                    FormPrj1.TheaterGlobals.CLS_Ablauf_Dialog.Rechenregel_ComboBox.Text = KeyString.ToString();
                    // Gestaltungsdaten wird beim Form2_Show schon sichtbare Wirkung im Rechenregelträger haben.
                    // kontrolliert wird aber auf explizite *.Gen-Einträge oder auf Standardvorgabe nicht.
                }
                else
                {
                    // gesetzlichen Ausschluss bei fehlerhaftem Rechenregelstring beachten 
                    if (RREingUmw(ref HzWert, ref HzWert, CLSGlobals.Gen_0_RR.ToString()))
                    {
                        // Rechenregeln wird in RR.RR[i] gesichert
                        if (!WritePPString(
                               "Color LIFE",
                               Zeile,
                               CLSGlobals.Gen_0_RR,
                               CLSGlobals.Klang_Dateiname.ToString()))
                        {
                            KlangDateiFehler = true;
                        }
                    }
                    else
                    {
                        RREingUmwOK = false;
                    }
                }
                if (!RREingUmwOK)
                {
                    MessageBox.Show(
                        CLIFES_TEXTE.MessageBoxTexte2[BGlobals.User_Language - 1,6],
                        CLIFES_TEXTE.ProjektTexte[BGlobals.User_Language - 1,0],
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Asterisk,
                        MessageBoxDefaultButton.Button1);
                }

                // ++++++++++++++++++++++++++++ Gen-Datei
                Bereich = "Koord";
                // Coordinates are read or written before the Daten section, with the same -1 end
                // marker as in Gen_Datei.
                Zelle1 = 0;
                do
                {
                    Zeile = "X" + (Zelle1 + 1).ToString();
                    if (Klang_Laden)
                    {
                        CLSGlobals.Gen_0_Koord[Zelle1].X = GetPPInt(
                            Bereich,
                            Zeile,
                            -1,
                            CLSGlobals.Klang_Dateiname.ToString());
                    }
                    else
                    {
                        KeyStr.Remove(0, KeyStr.Length);
                        KeyStr.Insert(0, CLSGlobals.Gen_0_Koord[Zelle1].X.ToString());
                        WritePPString(
                            Bereich,
                            Zeile,
                            KeyStr,
                            CLSGlobals.Klang_Dateiname.ToString());
                    }
                    Zeile = "Y" + (Zelle1 + 1).ToString();
                    if (Klang_Laden)
                    {
                        CLSGlobals.Gen_0_Koord[Zelle1].Y = GetPPInt(
                            Bereich,
                            Zeile,
                            -1,
                            CLSGlobals.Klang_Dateiname.ToString());
                    }
                    else
                    {
                        KeyStr.Remove(0, KeyStr.Length);
                        KeyStr.Insert(0, CLSGlobals.Gen_0_Koord[Zelle1].Y.ToString());
                        WritePPString(
                            Bereich,
                            Zeile,
                            KeyStr,
                            CLSGlobals.Klang_Dateiname.ToString());
                    }
                    // Ende: keine Koordinate mehr da
                    Zelle1++;
                } while (!(CLSGlobals.Gen_0_Koord[Zelle1 - 1].X == -1) && (Zelle1 < CLIFES_GLOBALS.GEN_0_KOORDMAX));
                // Daten keys follow after the coordinates, with the same defaults and limits as in
                // Gen_Datei.
                Bereich = "Daten";
                if (Klang_Laden)
                {
                    Zeile = "Leben";
                    CLSGlobals.Schrw_Leben = GetPPInt(
                        Bereich,
                        Zeile,
                        2,
                        CLSGlobals.Klang_Dateiname.ToString());
                    if (CLSGlobals.Schrw_Leben > CLIFES_GLOBALS.SCHRW_LEBEN_MAX)
                    {
                        CLSGlobals.Schrw_Leben = CLIFES_GLOBALS.SCHRW_LEBEN_MAX;
                    }
                    Zeile = "Neue";
                    CLSGlobals.Schrw_Neue = GetPPInt(
                        Bereich,
                        Zeile,
                        2,
                        CLSGlobals.Klang_Dateiname.ToString());
                    if (CLSGlobals.Schrw_Neue > CLIFES_GLOBALS.SCHRW_NEUE_MAX)
                    {
                        CLSGlobals.Schrw_Neue = CLIFES_GLOBALS.SCHRW_NEUE_MAX;
                    }
                    Zeile = "Bereich";
                    HzWert = GetPPInt(
                        Bereich,
                        Zeile,
                        0,
                        CLSGlobals.Klang_Dateiname.ToString());
                    if (HzWert == 0)
                    {
                        CLSGlobals.Schrw_Zufall = false;
                    }
                    else
                    {
                        CLSGlobals.Schrw_Zufall = true;
                    }
                    Zeile = "Wechsel";
                    CLSGlobals.Gen_Wechsel = GetPPInt(
                        Bereich,
                        Zeile,
                        30,
                        CLSGlobals.Klang_Dateiname.ToString());
                    if (CLSGlobals.Gen_Wechsel < 1)
                    {
                        CLSGlobals.Gen_Wechsel = 1;
                    }
                    Zeile = "Ende";
                    CLSGlobals.Gen_Ende = GetPPInt(
                        Bereich,
                        Zeile,
                        300,
                        CLSGlobals.Klang_Dateiname.ToString());
                    if (CLSGlobals.Gen_Ende < 1)
                    {
                        CLSGlobals.Gen_Ende = 1;
                    }
                    Zeile = "Nachfrage";
                    HzWert = GetPPInt(
                           Bereich,
                           Zeile,
                           0,
                           CLSGlobals.Klang_Dateiname.ToString());
                    if (HzWert == 0)
                    {
                        CLSGlobals.Gen0_Nachfrage = false;
                    }
                    else
                    {
                        CLSGlobals.Gen0_Nachfrage = true;
                    }
                    Zeile = "RRListe";
                    HzWert = GetPPInt(
                           Bereich,
                           Zeile,
                           0,
                           CLSGlobals.Klang_Dateiname.ToString());
                    if (HzWert == 0)
                    {
                        CLSGlobals.ausRRListe = false;
                    }
                    else
                    {
                        CLSGlobals.ausRRListe = true;
                    }
                    if (CLSGlobals.ausRRListe)
                    {
                        // Rechenregeldatei dem Ordner ./Rechen entnehmen und setzen
                        // RRDateiname ist massgeblich
                        Zeile = "RRDateititel";
                        GetPPString(
                            Bereich,
                            Zeile,
                            "123",
                            CLSGlobals.RRDateititel,
                            255,
                            CLSGlobals.Klang_Dateiname.ToString());
                        // Same two-step lookup as Gen_Datei: the Rechnen folder first, then the
                        // folder of the .Klg file.
                        StringBuilder RRPfad = new StringBuilder(CLSGlobals.ProgOrdnerpfad, CLIFES_GLOBALS.MAXDATEIL);
                        RRPfad.Append("\\Rechnen\\" + CLSGlobals.RRDateititel.ToString());
                        FileInfo Datei = new FileInfo(RRPfad.ToString());
                        if (!Datei.Exists)
                        {
                            // Kontrolle, ob Datei auch ohne ./Rechnen vorhanden ist
                            RRPfad.Remove(0, RRPfad.Length);
                            RRPfad.Insert(0, Path.GetDirectoryName(CLSGlobals.Klang_Dateiname.ToString()));
                            RRPfad.Append("\\" + CLSGlobals.RRDateititel.ToString());
                            Datei = new FileInfo(RRPfad.ToString());
                        }
                        if (Datei.Exists)
                        {
                            // Kontrolle, ob Zufallgeneratorbereich aktiviert ist
                            if (CLSGlobals.Schrw_Zufall)
                            {
                                // Random slot from Schrw_Leben - 1 to Schrw_Neue - 1. When
                                // Schrw_Neue is below Schrw_Leben - 1 the argument to Random.Next
                                // is negative, which throws and is logged in the catch. When it
                                // equals Schrw_Leben - 1, Next(0) gives 0 and the slot is
                                // Schrw_Leben - 1.
                                CLSGlobals.RRIndex =
                                    BGlobals.rand.Next(
                                    CLSGlobals.Schrw_Neue - CLSGlobals.Schrw_Leben + 1)
                                    + CLSGlobals.Schrw_Leben
                                    - 1;
                                if (CLSGlobals.RRIndex < 0 || CLSGlobals.RRIndex > CLIFES_GLOBALS.MAXRRINDEX)
                                {
                                    CLSGlobals.RRIndex = 0;
                                }
                            }
                            else
                            {
                                CLSGlobals.RRIndex = 0;
                            }
                            // Reads the whole list from the file found and makes the chosen slot
                            // the active rule and Gen_0_RR.
                            RRLesen(
                                RRPfad,
                                CLSGlobals.RRIndex,
                                CLSGlobals.RRAdr,
                                ref CLSGlobals.RRLeben,
                                ref CLSGlobals.RRNeue);
                            CLSGlobals.Gen_0_RR.Remove(0, CLSGlobals.Gen_0_RR.Length);
                            CLSGlobals.Gen_0_RR.Insert(0, CLSGlobals.RRAdr[CLSGlobals.RRIndex].ToString());
                            CLSGlobals.Gen0_RRLeben = CLSGlobals.RRLeben;
                            CLSGlobals.Gen0_RRNeue = CLSGlobals.RRNeue;
                            FormPrj1.TheaterGlobals.CLS_Ablauf_Dialog.Generationen_Init(true, false);
                            CLSGlobals.RRDateiname.Remove(0, CLSGlobals.RRDateiname.Length);
                            CLSGlobals.RRDateiname.Insert(0, RRPfad.ToString());
                            CLSGlobals.RRDateititel.Remove(0, CLSGlobals.RRDateititel.Length);
                            CLSGlobals.RRDateititel.Insert(0, Path.GetFileName(CLSGlobals.RRDateiname.ToString()));
                            FormPrj1.TheaterGlobals.CLS_Ablauf_Dialog.RRDateiname_Label.Text
                                = CLSGlobals.RRDateititel.ToString();
                        }
                        else
                        {
                            MessageBox.Show(
                                CLIFES_TEXTE.MessageBoxTexte2[BGlobals.User_Language - 1,7],
                                CLIFES_TEXTE.ProjektTexte[BGlobals.User_Language - 1,0],
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Asterisk,
                                MessageBoxDefaultButton.Button1);
                        }
                    }
                    Bereich = "Farben";
                    Zeile = "Modus";
                    // Farben section: colour mode, change interval and colour count, each with its
                    // own default and range check.
                    CLSGlobals.Farbmodus = GetPPInt(
                        Bereich,
                        Zeile,
                        CLIFES_GLOBALS.IDD_GENERATION,
                        CLSGlobals.Klang_Dateiname.ToString());
                    // Only IDD_ZELLENALTER and IDD_GENERATION are accepted. Any other stored value
                    // becomes IDD_ZELLENALTER, even though IDD_GENERATION is the default when the
                    // key is missing.
                    if (CLSGlobals.Farbmodus != CLIFES_GLOBALS.IDD_ZELLENALTER
                        && CLSGlobals.Farbmodus != CLIFES_GLOBALS.IDD_GENERATION)
                    {
                        CLSGlobals.Farbmodus = CLIFES_GLOBALS.IDD_ZELLENALTER;
                    }
                    Zeile = "Wechsel";
                    CLSGlobals.Farbwechsel = GetPPInt(
                        Bereich,
                        Zeile,
                        1,
                        CLSGlobals.Klang_Dateiname.ToString());
                    if (CLSGlobals.Farbwechsel < 1)
                    {
                        CLSGlobals.Farbwechsel = 1;
                    }
                    Zeile = "Anzahl";
                    CLSGlobals.Farbanzahl = GetPPInt(
                        Bereich,
                        Zeile,
                        16,
                        CLSGlobals.Klang_Dateiname.ToString());
                    // A count below 1 becomes 16, the same as the default, rather than 1.
                    if (CLSGlobals.Farbanzahl < 1)
                    {
                        CLSGlobals.Farbanzahl = 16;
                    }
                    Bereich = "Rechnen";
                    Zeile = "Zeit";
                    CLSGlobals.Mindestzeit = GetPPInt(
                        Bereich,
                        Zeile,
                        1,
                        CLSGlobals.Klang_Dateiname.ToString());
                    // Mindestzeit must lie in 0 to 99999, otherwise it becomes 1; Schrittweite
                    // only has to be non-negative.
                    if (CLSGlobals.Mindestzeit > 99999 || CLSGlobals.Mindestzeit < 0)
                    {
                        CLSGlobals.Mindestzeit = 1;
                    }
                    Zeile = "Schrw";
                    CLSGlobals.Schrittweite = GetPPInt(
                        Bereich,
                        Zeile,
                        1,
                        CLSGlobals.Klang_Dateiname.ToString());
                    if (CLSGlobals.Schrittweite < 0)
                    {
                        CLSGlobals.Schrittweite = 1;
                    }
                    Bereich = "Klang";
                    Zeile = "Modus";
                    CLSGlobals.ClKlangmodus = GetPPInt(
                        Bereich,
                        Zeile,
                        1,
                        CLSGlobals.Klang_Dateiname.ToString());
                    // Accepted ranges in section Klang: Modus 1 to 6, Leerfeld 1 to 5, Tiefe 0 to
                    // KLANGTIEFEDLG_UD_MAX and Takt 0 to 99999. Values outside become 1, 1, 1 and
                    // 100, and Sounds is taken without a check.
                    if (CLSGlobals.ClKlangmodus < 1 || CLSGlobals.ClKlangmodus > 6)
                    {
                        CLSGlobals.ClKlangmodus = 1;
                    }
                    Zeile = "Musterausgabe";
                    HzWert = GetPPInt(
                           Bereich,
                           Zeile,
                           1,
                           CLSGlobals.Klang_Dateiname.ToString());
                    if (HzWert == 0)
                    {
                        CLSGlobals.Musterausgabe = false;
                    }
                    else
                    {
                        CLSGlobals.Musterausgabe = true;
                    }
                    Zeile = "Leerfeld";
                    CLSGlobals.ClLeerfeldpos = GetPPInt(
                        Bereich,
                        Zeile,
                        1,
                        CLSGlobals.Klang_Dateiname.ToString());
                    if (CLSGlobals.ClLeerfeldpos < 1 || CLSGlobals.ClLeerfeldpos > 5)
                    {
                        CLSGlobals.ClLeerfeldpos = 1;
                    }
                    Zeile = "Tiefe";
                    CLSGlobals.ClKlangtiefe = GetPPInt(
                        Bereich,
                        Zeile,
                        1,
                        CLSGlobals.Klang_Dateiname.ToString());
                    if (CLSGlobals.ClKlangtiefe < 0 || CLSGlobals.ClKlangtiefe > CLIFES_GLOBALS.KLANGTIEFEDLG_UD_MAX)
                    {
                        CLSGlobals.ClKlangtiefe = 1;
                    }
                    Zeile = "Takt";
                    CLSGlobals.ClKlangtakt = GetPPInt(
                        Bereich,
                        Zeile,
                        100,
                        CLSGlobals.Klang_Dateiname.ToString());
                    if (CLSGlobals.ClKlangtakt < 0 || CLSGlobals.ClKlangtakt > 99999)
                    {
                        CLSGlobals.ClKlangtakt = 100;
                    }
                    Zeile = "Sounds";
                    CLSGlobals.ClSounds = GetPPInt(
                        Bereich,
                        Zeile,
                        1,
                        CLSGlobals.Klang_Dateiname.ToString());
                    Zeile = "Klangthema";
                    CLSGlobals.ClKlangthema = GetPPInt(
                        Bereich,
                        Zeile,
                        1,
                        CLSGlobals.Klang_Dateiname.ToString());

                    // Theme numbers 603 to 606 are mapped to 1 to 4 before the range check, so 605
                    // becomes 3.
                    if (CLSGlobals.ClKlangthema >= 603
                        && CLSGlobals.ClKlangthema <= 606) //nur für LifeS-Bedürfnisse
                    {
                        CLSGlobals.ClKlangthema -= 602;
                    }
                    // The range after mapping is 0 to CLSKLANGTHEMEN; anything else becomes 1.
                    if (CLSGlobals.ClKlangthema < 0 || CLSGlobals.ClKlangthema > CLIFES_GLOBALS.CLSKLANGTHEMEN)
                    {
                        CLSGlobals.ClKlangthema = 1;
                    }
                    // With sound output active, DS_Art takes the theme number and
                    // ClGrafikklangInit is set to 4.
                    if (CLSGlobals.DSound != null && CLSGlobals.DSound.DS_Ausg)
                    {
                        CLSGlobals.DS_Art = CLSGlobals.ClKlangthema;
                        CLSGlobals.ClGrafikklangInit = 4;
                    }
                    // VOL1, VOL2 … go to ClSoundsLautstaerke[0] to [CLSKLANGDATEIEN - 1]. The
                    // default is 0, positive values are cut to 0 and negative values are kept.
                    Zelle1 = 1;
                    Zelle2 = 0;
                    do
                    {
                        Zeile = "VOL" + Zelle1.ToString();
                        CLSGlobals.ClSoundsLautstaerke[Zelle2] = GetPPInt(
                            Bereich,
                            Zeile,
                            0,
                            CLSGlobals.Klang_Dateiname.ToString());
                        if (CLSGlobals.ClSoundsLautstaerke[Zelle2] > 0)
                        {
                            // Lautstärkebereich ist fest -10000 bis 0
                            CLSGlobals.ClSoundsLautstaerke[Zelle2] = 0;
                        }
                        Zelle1++;
                        Zelle2++;
                    } while (Zelle2 < CLIFES_GLOBALS.CLSKLANGDATEIEN);
                }
                else // Klang-Datei soll geschaffen werden
                {
                    // Save path: Daten keys first, then Farben, Rechnen and Klang, in the order
                    // the load path reads them.
                    Zeile = "Leben";
                    KeyStr.Remove(0, KeyStr.Length);
                    KeyStr.Insert(0, CLSGlobals.Schrw_Leben.ToString());
                    WritePPString(Bereich, Zeile, KeyStr, CLSGlobals.Klang_Dateiname.ToString());
                    Zeile = "Neue";
                    KeyStr.Remove(0, KeyStr.Length);
                    KeyStr.Insert(0, CLSGlobals.Schrw_Neue.ToString());
                    WritePPString(Bereich, Zeile, KeyStr, CLSGlobals.Klang_Dateiname.ToString());
                    Zeile = "Bereich";
                    KeyStr.Remove(0, KeyStr.Length);
                    if (CLSGlobals.Schrw_Zufall)
                    {
                        HzWert = 1;
                    }
                    else
                    {
                        HzWert = 0;
                    }
                    KeyStr.Insert(0, HzWert.ToString());
                    WritePPString(Bereich, Zeile, KeyStr, CLSGlobals.Klang_Dateiname.ToString());
                    Zeile = "Wechsel";
                    KeyStr.Remove(0, KeyStr.Length);
                    KeyStr.Insert(0, CLSGlobals.Gen_Wechsel.ToString());
                    WritePPString(Bereich, Zeile, KeyStr, CLSGlobals.Klang_Dateiname.ToString());
                    Zeile = "Ende";
                    KeyStr.Remove(0, KeyStr.Length);
                    KeyStr.Insert(0, CLSGlobals.Gen_Ende.ToString());
                    WritePPString(Bereich, Zeile, KeyStr, CLSGlobals.Klang_Dateiname.ToString());
                    Zeile = "Nachfrage";
                    KeyStr.Remove(0, KeyStr.Length);
                    if (CLSGlobals.Gen0_Nachfrage)
                    {
                        HzWert = 1;
                    }
                    else
                    {
                        HzWert = 0;
                    }
                    KeyStr.Insert(0, HzWert.ToString());
                    WritePPString(Bereich, Zeile, KeyStr, CLSGlobals.Klang_Dateiname.ToString());
                    Zeile = "RRListe";
                    KeyStr.Remove(0, KeyStr.Length);
                    if (CLSGlobals.ausRRListe)
                    {
                        HzWert = 1;
                    }
                    else
                    {
                        HzWert = 0;
                    }
                    KeyStr.Insert(0, HzWert.ToString());
                    WritePPString(Bereich, Zeile, KeyStr, CLSGlobals.Klang_Dateiname.ToString());
                    if (CLSGlobals.ausRRListe)
                    {
                        Zeile = "RRDateititel";
                        WritePPString(Bereich, Zeile, CLSGlobals.RRDateititel, CLSGlobals.Klang_Dateiname.ToString());
                    }
                    Bereich = "Farben";
                    Zeile = "Modus";
                    KeyStr.Remove(0, KeyStr.Length);
                    KeyStr.Insert(0, CLSGlobals.Farbmodus.ToString());
                    WritePPString(Bereich, Zeile, KeyStr, CLSGlobals.Klang_Dateiname.ToString());
                    Zeile = "Wechsel";
                    KeyStr.Remove(0, KeyStr.Length);
                    KeyStr.Insert(0, CLSGlobals.Farbwechsel.ToString());
                    WritePPString(Bereich, Zeile, KeyStr, CLSGlobals.Klang_Dateiname.ToString());
                    Zeile = "Anzahl";
                    KeyStr.Remove(0, KeyStr.Length);
                    KeyStr.Insert(0, CLSGlobals.Farbanzahl.ToString());
                    WritePPString(Bereich, Zeile, KeyStr, CLSGlobals.Klang_Dateiname.ToString());
                    Bereich = "Rechnen";
                    Zeile = "Zeit";
                    KeyStr.Remove(0, KeyStr.Length);
                    KeyStr.Insert(0, CLSGlobals.Mindestzeit.ToString());
                    WritePPString(Bereich, Zeile, KeyStr, CLSGlobals.Klang_Dateiname.ToString());
                    Zeile = "Schrw";
                    KeyStr.Remove(0, KeyStr.Length);
                    KeyStr.Insert(0, CLSGlobals.Schrittweite.ToString());
                    WritePPString(Bereich, Zeile, KeyStr, CLSGlobals.Klang_Dateiname.ToString());
                    Bereich = "Klang";
                    Zeile = "Modus";
                    KeyStr.Remove(0, KeyStr.Length);
                    KeyStr.Insert(0, CLSGlobals.ClKlangmodus.ToString());
                    WritePPString(Bereich, Zeile, KeyStr, CLSGlobals.Klang_Dateiname.ToString());
                    Zeile = "Musterausgabe";
                    KeyStr.Remove(0, KeyStr.Length);
                    if (CLSGlobals.Musterausgabe)
                    {
                        HzWert = 1;
                    }
                    else
                    {
                        HzWert = 0;
                    }
                    KeyStr.Insert(0, HzWert.ToString());
                    WritePPString(Bereich, Zeile, KeyStr, CLSGlobals.Klang_Dateiname.ToString());
                    Zeile = "Leerfeld";
                    KeyStr.Remove(0, KeyStr.Length);
                    KeyStr.Insert(0, CLSGlobals.ClLeerfeldpos.ToString());
                    WritePPString(Bereich, Zeile, KeyStr, CLSGlobals.Klang_Dateiname.ToString());
                    Zeile = "Tiefe";
                    KeyStr.Remove(0, KeyStr.Length);
                    KeyStr.Insert(0, CLSGlobals.ClKlangtiefe.ToString());
                    WritePPString(Bereich, Zeile, KeyStr, CLSGlobals.Klang_Dateiname.ToString());
                    Zeile = "Takt";
                    KeyStr.Remove(0, KeyStr.Length);
                    KeyStr.Insert(0, CLSGlobals.ClKlangtakt.ToString());
                    WritePPString(Bereich, Zeile, KeyStr, CLSGlobals.Klang_Dateiname.ToString());
                    Zeile = "Sounds";
                    KeyStr.Remove(0, KeyStr.Length);
                    KeyStr.Insert(0, CLSGlobals.ClSounds.ToString());
                    WritePPString(Bereich, Zeile, KeyStr, CLSGlobals.Klang_Dateiname.ToString());
                    Zeile = "Klangthema";
                    KeyStr.Remove(0, KeyStr.Length);
                    KeyStr.Insert(0, CLSGlobals.ClKlangthema.ToString());
                    WritePPString(Bereich, Zeile, KeyStr, CLSGlobals.Klang_Dateiname.ToString());
                    // Volumes are written as stored, one VOL key per sound slot.
                    Zelle1 = 1;
                    Zelle2 = 0;
                    do
                    {
                        Zeile = "VOL" + Zelle1.ToString();
                        KeyStr.Remove(0, KeyStr.Length);
                        KeyStr.Insert(0, CLSGlobals.ClSoundsLautstaerke[Zelle2].ToString());
                        WritePPString(Bereich, Zeile, KeyStr, CLSGlobals.Klang_Dateiname.ToString());
                        Zelle1++;
                        Zelle2++;
                    } while (Zelle2 < CLIFES_GLOBALS.CLSKLANGDATEIEN);
                }
                // As in Gen_Datei, only a failed RR write sets this flag.
                if (KlangDateiFehler)
                {
                    // Klangdatei wurde nicht gefunden
                    MessageBox.Show(
                        CLIFES_TEXTE.MessageBoxTexte2[BGlobals.User_Language - 1,1],
                        CLIFES_TEXTE.ProjektTexte[BGlobals.User_Language - 1,0],
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Asterisk,
                        MessageBoxDefaultButton.Button1);
                    return;
                }
                if (Klang_Laden)
                {
                    // Farben_Init runs only when CLS_Darstellung_Dialog exists. The load handler
                    // and theme button handler of CLS_Ablauf_Dialog are called directly with a
                    // null sender so that the dialog picks up the new values.
                    CLSGlobals.Gestalten = true;
                    if (FormPrj1.TheaterGlobals.CLS_Darstellung_Dialog != null)
                    {
                        FormPrj1.TheaterGlobals.CLS_Darstellung_Dialog.Farben_Init(true, false);
                    }
                    FormPrj1.TheaterGlobals.CLS_Ablauf_Dialog.LoadHandler(null, EventArgs.Empty);
                    FormPrj1.TheaterGlobals.CLS_Ablauf_Dialog.KlangthemaRadioButton_Click(null, EventArgs.Empty);
                    BGlobals.FormPanel.Cursor = Cursors.Arrow;
                    // Gen_Dateiname zum Test auf Änderung schaffen
                    CLSGlobals.Gen_Dateiname.Remove(0, CLSGlobals.Gen_Dateiname.Length);
                    CLSGlobals.Gen_Dateiname.Insert(0, CLSGlobals.Klang_Dateiname.ToString());
                    // Same follow-up flags as after a .Gen load.
                    CLSGlobals.Ausgabezwang = true;
                    CLSGlobals.HzGenNull = CLSGlobals.GenNull = true;
                    CLSGlobals.ColorLIFESound.CLifeS.Gestalten_Neu = 255;
                }
                StatusBarText_Init();
            }
            catch (Exception ex)
            {
                BPrj.Ausnahmeprotokollierung(ex, true);
            }
            finally
            {
                BPrj.ThreadSynchroEnde();
            }
        }

        /// <summary>
        /// Loads or saves the user palette ZPalAnwender through a file dialog. Keys FW0, FW1 … map
        /// to entries 0, 3, 4 … as in Paletten_Array_Init, and values are stored as BGR integers
        /// without alpha. On load, a missing key or a value above 0xFFFFFF leaves that entry
        /// unchanged and ends with the faulty-palette message. On save, a failed write stops the
        /// loop and shows the other message.
        /// </summary>
        public void Pal_Datei(bool Pal_Laden, ref bool PalDateiFehler)
        {
            try
            {
                PalDateiFehler = false;
                if (CLSGlobals.Pal_Dateiname.Length == 0)
                {
                    // An empty path is seeded with the program folder so the dialog's start
                    // directory can be taken from it.
                    CLSGlobals.Pal_Dateiname.Insert(0, CLSGlobals.ProgOrdnerpfad);
                }
                if (Pal_Laden)
                {
                    OpenFileDialog Pal = new OpenFileDialog();
                    Pal.InitialDirectory = Path.GetDirectoryName(CLSGlobals.Pal_Dateiname.ToString());
                    Pal.Filter = "Farbpalette (*.PAL)|*.PAL";
                    if (Pal.ShowDialog() != DialogResult.OK)
                    {
                        PalDateiFehler = true;
                        return;
                    }
                    CLSGlobals.Pal_Dateiname.Remove(0, CLSGlobals.Pal_Dateiname.Length);
                    CLSGlobals.Pal_Dateiname.Insert(0, Pal.FileName);
                }
                else
                {
                    // es soll gepeichert werden: FilDialog zur Dateinamenfestlegung starten
                    SaveFileDialog Pal = new SaveFileDialog();
                    Pal.InitialDirectory = Path.GetDirectoryName(CLSGlobals.Pal_Dateiname.ToString());
                    Pal.AddExtension = true;
                    Pal.Filter = "Farbpalette (*.PAL)|*.PAL";
                    if (Pal.ShowDialog() != DialogResult.OK)
                    {
                        PalDateiFehler = true;
                        return;
                    }
                    CLSGlobals.Pal_Dateiname.Remove(0, CLSGlobals.Pal_Dateiname.Length);
                    CLSGlobals.Pal_Dateiname.Insert(0, Pal.FileName);
                    FileStream datei;
                    datei = File.Create(Pal.FileName);
                    datei.Close();
                }
                CLSGlobals.Pal_Dateititel.Remove(0, CLSGlobals.Pal_Dateititel.Length);
                // The title shown is the full path with the program folder text removed, so the
                // program folder plus \Pal\a.pal shows as \Pal\a.pal.
                CLSGlobals.Pal_Dateititel.Insert(0, CLSGlobals.Pal_Dateiname.ToString());
                CLSGlobals.Pal_Dateititel.Replace(CLSGlobals.ProgOrdnerpfad, "");
                ALMEZO_THEATER FormPrj1 = CLSGlobals.ColorLIFESound.MdiParent as ALMEZO_THEATER;
                // This needs CLS_Darstellung_Dialog to exist; otherwise the access throws and is
                // logged before any colour is read or written.
                FormPrj1.TheaterGlobals.CLS_Darstellung_Dialog.Palette_Label.Text
                    = CLSGlobals.Pal_Dateititel.ToString();
                int Zelle1 = 0;
                int Zelle2 = 0;
                bool DateiOK = true;
                int KeyInt;
                string KeyString;
                StringBuilder KeyStr = new StringBuilder(102);
                do
                {
                    KeyString = "FW" + Zelle2.ToString();
                    if (Pal_Laden)
                    {
                        // -5 is the default that marks a missing key. Values above 0xFFFFFF do not
                        // fit 24-bit BGR and are treated as faulty.
                        KeyInt = GetPPInt(
                            "Color LIFE",
                            KeyString,
                            -5,
                            CLSGlobals.Pal_Dateiname.ToString());
                        if (KeyInt > 0xFFFFFF || KeyInt == -5)
                        {
                            DateiOK = false;
                        }
                        else
                        {
                            Farbwert_Format_Umwandlung(ref KeyInt, false);
                            CLSGlobals.ZPalAnwender[Zelle1]
                                = System.Drawing.Color.FromArgb(KeyInt);
                        }
                    }
                    else
                    {
                        // Datei schreiben
                        KeyInt = CLSGlobals.ZPalAnwender[Zelle1].ToArgb();
                        // ToArgb includes alpha. The conversion swaps red and blue and masks to 24
                        // bits, so 0xFF112233 is stored as 0x332211.
                        Farbwert_Format_Umwandlung(ref KeyInt, true);
                        KeyStr.Remove(0, KeyStr.Length);
                        KeyStr.Insert(0, KeyInt.ToString());
                        // A failed write sets PalDateiFehler, which also ends the loop.
                        if (!WritePPString(
                                "Color LIFE",
                                KeyString,
                                KeyStr,
                                CLSGlobals.Pal_Dateiname.ToString()))
                        {
                            PalDateiFehler = true;
                        }
                    }
                    // Same entry mapping as the palette folder: after entry 0 comes entry 3.
                    if (Zelle2 == 0)
                    {
                        Zelle1 = 3;
                    }
                    else
                    {
                        Zelle1++;
                    }
                    Zelle2++;
                } while (!(Zelle1 >= CLIFES_GLOBALS.ZELLENFARBEN) && !(PalDateiFehler));
                if (PalDateiFehler)
                {
                    // Farbpalette wurde nicht gefunden
                    MessageBox.Show(
                        CLIFES_TEXTE.MessageBoxTexte[BGlobals.User_Language - 1,6],
                        CLIFES_TEXTE.ProjektTexte[BGlobals.User_Language - 1,0],
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Asterisk,
                        MessageBoxDefaultButton.Button1);
                }
                else if (!(DateiOK))
                {
                    // Farbpalette fehlerhaft wurde eingelesen
                    MessageBox.Show(
                        CLIFES_TEXTE.MessageBoxTexte[BGlobals.User_Language - 1,7],
                        CLIFES_TEXTE.ProjektTexte[BGlobals.User_Language - 1,0],
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Asterisk,
                        MessageBoxDefaultButton.Button1);
                }
            }
            catch (Exception ex)
            {
                BPrj.Ausnahmeprotokollierung(ex, true);
            }
        }

        /// <summary>
        /// Minimal INI reader. It finds [ApplicationName], limits the key search to the text up to
        /// the next [, and copies the value after KeyName plus one more character (normally =) up
        /// to the line end or Buffersize characters. It returns the length of what it put into
        /// KeyString. A null Filename reuses the text cached in Datei_Buffer; a missing section or
        /// key, an empty buffer, a missing file or any other exception gives DefString. With
        /// RR1=Leben3 Neue3 under [Color LIFE], key RR1 yields Leben3 Neue3 and returns 12.
        /// </summary>
        private int GetPPString(
            string ApplicationName,
            string KeyName,
            string DefString,
            StringBuilder KeyString,
            int Buffersize,
            string Filename)
        {
            // liefert die Länge des gelesenen Strings
// originäres API: GetPrivateProfileString, nur wenn die Aktion auf Maschinen mit Win32 gerichtet ist
            StreamReader IniDat = null;
            int Platz = 0;
            int Keyplatz = 0;
            bool FoundApplic;
            bool FoundKey;
            int Zahl;
            int Abschnittsende = 0;
            try
            {
                if (Filename != null)
                {
                    // The whole file is read and cached, replacing the previous buffer.
                    IniDat = new StreamReader(Filename);
                    Datei_Buffer = IniDat.ReadToEnd();
                }
                if (Datei_Buffer == null || Datei_Buffer == string.Empty)
                {
                    throw new NullReferenceException("Datei_Buffer in GetPPString");
                }
                FoundApplic = false;
                FoundKey = false;
                Platz = Datei_Buffer.IndexOf("[" + ApplicationName + "]");
                if (Platz >= 0)
                {
                    FoundApplic = true;
                }
                if (FoundApplic)
                {
                    // The section ends at the next [ after the header; without one the search runs
                    // to the end of the text.
                    Abschnittsende = Datei_Buffer.IndexOf("[", Platz + 1);
                    if (Abschnittsende > Platz)
                    {
                        // Keys are found as plain substrings within the section, and the first
                        // occurrence wins.
                        Keyplatz = Datei_Buffer.IndexOf(KeyName, Platz, Abschnittsende - Platz);
                    }
                    else
                    {
                        Keyplatz = Datei_Buffer.IndexOf(KeyName, Platz);
                    }
                    // A key cannot sit at position 0 because the section header comes before it,
                    // so a value above 0 means found.
                    if (Keyplatz > 0)
                    {
                        FoundKey = true;
                    }
                }
                KeyString.Remove(0, KeyString.Length);
                if (FoundApplic && FoundKey != false)
                {
                    // Skips the key name and one separator character to reach the value.
                    Keyplatz = Keyplatz + KeyName.Length + 1;
                    for (Zahl = 0; Zahl < Buffersize; Zahl++, Keyplatz++)
                    {
                        if (Keyplatz >= Datei_Buffer.Length
                            || Datei_Buffer[Keyplatz] == '\n'
                            || Datei_Buffer[Keyplatz] == '\r')
                        {
                            break;
                        }
                        // Characters are appended one at a time up to Buffersize, so a longer
                        // value is cut; GetPPInt passes 20.
                        KeyString.Insert(Zahl, Datei_Buffer[Keyplatz].ToString());
                    }
                }
                else
                {
                    KeyString.Insert(0, DefString);
                }
                return KeyString.Length;
            }
            catch
            {
                KeyString.Remove(0, KeyString.Length);
                KeyString.Insert(0, DefString);
                return DefString.Length;
            }
            finally
            {
                // The reader is closed on every path, including the thrown empty-buffer case.
                if (IniDat != null)
                {
                    IniDat.Close();
                    IniDat = null;
                }
            }
        }

        /// <summary>
        /// Reads an integer through GetPPString. The sentinel default tells a missing key apart
        /// from a stored value. The value is limited to 20 characters, and text that is not
        /// a number returns DefRetVal.
        /// </summary>
        private int GetPPInt(
            string ApplicationName,
            string KeyName,
            int DefRetVal,
            string Filename)
        {
            string IntStringDef = "IntDef:85609tz8hr";
// originäres API: GetPrivateProfileInt, nur wenn die Aktion auf Maschinen mit Win32 gerichtet ist
            StringBuilder defaultBuf = new StringBuilder(102);
            try
            {
                // Filename may be null here, in which case the text cached by the last file read
                // is searched; Paletten_Array_Init relies on this.
                GetPPString(
                    ApplicationName,
                    KeyName,
                    IntStringDef,
                    defaultBuf,
                    20,
                    Filename);
                // Surrounding spaces are trimmed before conversion. A value beyond the int range
                // throws OverflowException, which the catch also turns into DefRetVal.
                if (defaultBuf.ToString() == IntStringDef)
                {
                    return DefRetVal;
                }
                else
                {
                    // läßt den Scanner ohne ex prima scanen
                    return Convert.ToInt32(defaultBuf.ToString().Trim());
                }
            }
            catch
            {
                return DefRetVal;
            }
        }

        /// <summary>
        /// Minimal INI writer. It reads the whole file, then replaces the value of an existing key,
        /// inserts a new key line into an existing section, or appends a new section with the key
        /// at the end, and writes the whole text back. It returns true when the write-back
        /// succeeded. The file is opened for reading first; the save paths create it with
        /// File.Create beforehand.
        /// </summary>
        private bool WritePPString(string ApplicationName, string KeyName, StringBuilder KeyString, string Filename)
        // originäres API: WritePrivateProfileString, nur wenn die Aktion auf Maschinen mit Win32 gerichtet ist
        {
            StreamReader IniDat = null;
            StreamWriter IniDatWr = null;
            int Platz = 0;
            int Abschnittsende = 0;
            int Platz2 = 0;
            bool fApplicFound = false;
            bool fKeyFound = false;
            string anstring = "[" + ApplicationName + "]";
            string Temp;
            int Eigengröße;
            int Ablauf;
            bool retVal;
            // New key line with a leading line break; RR1 and Leben3 give a newline followed by
            // RR1=Leben3.
            Temp = Environment.NewLine + KeyName + "=" + KeyString;
            try
            {
                //   suche auf Application und Key - Earmarks
                //   (Datei_Buffer passt sich komplett an die jeweils geöffnete Datei an).
                IniDat = new StreamReader(Filename);
                // Dateipuffer is a field, so the text stays in memory until the next read replaces
                // it.
                Dateipuffer = IniDat.ReadToEnd();
                if (Dateipuffer == null)
                {
                    throw new NullReferenceException();
                }
                Platz = Dateipuffer.IndexOf(anstring);
                if (Platz >= 0)
                {
                    fApplicFound = true;
                }
                if (fApplicFound)
                {
                    // The section end and key search follow the same rules as in GetPPString, so
                    // reader and writer agree on which occurrence is the key.
                    Abschnittsende = Dateipuffer.IndexOf("[", Platz + 1);
                    if (Abschnittsende > Platz)
                    {
                        Platz2 = Dateipuffer.IndexOf(KeyName, Platz, Abschnittsende - Platz);
                    }
                    else
                    {
                        Platz2 = Dateipuffer.IndexOf(KeyName, Platz);
                    }
                    if (Platz2 > 0)
                    {
                        fKeyFound = true;
                    }
                }
                // Platz2 becomes the insert or replace position: right after key= for an existing
                // key, one character before the next section header for a new key in a section
                // that has a successor, and the end of the text otherwise.
                if (fApplicFound && fKeyFound != false)
                {
                    // ok: beide Label sind eingestellt
                    Platz2 = Platz2 + KeyName.Length + 1;
                }
                else if (fApplicFound && !fKeyFound)
                {
                    // Application gefunden, Key nicht gefunden
                    if (Abschnittsende > Platz)
                    {
                        // wenigstens eine Kommentarklammer ist angeführt
                        Platz2 = Abschnittsende - 1;
                    }
                    else
                    {
                        // Programmtabelle am Dateiende - Eintrag wird sofort an Dateiende plaziert
                        Platz2 = Dateipuffer.Length;
                    }
                }
                else
                {
                    // weder Application noch Key eingestellt
                    Platz2 = Dateipuffer.Length;
                }
            }
            catch
            {
            }
            finally
            {
                if (IniDat != null)
                {
                    IniDat.Close();
                    IniDat = null;
                }
            }
            // ++++++ Ini-Datei - Buffer neu formen und an die Ini-Datei wieder zurückschreiben
            try
            {
                // Builds the new text for the three cases: a new section with the key at the end,
                // a new key in the section, or a replaced value.
                if (!(fApplicFound))
                {
                    // Application als neu aufzunehmend messen, Key anhängen und Buffer aktualisieren
                    Dateipuffer = Dateipuffer.Insert(Platz2, Environment.NewLine + anstring + Temp);
                }
                else if (!(fKeyFound))
                {
                    // Key als neu aufzunehmend aufnehmen
                    Dateipuffer = Dateipuffer.Insert(Platz2, Temp);
                }
                else
                {
                    // Key soll ersetzt werden
                    // Argument Platz2 liefert die Startposition einer \n - Klammer,
                    Eigengröße = 0;
                    // Measures the old value up to the line end so exactly that span is replaced:
                    // RR1=old followed by a line break, with new text Leben3, becomes RR1=Leben3
                    // with the line break kept.
                    Ablauf = Platz2;
                    while (!(Ablauf == Dateipuffer.Length)
                        && !(Dateipuffer[Ablauf] == '\r')
                        && !(Dateipuffer[Ablauf] == '\n'))
                    {
                        Ablauf += 1;
                        Eigengröße += 1;
                    }
                    Dateipuffer = Dateipuffer.Remove(Platz2, Eigengröße).Insert(Platz2, KeyString.ToString());
                }
                // A StreamWriter opened on a path overwrites the file, so the whole buffer
                // replaces its content.
                IniDatWr = new StreamWriter(Filename);
                IniDatWr.Write(Dateipuffer);
                retVal = true;
                // The finally closes the writer after the return, which flushes the text to the
                // file.
                return retVal;
            }
            catch
            {
                // Any exception while building or writing the text returns false.
                retVal = false;
            }
            finally
            {
                if (IniDatWr != null)
                {
                    IniDatWr.Close();
                    IniDatWr = null;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Swaps the red and blue bytes of a 24-bit colour. BGR to RGB (false) also sets alpha to
        /// 0xFF, so 0x0000FF becomes 0xFFFF0000 for Color.FromArgb. RGB to BGR (true) drops alpha,
        /// so 0xFF112233 becomes 0x332211 for storage.
        /// </summary>
        public void Farbwert_Format_Umwandlung(ref int Farbwert, bool RGBzuBGR)
        // RGBzuBGR = False:   BGR zu RGB
        {
            int bit1;
            int bit2;
            int bit3;
            if (RGBzuBGR)
            {
                bit1 = (Farbwert & 0xFF0000) >> 16;
                bit2 = (Farbwert & 0xFF00);
                bit3 = (Farbwert & 0xFF) << 16;
                Farbwert = bit3 | bit2 | bit1;
                Farbwert = Farbwert & 0xFFFFFF;
            }
            else
            {
                bit1 = (Farbwert & 0xFF) << 16;
                bit2 = (Farbwert & 0xFF00);
                bit3 = (Farbwert & 0xFF0000) >> 16;
                Farbwert = bit1 | bit2 | bit3;
                // unchecked is needed because 0xFF000000 is above int.MaxValue as a constant.
                Farbwert = Farbwert | unchecked((int)0xFF000000);
            }
        }

        /// <summary>
        /// Averages the two colours channel by channel, alpha included, with integer division, so
        /// 200 and 101 give 150.
        /// </summary>
        public Color Color_Add(System.Drawing.Color Color1, System.Drawing.Color Color2)
        // mischt zwei Farben, AlphaKanal wird auch gemischt.
        {
            // ergibt Wert im Bereich von 0x00 bis 0xFF
            int A8 = ((Color1.A + Color2.A) / 2) << 24;
            int R8 = ((Color1.R + Color2.R) / 2) << 16;
            int G8 = ((Color1.G + Color2.G) / 2) << 8;
            int B8 = ((Color1.B + Color2.B) / 2);
            // An alpha shifted into bit 31 can make the int negative; FromArgb(int) reads it as 32
            // ARGB bits.
            int MischCol = A8 | R8 | G8 | B8;
            return System.Drawing.Color.FromArgb(MischCol);
        }

        /// <summary>
        /// Scales R, G and B by Faktor and keeps alpha. The cast truncates, so 101 × 0.5 = 50.5
        /// gives 50, and each channel is masked to 8 bits.
        /// </summary>
        public Color Color_RGBMul(System.Drawing.Color Color1, float Faktor)
        // multipliziert eine Farbe mit dem Faktor, AlphaKanal wird freigestellt.
        {
            // ergibt Wert im Bereich von 0x00 bis 0xFF
            int A8 = Color1.A << 24;
            int R8 = Color1.R;
            int G8 = Color1.G;
            int B8 = Color1.B;
            R8 = ((int)(R8 * Faktor) << 16) & 0xFF0000;
            G8 = ((int)(G8 * Faktor) << 8) & 0xFF00;
            B8 = (int)(B8 * Faktor) & 0xFF;
            int MulCol = A8 | R8 | G8 | B8;
            return System.Drawing.Color.FromArgb(MulCol);
        }

        /// <summary>
        /// Divides R, G and B by Divisor and keeps alpha. A divisor of 0 returns the colour
        /// unchanged, and 255 / 2 = 127.5 truncates to 127.
        /// </summary>
        public Color Color_RGBDiv(System.Drawing.Color Color1, float Divisor)
        // dividiert eine Farbe durch den Divisor, AlphaKanal wird freigestellt.
        {
            if(Divisor == 0.0f)
            {
                return Color1;
            }
            // ergibt Wert im Bereich von 0x00 bis 0xFF
            int A8 = Color1.A << 24;
            int R8 = Color1.R;
            int G8 = Color1.G;
            int B8 = Color1.B;
            R8 = ((int)(R8 / Divisor) << 16) & 0xFF0000;
            G8 = ((int)(G8 / Divisor) << 8) & 0xFF00;
            B8 = (int)((B8 / Divisor)) & 0xFF;
            int DivCol = A8 | R8 | G8 | B8;
            return System.Drawing.Color.FromArgb(DivCol);
        }

        /// <summary>
        /// Scales only alpha, so 200 × 0.5 gives 100; R, G and B pass through unchanged.
        /// </summary>
        public Color Color_AMul(System.Drawing.Color Color1, float Faktor)
        // multipliziert den AlphaKanal einer Farbe mit dem Faktor.
        {
            // ergibt Wert im Bereich von 0x00 bis 0xFF
            int A8 = (int)(Color1.A * Faktor) << 24;
            int R8 = Color1.R << 16;
            int G8 = Color1.G << 8;
            int B8 = Color1.B;
            int MulCol = A8 | R8 | G8 | B8;
            return System.Drawing.Color.FromArgb(MulCol);
        }

        /// <summary>
        /// Divides only alpha, so 255 / 3 gives 85; a divisor of 0 returns the colour unchanged.
        /// </summary>
        public Color Color_ADiv(System.Drawing.Color Color1, float Divisor)
        // dividiert den AlphaKanal einer Farbe durch den Divisor.
        {
            if (Divisor == 0.0f)
            {
                return Color1;
            }
            // ergibt Wert im Bereich von 0x00 bis 0xFF
            int A8 = (int)(Color1.A / Divisor) << 24;
            int R8 = Color1.R << 16;
            int G8 = Color1.G << 8;
            int B8 = Color1.B;
            int DivCol = A8 | R8 | G8 | B8;
            return System.Drawing.Color.FromArgb(DivCol);
        }
    }
}
