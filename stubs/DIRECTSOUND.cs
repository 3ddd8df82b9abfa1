// Stand-in for the DirectSound device: DirectSound does not exist here, nothing plays. It keeps
// for each of the 24 channels whether it plays, its volume, its 3D position and velocity, and the
// listener's position, and writes one line to standard output for every call that changes them.
using System;
using System.Drawing;

using static zenraTra.BASIS_GLOBALS;

namespace CLS
{
    /// <summary>
    /// Stand-in for the sound device (see the note at the top of this file).
    /// </summary>
    public class DIRECTSOUND
    {
        public bool DirectSoundOK = true;
        public bool DS_Ausg;
        public int[] RefDS3DBuffer = new int[24];
        public string[] Backbuffer_Datei = new string[24];
        public int[] RefDS3DBackbuffer = new int[24];

        private readonly bool[] Spielt = new bool[24];
        private readonly int[] Lautstaerke = new int[24];
        private readonly Point3D[] Position = new Point3D[24];
        private readonly Point3D[] Geschwindigkeit = new Point3D[24];
        private Point3D Hoererposition;
        private int Klangthema;

        /// <summary>
        /// Sets the sound theme (1..4); from then on sound output counts as ready.
        /// </summary>
        public void CLSKlangthema(Rectangle Quelle, Point Zielpos, int Klangthema, bool Laden)
        {
            DS_Ausg = true;
            if (this.Klangthema != Klangthema)
            {
                this.Klangthema = Klangthema;
                Console.WriteLine("DS Klangthema " + Klangthema);
            }
        }

        public void Sound_Play(int Kanal, bool Schleife, bool b2, bool b3, Point3D Pos, Point3D Velocity)
        {
            Spielt[Kanal - 1] = true;
            Position[Kanal - 1] = Pos;
            Geschwindigkeit[Kanal - 1] = Velocity;
            Console.WriteLine("DS Kanal " + Kanal + " Start " + Text(Pos));
        }

        public void Stop_Sound(int Kanal)
        {
            if (Spielt[Kanal - 1])
            {
                Spielt[Kanal - 1] = false;
                Console.WriteLine("DS Kanal " + Kanal + " Stop");
            }
        }

        /// <summary>
        /// Sets the volume (hundredths of a decibel, 0 loudest) of the channels von..bis.
        /// </summary>
        public void Klangstaerke(int Anzahl, int von, int bis, int Lautstaerke)
        {
            for (int Kanal = von; Kanal <= bis; Kanal++)
            {
                if (this.Lautstaerke[Kanal - 1] != Lautstaerke)
                {
                    this.Lautstaerke[Kanal - 1] = Lautstaerke;
                    Console.WriteLine("DS Kanal " + Kanal + " Lautstaerke " + Lautstaerke);
                }
            }
        }

        /// <summary>
        /// Hands out the 3D buffers: buffer i belongs to channel i + 1.
        /// </summary>
        public void Set3DBuffer(bool b, Rectangle Raum, Point Tiefe, int[] RefDS3DBuffer, string[] Backbuffer_Datei, int[] RefDS3DBackbuffer)
        {
            for (int i = 0; i < RefDS3DBuffer.Length; i++)
            {
                RefDS3DBuffer[i] = i + 1;
            }
        }

        public void Set3DListener(Rectangle Raum, int n, Point Tiefe)
        {
        }

        public void Direct3D_Listener(int n, Point p, int m, Point3D Pos, Point3D Velocity, Point3D Front, Point3D Top)
        {
            if (!Pos.Equals(Hoererposition))
            {
                Hoererposition = Pos;
                Console.WriteLine("DS Hoerer " + Text(Pos) + " v " + Text(Velocity));
            }
        }

        public void Direct3D_Sound(int Buffer, Point3D Pos, Point3D Velocity)
        {
            if (!Pos.Equals(Position[Buffer - 1]) || !Velocity.Equals(Geschwindigkeit[Buffer - 1]))
            {
                Position[Buffer - 1] = Pos;
                Geschwindigkeit[Buffer - 1] = Velocity;
                Console.WriteLine("DS Kanal " + Buffer + " Quelle " + Text(Pos) + " v " + Text(Velocity));
            }
        }

        private static string Text(Point3D p)
        {
            return p.X + " " + p.Y + " " + p.Z;
        }
    }
}
