using System;
using System.Drawing;
using System.Drawing.Imaging;

using zenraTra;
using static zenraTra.BASIS_GLOBALS;

namespace CLS {
    /// <summary>
    /// Klangausgabe von Lebensformen.
    /// </summary>
    [CLSCompliant(true)]
    public partial class KLANGAUSGABE {
        /// <summary>
        /// Deklaration eines Objekts mit den allgemeinen Grundwerten.
        /// </summary>
        BASIS_GLOBALS BGlobals;

        /// <summary>
        /// Deklaration eines Objekts mit den allgemeinen Grundwerten.
        /// </summary>
        CLIFES_GLOBALS CLSGlobals;

        /// <summary>
        /// Deklaration des Zugriffs auf die Klassen-Variablen der Klasse <see cref="CLIFES"/>.
        /// </summary>
        public CLIFES CLifeS_KLANGAUSG;

        /// <summary>
        /// X-Y-Z-Koordinaten des Ortes, wo der Klang ausgegeben wird.
        /// </summary>
        public Point3D SoundPos;

        /// <summary>
        /// X-Y-Z-Koordinaten des Ortes kurz vor dem Ausgabeort.
        /// </summary>
        public Point3D SoundPos_alt;

        /// <summary>
        /// X-Y-Z-Koordinaten des Ortes, wo der Klang empfangen wird.
        /// </summary>
        public Point3D ZuhoererPos;

        /// <summary>
        /// X-Y-Z-Koordinaten des Ortes kurz vor dem Empfangsort.
        /// </summary>
        public Point3D ZuhoererPos_alt;

        /// <summary>
        /// Die aktuellen X-Y-Z-Koordinaten des Ausgabeortes, nicht in der Pixelebene.
        /// </summary>
        PointF3D Klangpos;

        /// <summary>
        /// Hilfsvariablen: das erste Pixel der letzten Zeile, horizontal für 'links_rechts_pos'.
        /// </summary>
        PointF3D HzKlangpos;

        /// <summary>
        /// Hilfsvariablen: das letzte Pixel der ersten Zeile, horizontal für 'innen_aussen_pos'.
        /// </summary>
        PointF3D HzKlangpos2;

        /// <summary>
        /// Hilfsvariablen: das letzte Pixel der letzten Zeile, horizontal für 'innen_aussen_pos'.
        /// </summary>
        PointF3D HzKlangpos3;

        /// <summary>
        /// Der Matrixindex, an dem die Ausgabe des Klangs startet.
        /// </summary>
        int MatrixXIndex;

        /// <summary>
        /// Hilfsvariable des Matrixindex, an dem die Ausgabe des Klangs startet.
        /// </summary>
        int HzMatrixXIndex;

        /// <summary>
        /// Tiefe für 3D-Sound.
        /// </summary>
        Point Tiefe;

        /// <summary>
        /// Anzahl der abgespielten Klangdateien.
        /// </summary>
        int ClSounds_ist;

        /// <summary>
        /// Anzahl der abgespielten Klangdateien im Klangthema.
        /// </summary>
        int ClKlangthema_ist;

        /// <summary>
        /// Anzahl der zu überfahrenden Spalten.
        /// </summary>
        int SpaltenAnz;

        /// <summary>
        /// Hilfsvariable der Anzahl der zu überfahrenden Spalten.
        /// </summary>
        int HzSpaltenAnz;

        /// <summary>
        /// Anzahl der zu überfahrenden Zeilen.
        /// </summary>
        int ZeilenAnz;

        /// <summary>
        /// Hilfsvariable der Anzahl der zu überfahrenden Zeilen.
        /// </summary>
        int HzZeilenAnz;

        /// <summary>
        /// Anzahl der pro Dimension zu überfahrenden Spalten für <see cref="innen_aussen_pos(bool, ref bool)"/>.
        /// </summary>
        int Spaltenanzahl;

        /// <summary>
        /// Anzahl der pro Dimension zu überfahrenden Zeilen für <see cref="innen_aussen_pos(bool, ref bool)"/>.
        /// </summary>
        int Zeilenanzahl;

        /// <summary>
        /// Anzahl der pro Dimension zu überfahrenden Spalten für <see cref="innen_aussen_pos(bool, ref bool)"/>.
        /// </summary>
        int i_a_SpaltenAnz;

        /// <summary>
        /// Anzahl der pro Dimension zu überfahrenden Zeilen für <see cref="innen_aussen_pos(bool, ref bool)"/>.
        /// </summary>
        int i_a_ZeilenAnz;

