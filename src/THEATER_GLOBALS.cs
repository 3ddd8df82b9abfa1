namespace TheaterPrj
{
    using System;
    using CLS;

    /// <summary>
    /// The dialogs of the main window that a display window fills and reads.
    /// </summary>
    [CLSCompliant(true)]
    public class THEATER_GLOBALS
    {
        public ABLAUF_DIALOG CLS_Ablauf_Dialog;
        public DARSTELLUNG_DIALOG CLS_Darstellung_Dialog;
    }
}
