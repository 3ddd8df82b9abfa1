/*
 * Lets the user choose a palette, the graphics mode and two cell size options. Each choice is
 * written into CLIFES_GLOBALS, then the cell size is snapped and the view rebuilt through the
 * window's procedures. The combo box lists the nine built-in palettes followed by the .pal files
 * of the program's Paletten_Grafikliste folder, so an item's index is the PalettenListenIndex.
 * Farben_Init copies the globals back into the controls with Bei_Init raised, which turns the
 * change handlers into no-ops. Closing by the user only hides the dialog, so the window keeps a
 * single instance.
 */
namespace CLS
{
    using System;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

    /// <summary>
    /// The display dialog of a display window: the palette with the user palette's file, the
    /// display form and the cell size tables.
    /// </summary>
    [CLSCompliant(true)]
    public class DARSTELLUNG_DIALOG : Form
    {
        private COLORLIFESOUND Fenster;
        private CLIFES_GLOBALS CLSGlobals;
        /// <summary>
        /// True only while Farben_Init sets the controls; Neu_Zeichnen ignores every change during
        /// that time.
        /// </summary>
        private bool Bei_Init;
        private ComboBox Paletten_ComboBox = new ComboBox();
        /// <summary>
        /// Public so that other code can show the current palette file title.
        /// </summary>
        public Label Palette_Label = new Label();
        private RadioButton[] Grafikmodus_RadioButtons = new RadioButton[3];
        private CheckBox Dezimaler_Z_d_CheckBox = new CheckBox();
        private CheckBox ZPGrkleiner1_CheckBox = new CheckBox();

        public DARSTELLUNG_DIALOG(COLORLIFESOUND ColorLIFESound)
        {
            Fenster = ColorLIFESound;
            CLSGlobals = Fenster.CLSGlobals;
            Owner = Fenster;
            int Sprache = Fenster.BGlobals.User_Language - 1;
            // The title is menu slot 6 without its trailing dots, so "Darstellung..." becomes
            // "Darstellung".
            Text = CLIFES_MENUE_TEXTE.MenueTexte[Sprache, 6].TrimEnd('.');
            ClientSize = new Size(420, 250);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;

            Paletten_ComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            Paletten_ComboBox.SetBounds(10, 10, 400, 24);
            // Slots 25 to 33 become items 0 to 8, so item 4 is the user-defined palette.
            for (int i = 25; i <= 33; i++)
            {
                Paletten_ComboBox.Items.Add(CLIFES_MENUE_TEXTE.MenueTexte[Sprache, i]);
            }
            // die Paletten des Ordners in der Reihenfolge von Paletten_Array_Init
            DirectoryInfo Palordner = new DirectoryInfo(CLSGlobals.ProgOrdnerpfad + "\\Paletten_Grafikliste");
            if (Palordner.Exists)
            {
                // Only the file name is shown. The file at position k of this list gets combo
                // index 9 + k.
                foreach (FileInfo Datei in Palordner.GetFiles("*.pal"))
                {
                    Paletten_ComboBox.Items.Add(Datei.Name);
                }
            }
            Paletten_ComboBox.SelectedIndexChanged += delegate
            {
                Neu_Zeichnen(delegate { CLSGlobals.PalettenListenIndex = Paletten_ComboBox.SelectedIndex; });
            };
            Palette_Label.SetBounds(10, 45, 400, 20);
            Controls.AddRange(new Control[] { Paletten_ComboBox, Palette_Label });
            // Slots 13 and 14 are "Laden..." and "Speichern..."; both buttons sit in the row at y
            // 70.
            Knopf(CLIFES_MENUE_TEXTE.MenueTexte[Sprache, 13], 10, delegate { Palette_Datei(true); });
            Knopf(CLIFES_MENUE_TEXTE.MenueTexte[Sprache, 14], 130, delegate { Palette_Datei(false); });

            for (int i = 0; i < Grafikmodus_RadioButtons.Length; i++)
            {
                // Modus is a fresh local in each iteration, so each handler captures its own
                // value: button i sets IDD_ZELLENFORM + i.
                int Modus = CLIFES_GLOBALS.IDD_ZELLENFORM + i;
                Grafikmodus_RadioButtons[i] = new RadioButton();
                Grafikmodus_RadioButtons[i].Text = CLIFES_MENUE_TEXTE.MenueTexte[Sprache, 20 + i];
                Grafikmodus_RadioButtons[i].SetBounds(10 + 135 * i, 115, 130, 24);
                Grafikmodus_RadioButtons[i].CheckedChanged += delegate(object sender, EventArgs e)
                {
                    // CheckedChanged fires for the button being unchecked as well, and only the
                    // newly checked one writes the mode.
                    if (((RadioButton)sender).Checked)
                    {
                        Neu_Zeichnen(delegate { CLSGlobals.Grafikmodus = Modus; });
                    }
                };
                Controls.Add(Grafikmodus_RadioButtons[i]);
            }
            Schalter(Dezimaler_Z_d_CheckBox, CLIFES_MENUE_TEXTE.MenueTexte[Sprache, 23], 150, delegate { CLSGlobals.Dezimaler_Z_d = Dezimaler_Z_d_CheckBox.Checked; });
            Schalter(ZPGrkleiner1_CheckBox, CLIFES_MENUE_TEXTE.MenueTexte[Sprache, 24], 180, delegate { CLSGlobals.ZPGrkleiner1 = ZPGrkleiner1_CheckBox.Checked; });

            // The controls are filled from the globals when the dialog is first shown.
            Load += delegate { Farben_Init(true, false); };
            FormClosing += delegate(object sender, FormClosingEventArgs e)
            {
                // Only closing by the user is cancelled; other close reasons, such as the owner
                // closing, go through.
                if (e.CloseReason == CloseReason.UserClosing)
                {
                    e.Cancel = true;
                    Hide();
                }
            };
        }