        /// <summary>
        /// Überfahrrichtung: der Klang beginnt bei 'false' rechts, bei 'true' links, wirkt aber nur bei 'ClKlangmodus==4 || 5'.
        /// </summary>
        bool links_rechts;

        /// <summary>
        /// Start: der Klang bei 'true' beginnt von unten ausgegeben zu werden.
        /// </summary>
        bool oben_unten;

        /// <summary>
        /// Klangposition wurde neu gestartet, d.h. das 'Klangteil' wurde neu von der aktuellen Grafik gelesen.
        /// </summary>
        bool Klangpos_Init;

        /// <summary>
        /// X-Klangpositions-Richtung wurde neu gestartet.
        /// </summary>
        bool l_r_pos_Init;

        /// <summary>
        /// Y-Klangpositions-Richtung wurde neu gestartet.
        /// </summary>
        bool u_o_pos_Init;

        /// <summary>
        /// Ecke der Fenstergrafik bei der X-Y-Klangpositions-Richtung neu gestartet wurde: 1 Unten links, 2 Unten rechts, 3 Oben rechts, 4 Oben links.
        /// </summary>
        int Eckpunkt;

        /// <summary>
        /// Zelldimensionen (rsp. die Bildschirmauflösung der Zelle) in Pixel ist im Dezimalen Klangmodus 1 oder in einem Zellenmuster 2.
        /// </summary>
        int Zelldvar;

        /// <summary>
        /// Zelldimensionen (rsp. die Bildschirmauflösung der Zelle) auf Klangsektoren (8 bit resp. 0-255) auf der Z-Ebene entsprechend der aktuellen Fenstergrafik umgerechnet, d.h., jedes Zellteil entspricht einer verschiedene Position auf der Z-Ebene; uninterssant bei fraktalen Mustern.
        /// </summary>
        float Zelldpos;

        /// <summary>
        /// Zelldimensionen (rsp. die Bildschirmauflösung der Zelle) auf Klangsektoren (8 bit resp. 0-255) auf der Z-Ebene entsprechend der aktuellen Fenstergrafik umgerechnet, gibt für fraktale Muster die Zelldimensionen auf der Z-Ebene.
        /// </summary>
        float Zelldpos_Muster;

        /// <summary>
        /// Warteschleifen für die Wiederholung der Klangausgabe im Klangmodus 'Bei Klangtakt > 0'.
        /// </summary>
        int Warteschleifen;

        /// <summary>
        /// Hilfsvariable um festzustellen wann sich bei 'ClKlangtakt' ein Zeitwechsel ergibt.
        /// </summary>
        int HzClKlangtakt;

        /// <summary>
        /// Raum-Faktor auf der z-Ebene für den 3D-Klang.
        /// </summary>
        int Raumfaktor;

        /// <summary>
        /// Anzahl der Felder, die von der Zeit- 'WSInitzeit' für die Method 'Klangtakt_Wartezeit' überfahren wurden.
        /// </summary>
        int WSFelderanz;

        /// <summary>
        /// Zeit in Millisekunden, seitdem das Programm läuft - für die Klimmzählung der CL-Felder.
        /// </summary>
        int WSInitzeit;

        /// <summary>
        /// Anzahl der Felder, die in der Zeit 'WSFelderzeit' für die Method 'Klangtakt_Wartezeit' überfahren wurden.
        /// </summary>
        int WSFelderzeit;

        /// <summary>
        /// Only stores the two shared settings objects. CLifeS_KLANGAUSG is a public field that
        /// must be set before Klangausgabe runs, because nearly every method reads or writes
        /// through it.
        /// </summary>
        public KLANGAUSGABE(BASIS_GLOBALS BasisGlobals, CLIFES_GLOBALS CLifeSGlobals) {
            BGlobals = BasisGlobals;
            CLSGlobals = CLifeSGlobals;
        }

