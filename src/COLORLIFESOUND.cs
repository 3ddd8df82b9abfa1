/*
 * Sets up one display window. The constructor creates the globals, the procedures, the cell field
 * object and the sound device, passing the earlier objects into the later ones. It then builds a
 * panel with docked scroll bars and wires the panel's paint, resize, mouse and scroll events and
 * the menus to those objects. Painting copies the off-screen bitmap Bild onto the panel, and
 * Groesse_Neu rebuilds that bitmap and its Graphics on every usable resize; both run inside
 * ThreadSynchroStart/ThreadSynchroEnde. The Load handler finishes initialisation, creates both
 * dialogs on the MDI parent, builds the first bitmap and starts the timer last.
 */
namespace CLS
{
    using System;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using zenraTra;
    using TheaterPrj;

    /// <summary>
    /// The display window (MDI child): it creates the globals, the helpers, the cell field and
    /// the sound device, and joins the drawing area, scroll bars, mouse and menus to them.
    /// </summary>
    [CLSCompliant(true)]
    public class COLORLIFESOUND : BASISPROJEKT
    {
        /// <summary>
        /// The four objects are created in the constructor in this order, each receiving the ones
        /// built before it.
        /// </summary>
        public BASIS_GLOBALS BGlobals;
        public CLIFES_GLOBALS CLSGlobals;
        public CLIFES_PROCS CLSProcs;
        public CLIFES CLifeS;
        /// <summary>
        /// The picture of the field, drawn through BGlobals.GDIPlus and shown by the drawing area.
        /// </summary>
        private Bitmap Bild;

        public COLORLIFESOUND(StatusBar StBar, string[] args)
        {
            BGlobals = new BASIS_GLOBALS(this);
            BGlobals.StBar = StBar;
            CLSGlobals = new CLIFES_GLOBALS(this, BGlobals);
            // Strips a trailing separator so that paths built as ProgOrdnerpfad + "\\..." (as in
            // the display dialog) get exactly one separator.
            CLSGlobals.ProgOrdnerpfad = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
            if (args.Length > 0)
            {
                // die übergebene Datei prüft Programm_Init_Kontrolle
                CLSGlobals.RRDateiname.Remove(0, CLSGlobals.RRDateiname.Length);
                // Empties the existing name and inserts args[0] at position 0; any further
                // arguments are ignored.
                CLSGlobals.RRDateiname.Insert(0, args[0]);
            }
            CLSGlobals.DSound = new DIRECTSOUND();
            CLSProcs = new CLIFES_PROCS(BGlobals, CLSGlobals);
            CLifeS = new CLIFES(BGlobals, CLSGlobals, CLSProcs);
            // User_Language counts from 1, hence the - 1. A test version takes its title from slot
            // 3 instead of slot 0.
            Text = CLIFES_TEXTE.ProjektTexte[BGlobals.User_Language - 1, BGlobals.TESTVERSION ? 3 : 0];

            BGlobals.FormPanel = new Panel();
            BGlobals.FormPanel.Dock = DockStyle.Fill;
            BGlobals.VSProps = new VScrollBar();
            BGlobals.VSProps.Dock = DockStyle.Right;
            BGlobals.HSProps = new HScrollBar();
            BGlobals.HSProps.Dock = DockStyle.Bottom;
            // ein Klick auf die Leiste bewegt um FensterGr (Rollbalken), der Wert folgt MatrAusgNp
            BGlobals.VSProps.LargeChange = BGlobals.HSProps.LargeChange = 1;
            // die Rollbalken liegen in der Zeichenfläche, so ändert ihr Ein- und Ausblenden nicht deren Größe
            Controls.Add(BGlobals.FormPanel);
            // Both bars are children of the panel rather than the form, which is what the comment
            // above relies on.
            BGlobals.FormPanel.Controls.Add(BGlobals.VSProps);
            BGlobals.FormPanel.Controls.Add(BGlobals.HSProps);
            Menue_Init();

            BGlobals.FormPanel.Paint += delegate(object sender, PaintEventArgs e)
            {
                // Shares the synchronisation bracket with Groesse_Neu, which disposes and replaces
                // Bild. The finally block ends the bracket even if drawing throws.
                ThreadSynchroStart();
                try
                {
                    // Bild is null until the first Groesse_Neu with a non-zero size, so an early
                    // paint draws nothing.
                    if (Bild != null)
                    {
                        e.Graphics.DrawImage(Bild, 0, 0);
                    }
                }
                finally
                {
                    ThreadSynchroEnde();
                }
            };
            BGlobals.FormPanel.Resize += delegate { Groesse_Neu(); };
            BGlobals.FormPanel.MouseMove += delegate(object sender, MouseEventArgs e)
            {
                CLSProcs.Mausbewegung(e);
                CLifeS.Eingabe();
            };
            BGlobals.FormPanel.MouseDown += delegate(object sender, MouseEventArgs e)
            {
                // The left button feeds the input path and the right button starts the run; other
                // buttons do nothing.
                if (e.Button == MouseButtons.Left)
                {
                    CLSProcs.LMausTaste(e);
                    CLifeS.Eingabe();
                }
                else if (e.Button == MouseButtons.Right)
                {
                    CLSProcs.RMausTaste(e);
                    CLifeS.Starten();
                }
            };
            // One handler serves both bars, and the sender decides the axis. The procedures get
            // the window size FensterGr and update MatrAusgNp by reference.
            ScrollEventHandler Rollen = delegate(object sender, ScrollEventArgs e)
            {
                bool Aktualisieren;
                // beim Ziehen setzt der Rollbalken seinen Wert schon vor dem Ereignis
                Point Alt = CLSGlobals.MatrAusgNp;
                if (sender == BGlobals.VSProps)
                {
                    CLSProcs.VertRollbalken(e, CLSGlobals.FensterGr, ref CLSGlobals.MatrAusgNp, out Aktualisieren);
                    // Writing the computed origin back to e.NewValue makes the bar show MatrAusgNp
                    // rather than the raw position it was dragged to.
                    e.NewValue = CLSGlobals.MatrAusgNp.Y;
                }
                else
                {
                    CLSProcs.HorzRollbalken(e, CLSGlobals.FensterGr, ref CLSGlobals.MatrAusgNp, out Aktualisieren);
                    e.NewValue = CLSGlobals.MatrAusgNp.X;
                }
                // Redraws only when the procedures ask for it or the view origin moved, so scroll
                // events that leave MatrAusgNp unchanged cause no drawing.
                if (Aktualisieren || CLSGlobals.MatrAusgNp != Alt)
                {
                    CLifeS.Grafikausgabe();
                }
            };
            BGlobals.VSProps.Scroll += Rollen;
            BGlobals.HSProps.Scroll += Rollen;
            Load += delegate
            {
                // Aufbauen and the initial checks run before the dialogs exist and before the
                // first bitmap is built.
                CLSProcs.Aufbauen();
                CLSProcs.Programm_Init_Kontrolle();
                CLSProcs.StatusBarText_Init();
                // The cast requires the window to be an MDI child of ALMEZO_THEATER by the time
                // Load fires.
                THEATER_GLOBALS Dialoge = ((ALMEZO_THEATER)MdiParent).TheaterGlobals;
                Dialoge.CLS_Ablauf_Dialog = new ABLAUF_DIALOG(this);
                Dialoge.CLS_Darstellung_Dialog = new DARSTELLUNG_DIALOG(this);
                BGlobals.FormPanel.Cursor = Cursors.Cross;
                Groesse_Neu();
                // The timer starts only after everything above, so its first tick sees a complete
                // window.
                CLifeS.Takt.Start();
            };
        }

