namespace TheaterPrj
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using CLS;

    /// <summary>
    /// The main window: an MDI parent with the base status bar, holding the display window as
    /// its MDI child.
    /// </summary>
    [CLSCompliant(true)]
    public class ALMEZO_THEATER : Form
    {
        public THEATER_GLOBALS TheaterGlobals = new THEATER_GLOBALS();
        public COLORLIFESOUND ColorLIFESound;

        public ALMEZO_THEATER(string[] args)
        {
            IsMdiContainer = true;
            ClientSize = new Size(960, 768);
            StatusBar StBar = new StatusBar();
            StBar.ShowPanels = true;
            StBar.Panels.Add(new StatusBarPanel());
            StBar.Panels[0].AutoSize = StatusBarPanelAutoSize.Spring;
            Controls.Add(StBar);
            // das Anzeigefenster übernimmt die Basis-Statusbar und eine übergebene Datei
            ColorLIFESound = new COLORLIFESOUND(StBar, args);
            ColorLIFESound.MdiParent = this;
            Text = ColorLIFESound.Text;
            Load += delegate
            {
                ColorLIFESound.WindowState = FormWindowState.Maximized;
                ColorLIFESound.Show();
            };
        }

        [STAThread]
        public static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.Run(new ALMEZO_THEATER(args));
        }
    }
}