        /// <summary>
        /// Auswahl der Grafikklangmethoden.
        /// </summary>
        public void Klangausgabe() {
            // Any exception in a sweep step is logged and swallowed, so one bad cell or sound call
            // does not end the caller's loop. The step's partly updated state stays as it was when
            // the exception hit.
            try {
                // Re-initialises on a start value of 1 to 6, or whenever the chosen channel mask
                // or sound theme differs from what was last applied. Because && binds tighter than
                // ||, the range test and the change test are separate alternatives.
                if (   CLSGlobals.ClGrafikklangInit > 0 
                    && CLSGlobals.ClGrafikklangInit <= 6 
                    || (   CLSGlobals.ClSounds != ClSounds_ist 
                        || CLSGlobals.ClKlangthema != ClKlangthema_ist)) {
                        //  d.h. beim ersten Merkmalsfeld, d.h. Startwert > 0);
                    Klangausgabe_Init();
                }
                // Runs even right after a re-initialisation, so the first cell of a new sweep is
                // heard in the same call.
                Grafikklang();
                // With DS_Art at 0 all channels are stopped and ClSounds_ist is reset to 0. The
                // next call then sees ClSounds differ from ClSounds_ist, re-initialises and starts
                // the selected channels again.
                if (CLSGlobals.DS_Art == 0) { // alle Klänge ausstellen
                    // Channel numbers run from 1 to 24, not from 0. The counter is raised before
                    // use, so channels 1 to 24 are stopped.
                    int i = 0; // Klang Kanal Nummer 1
                    do {
                        i += 1;
                        CLSGlobals.DSound.Stop_Sound(i);
                    } while (i < CLIFES_GLOBALS.CLSKLANGDATEIEN); // es können max. 24 Klänge gleichzeitig stattfinden, jeder unsichtbarem Kolonie wird ein Klang zugewiesen
                    // Stopping sound output also ends the sweep, so Grafikklangposition stops
                    // advancing until ClKlangausgabe is set again elsewhere.
                    ClSounds_ist = 0;
                    CLifeS_KLANGAUSG.ClKlangausgabe = false;
                }
            } catch (Exception ex) {
                // The second argument is passed through as it stands; what it changes in the
                // logging is decided by Ausnahmeprotokollierung.
                BGlobals.BPrj.Ausnahmeprotokollierung(ex, true);
            }
        }

        /// <summary>
        /// Initialisiert die Klangausgabe.
        /// </summary>
        public void Klangausgabe_Init() {
            // Same growth formula as Warteschleifen. Depth 5 gives 5*(0.5+1)=7.5, truncated to 7;
            // depth 10 gives 20; depth 0 gives 0. A factor of 0 shrinks the sound room to zero
            // size.
            Raumfaktor = (int)(CLSGlobals.ClKlangtiefe * (float)(CLSGlobals.ClKlangtiefe / 10.0 + 1));

            // The room is the panel's client area scaled by Raumfaktor. With 960*768 and a factor
            // of 7 it becomes 6720*5376.
            Rectangle FensterPanelGr = BGlobals.FormPanel.ClientRectangle;
            FensterPanelGr.Width *= Raumfaktor;
            FensterPanelGr.Height *= Raumfaktor;

            // The room depth follows the scaled bottom edge but is at least 255, so the 0 to 255
            // colour depth always fits. With a factor of 0 it stays at the unscaled bottom, which
            // is 0 for a zero-size rectangle.
            Tiefe.Y = FensterPanelGr.Bottom;
            if (Raumfaktor != 0 && Tiefe.Y < 255) {
                Tiefe.Y = 255;
            }

            // Source and listener both start at the room centre. Since they share a position, any
            // initial offset between them is zero.
            ZuhoererPos.X = SoundPos.X = (FensterPanelGr.Right - FensterPanelGr.Left) / 2;
            ZuhoererPos.Y = SoundPos.Y = (FensterPanelGr.Bottom - FensterPanelGr.Top) / 2;
            ZuhoererPos.Z = SoundPos.Z = Tiefe.Y / 2;

            // In Grafikmodus IDD_BEIDE_MODI only the left half of the window is used. The start X
            // is halved again, and the width handed to DirectSound is halved as well.
            if (CLSGlobals.Grafikmodus == CLIFES_GLOBALS.IDD_BEIDE_MODI) {
                ZuhoererPos.X = SoundPos.X = SoundPos.X / 2;

                FensterPanelGr.Width /= 2;  // linke Seite des schachbrettartigem Fensters
            }

            // Sets the previous positions equal to the start, so the first velocity computed after
            // initialisation is zero.
            SoundPos_alt = ZuhoererPos_alt = SoundPos;

            Point3D SoundVelocity = new Point3D(0, 0, 0);

            // A theme change counts as a fresh start. Clearing ClSounds_ist makes the loop below
            // treat every selected channel as newly switched on.
            if (CLSGlobals.ClKlangthema != ClKlangthema_ist) {
                ClSounds_ist = 0;
                ClKlangthema_ist = CLSGlobals.ClKlangthema;
            }

            // Bit n of each mask belongs to channel n+1. A channel is started only on a 0-to-1
            // change and stopped only on a 1-to-0 change, so channels that keep playing are not
            // restarted.
            int OldStatus_DS = ClSounds_ist; // Klänge, die vorher klangen
            int NeuStatus_DS = CLSGlobals.ClSounds; // Klänge, die jetzt klingen müssen
            int i = 0;
            do {
                i += 1;
                if ((NeuStatus_DS & 0x1) != 0 && (OldStatus_DS & 0x1) == 0) {
                    CLSGlobals.DSound.Sound_Play(i, true, false, false, SoundPos, SoundVelocity);
                }
                // Volume is set for every channel whether on or off, from ClSoundsLautstaerke
                // indexed at zero, so that array needs at least 24 entries.
                CLSGlobals.DSound.Klangstaerke(CLIFES_GLOBALS.CLSKLANGDATEIEN, i, i, CLSGlobals.ClSoundsLautstaerke[i - 1]);
                if ((NeuStatus_DS & 0x1) == 0 && (OldStatus_DS & 0x1) != 0) {
                    CLSGlobals.DSound.Stop_Sound(i);
                }
                NeuStatus_DS = NeuStatus_DS >> 1;
                OldStatus_DS = OldStatus_DS >> 1;
            } while (i < CLIFES_GLOBALS.CLSKLANGDATEIEN);

            // Must be stored only after the loop, because the loop compares against the old mask.
            ClSounds_ist = CLSGlobals.ClSounds;

            // The 3D buffers and the listener are given the room already scaled, and halved in
            // Grafikmodus IDD_BEIDE_MODI, so that positions set later in Grafikklang fall inside it.
            CLSGlobals.DSound.Set3DBuffer(true, FensterPanelGr,
                                      Tiefe,
                                      CLSGlobals.DSound.RefDS3DBuffer,
                                      CLSGlobals.DSound.Backbuffer_Datei,
                                      CLSGlobals.DSound.RefDS3DBackbuffer);
            CLSGlobals.DSound.Set3DListener(FensterPanelGr, 2, Tiefe);

            Point3D ListVelocity = new Point3D(0, 0, 0);
            // Orientation vectors kept fixed: front along +Z, top along +Y. Grafikklang passes the
            // same pair.
            Point3D Ohrenposition = new Point3D(0, 0, 1);
            Point3D Augenposition = new Point3D(0, 1, 0);

            CLSGlobals.DSound.Direct3D_Listener(4, Point.Empty, 0, ZuhoererPos, ListVelocity, Ohrenposition, Augenposition);
            // Tells the caller that positions were reset.
            CLifeS_KLANGAUSG.Neue_Positionen = true;
        }

