/*
 * A tool window for one display window that edits the shared CLSGlobals. It picks and types
 * calculation rules, runs the rule file through RR_Datei, shows the design file in progress, and
 * sets the sound theme and three sound switches. Every control writes straight into CLSGlobals.
 * Generationen_Init, Gestalten_Init and Klang_Init copy the globals back into the controls, and
 * LoadHandler calls all three. Closing only hides the window, so the owner keeps using the same
 * instance and its public controls.
 */
namespace CLS
{
    using System;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

    /// <summary>
    /// The flow dialog of a display window: the rule list with its file, the state of the design
    /// run, and the sound part (theme and sweep settings).
    /// </summary>
    [CLSCompliant(true)]
    public class ABLAUF_DIALOG : Form
    {
        private COLORLIFESOUND Fenster;
        private CLIFES_GLOBALS CLSGlobals;
        public ComboBox Rechenregel_ComboBox = new ComboBox();
        public Label RRDateiname_Label = new Label();
        private Label Gestaltung_Label = new Label();
        private RadioButton[] Klangthema_RadioButtons = new RadioButton[CLIFES_GLOBALS.CLSKLANGTHEMEN];
        private CheckBox Klanggrafik_CheckBox = new CheckBox();
        private CheckBox Leerfeldpunkt_CheckBox = new CheckBox();
        private CheckBox Sound_Bewegung_CheckBox = new CheckBox();

        public ABLAUF_DIALOG(COLORLIFESOUND ColorLIFESound)
        {
            Fenster = ColorLIFESound;
            CLSGlobals = Fenster.CLSGlobals;
            Owner = Fenster;
            // User_Language runs from 1 to 6, so Sprache is the zero-based row of the text tables;
            // with language 2, row 1 is read.
            int Sprache = Fenster.BGlobals.User_Language - 1;
            Text = CLIFES_MENUE_TEXTE.MenueTexte[Sprache, 2].TrimEnd('.');
            ClientSize = new Size(520, 300);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;

            Rechenregel_ComboBox.SetBounds(10, 10, 500, 24);
            // Setting SelectedIndex in code also raises this event, so the chosen entry is
            // converted again. The bool result of RREingUmw is ignored here.
            Rechenregel_ComboBox.SelectedIndexChanged += delegate
            {
                if (Rechenregel_ComboBox.SelectedIndex >= 0)
                {
                    CLSGlobals.RRIndex = Rechenregel_ComboBox.SelectedIndex;
                    // RREingUmw turns the rule text into the RRLeben and RRNeue masks that
                    // Generation_Berechnen reads.
                    Fenster.CLSProcs.RREingUmw(ref CLSGlobals.RRLeben, ref CLSGlobals.RRNeue, CLSGlobals.RRAdr[CLSGlobals.RRIndex].ToString());
                }
            };
            Knopf(CLIFES_MENUE_TEXTE.MenueTexte[Sprache, 15], 10, 40, delegate { Regel_Uebernehmen(); });
            RRDateiname_Label.SetBounds(10, 75, 500, 20);
            // The same RR_Datei is called with true here and false on the next button; the error
            // flag it returns is local and dropped.
            Knopf(CLIFES_MENUE_TEXTE.MenueTexte[Sprache, 13], 10, 100, delegate { bool Fehler = false; Fenster.CLSProcs.RR_Datei(true, ref Fehler); });
            Knopf(CLIFES_MENUE_TEXTE.MenueTexte[Sprache, 14], 130, 100, delegate { bool Fehler = false; Fenster.CLSProcs.RR_Datei(false, ref Fehler); });
            Gestaltung_Label.SetBounds(10, 135, 500, 20);
            Controls.AddRange(new Control[] { Rechenregel_ComboBox, RRDateiname_Label, Gestaltung_Label });

            for (int i = 0; i < Klangthema_RadioButtons.Length; i++)
            {
                Klangthema_RadioButtons[i] = new RadioButton();
                Klangthema_RadioButtons[i].Text = CLIFES_MENUE_TEXTE.MenueTexte[Sprache, 16] + " " + (i + 1);
                // The buttons sit in one row 125 pixels apart, so theme 3 starts at x = 260.
                Klangthema_RadioButtons[i].SetBounds(10 + 125 * i, 165, 120, 24);
                Klangthema_RadioButtons[i].Click += KlangthemaRadioButton_Click;
                Controls.Add(Klangthema_RadioButtons[i]);
            }
            // For a CheckBox the Click handler runs after the box has toggled, so Checked already
            // holds the new state.
            Schalter(Klanggrafik_CheckBox, CLIFES_MENUE_TEXTE.MenueTexte[Sprache, 17], 200, delegate { CLSGlobals.Klanggrafik = Klanggrafik_CheckBox.Checked; });
            Schalter(Leerfeldpunkt_CheckBox, CLIFES_MENUE_TEXTE.MenueTexte[Sprache, 18], 230, delegate { CLSGlobals.Leerfeldpunkt = Leerfeldpunkt_CheckBox.Checked; });
            Schalter(Sound_Bewegung_CheckBox, CLIFES_MENUE_TEXTE.MenueTexte[Sprache, 19], 260, delegate { CLSGlobals.Sound_Bewegung = Sound_Bewegung_CheckBox.Checked; });

            // die Liste muss schon vor dem ersten Zeigen stehen (Gen_Datei, Klangdatei)
            LoadHandler(this, EventArgs.Empty);
            // Load fires on the first Show, so the controls are filled once more from the globals
            // at that moment.
            Load += LoadHandler;
            // Schließen versteckt den Dialog nur
            FormClosing += delegate(object sender, FormClosingEventArgs e)
            {
                // Only a close by the user is turned into Hide; other close reasons, such as the
                // application exiting, still close the form.
                if (e.CloseReason == CloseReason.UserClosing)
                {
                    e.Cancel = true;
                    Hide();
                }
            };
        }

