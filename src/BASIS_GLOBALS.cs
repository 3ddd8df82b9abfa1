namespace zenraTra
{
    using System;
    using System.Drawing;
    using System.Globalization;
    using System.Windows.Forms;

    /// <summary>
    /// Base values shared by a display window and its helpers: language, trial flag, pause,
    /// drawing area, scroll bars, menus and the base status bar.
    /// </summary>
    [CLSCompliant(true)]
    public class BASIS_GLOBALS
    {
        /// <summary>
        /// A point in the 3D sound room.
        /// </summary>
        public struct Point3D
        {
            public int X;
            public int Y;
            public int Z;

            public Point3D(int x, int y, int z)
            {
                X = x;
                Y = y;
                Z = z;
            }
        }

        /// <summary>
        /// A point in the 3D sound room with fractional coordinates.
        /// </summary>
        public struct PointF3D
        {
            public float X;
            public float Y;
            public float Z;
        }

        public BASISPROJEKT BPrj;
        public int User_Language;
        public bool TESTVERSION;
        public bool Pause;
        public bool Pause_Aussetzen;
        public Panel FormPanel;
        public VScrollBar VSProps;
        public HScrollBar HSProps;
        public MainMenu BasisHauptMenue;
        public ContextMenu BasisKontextMenue;
        public StatusBar StBar;
        public Graphics GDIPlus;
        public Size GDIPlusClientSize;
        public Random rand = new Random();

        /// <summary>
        /// The language follows the user's interface language: 1 German, 2 English, 3 Spanish,
        /// 4 Portuguese, 5 Italian, 6 French, any other English.
        /// </summary>
        public BASIS_GLOBALS(BASISPROJEKT BasisProjekt)
        {
            BPrj = BasisProjekt;
            // es gibt keine Lizenz: das Programm läuft immer als Testversion
            TESTVERSION = true;
            int Sprache = Array.IndexOf(
                new string[] { "de", "en", "es", "pt", "it", "fr" },
                CultureInfo.CurrentUICulture.TwoLetterISOLanguageName);
            User_Language = Sprache < 0 ? 2 : Sprache + 1;
        }
    }
}