        /// <summary>
        /// Grafikklang, d.h., die Klangausgabe anhand der Grafik.
        /// </summary>
        protected void Grafikklang() {
            Point3D SoundVelocity;
            Point3D Ohrenposition = new Point3D(0, 0, 1);
            Point3D Augenposition = new Point3D(0, 1, 0);

            // Must run before the early return, so the per-second step count keeps advancing while
            // steps are skipped.
            Klangtakt_Wartezeit();
            // Skips this step only while waiting counts remain, no new start is pending, and the
            // tempo setting is unchanged. Changing ClKlangtakt takes effect on the very next call.
            if(Warteschleifen>0 && CLSGlobals.ClGrafikklangInit == 0 && HzClKlangtakt == CLSGlobals.ClKlangtakt) {
                return;
            }
            // The wait count grows faster than linearly with the tempo value. Takt 5 gives 7
            // skipped calls and takt 10 gives 20; takt 0 gives 0, so every call advances. Negative
            // takt values give a negative count.
            Warteschleifen = (int)(CLSGlobals.ClKlangtakt * (float)(CLSGlobals.ClKlangtakt / 10.0 + 1));
            HzClKlangtakt = CLSGlobals.ClKlangtakt;

            Grafikklangposition();

            // With no channel applied, the sweep still advances and draws, but no 3D position is
            // sent.
            if (ClSounds_ist != 0) {
                // Sound_Bewegung chooses what moves. When true the sound source follows the cell;
                // otherwise the listener does and the source stays where it is.
                if (CLSGlobals.Sound_Bewegung) {
                    // Cell coordinates are scaled by the same Raumfaktor as the room, so the whole
                    // grid stays inside the room given to DirectSound.
                    SoundPos.X = (int)(Klangpos.X * Raumfaktor);
                    SoundPos.Y = (int)(Klangpos.Y * Raumfaktor);
                } else {
                    ZuhoererPos.X = (int)(Klangpos.X * Raumfaktor);
                    ZuhoererPos.Y = (int)(Klangpos.Y * Raumfaktor);
                }

                // Depth 0 to 255 maps onto the room depth. With Tiefe.Y at 510, a depth of 252
                // gives 504. Without room scaling both Z values are set to 0, which gives a flat
                // sound field.
                if (Raumfaktor > 0) {
                    if (CLSGlobals.Sound_Bewegung) {
                        SoundPos.Z = (int)(Klangpos.Z * Tiefe.Y / 255F);
                    } else {
                        ZuhoererPos.Z = (int)(Klangpos.Z * Tiefe.Y / 255F);
                    }
                } else {
                    ZuhoererPos.Z = SoundPos.Z = 0;
                }

                // At the start of a sweep the previous position is set equal to the new one, so
                // the jump from the old sweep's end does not become a large velocity.
                if (CLSGlobals.ClGrafikklangInit > 0) {
                    SoundPos_alt = SoundPos;
                    ZuhoererPos_alt = ZuhoererPos;
                }

                // Velocity is the move since the last step, in room units per step and not per
                // second, so it changes with the tempo and with the cell size.
                if (CLSGlobals.Sound_Bewegung) {
                    SoundVelocity.X = SoundPos.X - SoundPos_alt.X;
                    SoundVelocity.Y = SoundPos.Y - SoundPos_alt.Y;
                    SoundVelocity.Z = SoundPos.Z - SoundPos_alt.Z;
                } else {
                    SoundVelocity.X = ZuhoererPos.X - ZuhoererPos_alt.X;
                    SoundVelocity.Y = ZuhoererPos.Y - ZuhoererPos_alt.Y;
                    SoundVelocity.Z = ZuhoererPos.Z - ZuhoererPos_alt.Z;
                }

                // Each source buffer with a set bit in ClSounds gets its own position. The loop
                // stops once no higher bits are left. RefDS3DBuffer is indexed from 0, so bit 0 is
                // buffer 0.
                if (CLSGlobals.Sound_Bewegung) {
                    int Sounds = CLSGlobals.ClSounds;
                    int i = 0;
                    do {
                        if ((Sounds & 1) != 0) {
                            CLSGlobals.DSound.Direct3D_Sound(CLSGlobals.DSound.RefDS3DBuffer[i], SoundPos, SoundVelocity);
                        }
                        Sounds = Sounds >> 1;
                        ++i;
                    } while (i < CLIFES_GLOBALS.CLSKLANGDATEIEN && Sounds != 0);
                } else {
                    // The listener gets the same fixed orientation as in Klangausgabe_Init.
                    CLSGlobals.DSound.Direct3D_Listener(4, Point.Empty, 0, ZuhoererPos, SoundVelocity, Ohrenposition, Augenposition);
                }
                CLifeS_KLANGAUSG.Neue_Positionen = true;
            }

            // Updated even when no sound was applied, so the next velocity is taken from this
            // call's positions.
            SoundPos_alt = SoundPos;
            ZuhoererPos_alt = ZuhoererPos;
        }

        
        /// <summary>
        /// Klangsignalausgabe mit Wartezeit bei ClKlangtakt > 0.
        /// </summary>
        protected void Klangtakt_Wartezeit() {
            // Counts a positive wait down to 0 and a negative one up to 0. Grafikklang only skips
            // steps while the count is positive.
            if (Warteschleifen > 0) {
                --Warteschleifen;
            } else if (Warteschleifen < 0) { // Backgroundsound: ClKlangtakt = -1
                ++Warteschleifen;
            }

            // Environment.TickCount is in milliseconds and wraps after about 24.9 days. The
            // differences below are taken with int subtraction.
            WSFelderzeit = Environment.TickCount;

            // Waiting calls are not counted as sweep steps, except when a full second has passed.
            // In that case the count still goes through so the rate is reported.
            if (Warteschleifen > 0 && WSFelderzeit - WSInitzeit < 1000) {
                return;
            }
            ++WSFelderanz;

            // About once per second the number of steps taken is published as Klangtakt, and the
            // counter restarts at 0, since the step in progress was already counted.
            if (WSFelderzeit - WSInitzeit >= 1000) {
                CLifeS_KLANGAUSG.Neuer_Klangtakt = true;
                CLifeS_KLANGAUSG.Klangtakt = WSFelderanz;
                WSInitzeit = WSFelderzeit;
                WSFelderanz = 0;
            }
        }

    }
}