        /// <summary>
        /// A new size of the drawing area: a new picture, the default cell size and the view.
        /// </summary>
        private void Groesse_Neu()
        {
            // A zero width or height, as when the window is minimised, keeps the old bitmap,
            // because new Bitmap throws on a zero dimension.
            Size Groesse = BGlobals.FormPanel.ClientSize;
            if (Groesse.Width < 1 || Groesse.Height < 1)
            {
                return;
            }
            ThreadSynchroStart();
            try
            {
                // GDIPlus is null only before the first bitmap exists, so the old Graphics and its
                // bitmap are disposed together, the Graphics first.
                if (BGlobals.GDIPlus != null)
                {
                    BGlobals.GDIPlus.Dispose();
                    Bild.Dispose();
                }
                Bild = new Bitmap(Groesse.Width, Groesse.Height);
                BGlobals.GDIPlus = Graphics.FromImage(Bild);
                BGlobals.GDIPlusClientSize = Groesse;
                // Every resize resets the cell size with argument 16, the default, so a zoom level
                // chosen through Zoom does not survive a resize.
                CLSProcs.Zellen_d_Array_Index(ref CLSGlobals.Zellen_d, 16);
                CLifeS.Ansicht_Neu();
            }
            finally
            {
                ThreadSynchroEnde();
            }
        }