        private void Knopf(string Text, int x, EventHandler Klick)
        {
            Button Knopf = new Button();
            Knopf.Text = Text;
            Knopf.SetBounds(x, 70, 110, 26);
            Knopf.Click += Klick;
            Controls.Add(Knopf);
        }

        private void Schalter(CheckBox Schalter, string Text, int y, Action Setzen)
        {
            Schalter.Text = Text;
            Schalter.SetBounds(10, y, 400, 24);
            Schalter.CheckedChanged += delegate { Neu_Zeichnen(Setzen); };
            Controls.Add(Schalter);
        }

        /// <summary>
        /// Takes a changed setting: the cell size snaps to its table again and the field is
        /// redrawn. While the controls are set from the globals nothing is taken.
        /// </summary>
        private void Neu_Zeichnen(Action Setzen)
        {
            // Ignores the change while the controls are being set from the globals, which stops
            // Farben_Init from writing back or redrawing.
            if (Bei_Init)
            {
                return;
            }
            Setzen();
            // A step of 0 keeps the table position but snaps Zellen_d again, since the option just
            // changed can alter the table in use.
            Fenster.CLSProcs.Zellen_d_Array_Index(ref CLSGlobals.Zellen_d, 0);
            Fenster.CLifeS.Ansicht_Neu();
        }

        private void Palette_Datei(bool Laden)
        {
            bool Fehler = false;
            Fenster.CLSProcs.Pal_Datei(Laden, ref Fehler);
            // Only redraws: a palette changes colours, not the cell size or the view.
            Fenster.CLifeS.Grafikausgabe();
        }

        /// <summary>
        /// Sets the controls from the globals.
        /// </summary>
        public void Farben_Init(bool Init, bool Neu)
        {
            Bei_Init = true;
            // An index beyond the list leaves the current selection unchanged.
            if (CLSGlobals.PalettenListenIndex < Paletten_ComboBox.Items.Count)
            {
                // This raises SelectedIndexChanged, which Bei_Init turns into a no-op.
                Paletten_ComboBox.SelectedIndex = CLSGlobals.PalettenListenIndex;
            }
            Palette_Label.Text = CLSGlobals.Pal_Dateititel.ToString();
            // Grafikmodus must lie in IDD_ZELLENFORM to IDD_ZELLENFORM + 2; any other value throws
            // here.
            Grafikmodus_RadioButtons[CLSGlobals.Grafikmodus - CLIFES_GLOBALS.IDD_ZELLENFORM].Checked = true;
            Dezimaler_Z_d_CheckBox.Checked = CLSGlobals.Dezimaler_Z_d;
            ZPGrkleiner1_CheckBox.Checked = CLSGlobals.ZPGrkleiner1;
            Bei_Init = false;
        }
    }
}
