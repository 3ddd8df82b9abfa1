namespace zenraTra
{
    using System;
    using System.Threading;
    using System.Windows.Forms;

    /// <summary>
    /// Base of a display window: exception log and the one lock between the user interface and
    /// the computation.
    /// </summary>
    [CLSCompliant(true)]
    public class BASISPROJEKT : Form
    {
        private readonly object Synchro = new object();

        /// <summary>
        /// Writes the exception to standard error, with its stack trace when Ausfuehrlich is set.
        /// </summary>
        public void Ausnahmeprotokollierung(Exception ex, bool Ausfuehrlich)
        {
            Console.Error.WriteLine(Ausfuehrlich ? ex.ToString() : ex.Message);
        }

        public void ThreadSynchroStart()
        {
            Monitor.Enter(Synchro);
        }

        public void ThreadSynchroEnde()
        {
            Monitor.Exit(Synchro);
        }
    }
}