        /// <summary>
        /// The main menu and the context menu. Their fixed positions carry the check marks of the
        /// CLIFES_GLOBALS setters: AktGen main 0/2 and context 6, DS_Art 0/3 and 7, GenNull 0/4
        /// and 8.
        /// </summary>
        private void Menue_Init()
        {
            int Sprache = BGlobals.User_Language - 1;
            // Handler i gets text slot i + 1, so this order must match slots 1 to 12: entry 0 is
            // Fortsetzen, 2 to 4 are the three check items, and 11 is Klangdaten speichern.
            EventHandler[] Aktionen = new EventHandler[]
            {
                delegate { BGlobals.Pause = false; },
                delegate { Dialog_Zeigen(((ALMEZO_THEATER)MdiParent).TheaterGlobals.CLS_Ablauf_Dialog); },
                delegate
                {
                    CLSGlobals.AktGen = true;
                    CLifeS.Eingabe_Starten(false);
                },
                delegate
                {
                    // Toggles between 0 (off) and the chosen theme. For example, with ClKlangthema
                    // 2, successive clicks set DS_Art to 2, then 0, then 2 again.
                    CLSGlobals.DS_Art = CLSGlobals.DS_Art == 0 ? CLSGlobals.ClKlangthema : 0;
                    if (CLSGlobals.DS_Art == 0)
                    {
                        // alle Klänge ausstellen
                        CLifeS.Klangschritt();
                    }
                },
                delegate
                {
                    // Sets both flags before generation 0 input starts.
                    CLSGlobals.GenNull = CLSGlobals.HzGenNull = true;
                    CLifeS.Eingabe_Starten(true);
                },
                delegate { Dialog_Zeigen(((ALMEZO_THEATER)MdiParent).TheaterGlobals.CLS_Darstellung_Dialog); },
                delegate { Zoom(1); },
                delegate { Zoom(-1); },
                delegate { bool Fehler = false; CLSProcs.Gen_Datei(true, ref Fehler); },
                delegate { bool Fehler = false; CLSProcs.Gen_Datei(false, ref Fehler); },
                delegate
                {
                    bool Fehler = false;
                    // Saves are the same call with false, as for Gen_Datei above.
                    CLSProcs.Klangdatei(true, ref Fehler);
                    // Klangdatei nennt Gen_Dateiname dem Dialog erst nach dessen LoadHandler
                    ((ALMEZO_THEATER)MdiParent).TheaterGlobals.CLS_Ablauf_Dialog.Gestalten_Init(true, true);
                },
                delegate { bool Fehler = false; CLSProcs.Klangdatei(false, ref Fehler); }
            };
            // The title carries the mnemonic from slot 0, and the twelve items are added below it
            // in Aktionen order.
            MenuItem Aktion = new MenuItem(CLIFES_MENUE_TEXTE.MenueTexte[Sprache, 0]);
            // das Hauptfenster zeigt eine Kopie des Menüs: beim Öffnen übernimmt sie die Häkchen
            Aktion.Popup += delegate(object sender, EventArgs e)
            {
                // The sender is whichever copy is being opened. Its items are matched by index to
                // Aktion, which holds the check marks, so the copy must keep Aktion's item order.
                Menu Gezeigt = (Menu)sender;
                for (int i = 0; i < Gezeigt.MenuItems.Count; i++)
                {
                    Gezeigt.MenuItems[i].Checked = Aktion.MenuItems[i].Checked;
                }
            };
            for (int i = 0; i < Aktionen.Length; i++)
            {
                Aktion.MenuItems.Add(new MenuItem(CLIFES_MENUE_TEXTE.MenueTexte[Sprache, i + 1], Aktionen[i]));
            }
            BGlobals.BasisHauptMenue = new MainMenu(new MenuItem[] { Aktion });
            BGlobals.BasisKontextMenue = new ContextMenu();
            // The context menu holds clones in another order: Fortsetzen, Ablauf, Darstellung,
            // both zoom items and Gestaltung laden come first, then AktGen, Klang and GenNull at
            // positions 6 to 8, then the three save and sound file items. CloneMenu carries over
            // the Click handlers.
            foreach (int i in new int[] { 0, 1, 5, 6, 7, 8, 2, 3, 4, 9, 10, 11 })
            {
                BGlobals.BasisKontextMenue.MenuItems.Add(Aktion.MenuItems[i].CloneMenu());
            }
            Menu = BGlobals.BasisHauptMenue;
            // die Häkchen folgen den Einstellungen
            CLSGlobals.GenNull = CLSGlobals.GenNull;
            CLSGlobals.AktGen = CLSGlobals.AktGen;
            CLSGlobals.DS_Art = CLSGlobals.DS_Art;
        }

        /// <summary>
        /// Schritt +1 or -1 moves one step through the cell size table, and Ansicht_Neu then
        /// rebuilds the view with the new size.
        /// </summary>
        private void Zoom(int Schritt)
        {
            CLSProcs.Zellen_d_Array_Index(ref CLSGlobals.Zellen_d, Schritt);
            CLifeS.Ansicht_Neu();
        }

        private static void Dialog_Zeigen(Form Dialog)
        {
            // The display dialog only hides when the user closes it, so the same instance is shown
            // again and brought to the front.
            Dialog.Show();
            Dialog.Activate();
        }
    }
}