        private void Knopf(string Text, int x, int y, EventHandler Klick)
        {
            Button Knopf = new Button();
            Knopf.Text = Text;
            Knopf.SetBounds(x, y, 110, 26);
            Knopf.Click += Klick;
            Controls.Add(Knopf);
        }

        private void Schalter(CheckBox Schalter, string Text, int y, EventHandler Klick)
        {
            Schalter.Text = Text;
            Schalter.SetBounds(10, y, 400, 24);
            Schalter.Click += Klick;
            Controls.Add(Schalter);
        }

        /// <summary>
        /// Takes the typed rule when RREingUmw accepts it: it replaces the chosen entry of RRAdr
        /// and of the list. A bad rule is refused with a message.
        /// </summary>
        private void Regel_Uebernehmen()
        {
            // The typed text is read as it stands, so a rule not yet in the list can replace the
            // chosen entry.
            string Regel = Rechenregel_ComboBox.Text;
            if (Fenster.CLSProcs.RREingUmw(ref CLSGlobals.RRLeben, ref CLSGlobals.RRNeue, Regel))
            {
                // The StringBuilder at RRIndex is emptied and refilled in place, so every
                // reference to that entry sees the new rule.
                CLSGlobals.RRAdr[CLSGlobals.RRIndex].Remove(0, CLSGlobals.RRAdr[CLSGlobals.RRIndex].Length);
                CLSGlobals.RRAdr[CLSGlobals.RRIndex].Insert(0, Regel);
                // This rebuilds the list so the edited entry shows its new text.
                Generationen_Init(true, false);
            }
            else
            {
                MessageBox.Show(
                    CLIFES_TEXTE.MessageBoxTexte[Fenster.BGlobals.User_Language - 1, 8],
                    CLIFES_TEXTE.ProjektTexte[Fenster.BGlobals.User_Language - 1, 0],
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk,
                    MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Sets the rule part from the globals: the list RRAdr with RRIndex chosen, the file title.
        /// </summary>
        public void Generationen_Init(bool Init, bool Neu)
        {
            Rechenregel_ComboBox.BeginUpdate();
            // Clear sets SelectedIndex to -1, so the later assignment always raises
            // SelectedIndexChanged. RRIndex must be -1 or a valid index of RRAdr, otherwise the
            // assignment throws.
            Rechenregel_ComboBox.Items.Clear();
            foreach (System.Text.StringBuilder Regel in CLSGlobals.RRAdr)
            {
                Rechenregel_ComboBox.Items.Add(Regel.ToString());
            }
            Rechenregel_ComboBox.EndUpdate();
            // This assignment triggers the handler, which converts RRAdr[RRIndex] again into
            // RRLeben and RRNeue.
            Rechenregel_ComboBox.SelectedIndex = CLSGlobals.RRIndex;
            RRDateiname_Label.Text = CLSGlobals.RRDateititel.ToString();
        }

        /// <summary>
        /// Shows the design run: the design file while one is active.
        /// </summary>
        public void Gestalten_Init(bool Init, bool Neu)
        {
            // With no design active the label is cleared; otherwise only the file name is shown,
            // without its folder.
            Gestaltung_Label.Text = CLSGlobals.Gestalten ? Path.GetFileName(CLSGlobals.Gen_Dateiname.ToString()) : "";
        }

        /// <summary>
        /// Sets the sound part: the themes, open while sound is on, and the sweep settings.
        /// </summary>
        public void Klang_Init(bool Init, bool Neu)
        {
            for (int i = 0; i < Klangthema_RadioButtons.Length; i++)
            {
                // The themes can be picked only while sound is on (DS_Art not 0).
                Klangthema_RadioButtons[i].Enabled = CLSGlobals.DS_Art != 0;
                // ClKlangthema is one-based: a value of 2 checks button index 1, and 0 checks
                // none. Setting Checked in code raises no Click, so nothing is written back.
                Klangthema_RadioButtons[i].Checked = CLSGlobals.ClKlangthema == i + 1;
            }
            Klanggrafik_CheckBox.Checked = CLSGlobals.Klanggrafik;
            Leerfeldpunkt_CheckBox.Checked = CLSGlobals.Leerfeldpunkt;
            Sound_Bewegung_CheckBox.Checked = CLSGlobals.Sound_Bewegung;
        }

        public void LoadHandler(object sender, EventArgs e)
        {
            Generationen_Init(true, false);
            Gestalten_Init(true, false);
            Klang_Init(true, false);
        }

        /// <summary>
        /// Takes the checked theme into ClKlangthema, hands it to the sound device if there is one
        /// and, while sound is on, into DS_Art.
        /// </summary>
        public void KlangthemaRadioButton_Click(object sender, EventArgs e)
        {
            // FindIndex gives -1 when no button is checked, which makes Thema 0 and leaves the
            // method. The third button gives index 2, so Thema is 3.
            int Thema = Array.FindIndex(Klangthema_RadioButtons, r => r.Checked) + 1;
            if (Thema == 0)
            {
                return;
            }
            CLSGlobals.ClKlangthema = Thema;
            if (CLSGlobals.DSound != null)
            {
                CLSGlobals.DSound.CLSKlangthema(new Rectangle(0, 0, 1000, 1000), new Point(0, 128), Thema, true);
            }
            // While sound is on, DS_Art carries the theme number; while it is off, DS_Art stays 0
            // and sound stays off.
            if (CLSGlobals.DS_Art != 0)
            {
                CLSGlobals.DS_Art = Thema;
            }
        }
    }
}
