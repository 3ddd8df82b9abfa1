namespace zenraTra
{
    using System;

    /// <summary>
    /// Texts of the base window in [language, slot] order: German 0, English 1, Spanish 2,
    /// Portuguese 3, Italian 4, French 5. Slot 3 is the tooltip of the base status bar.
    /// </summary>
    [CLSCompliant(true)]
    public class BASIS_TEXTE
    {
        public static string[,] BasisTexte = new string[6, 4];

        static BASIS_TEXTE()
        {
            BasisTexte[0, 3] = "Linke Maustaste: Zellen setzen oder Pause, rechte Maustaste: Start";
            BasisTexte[1, 3] = "Left mouse button: place cells or pause, right mouse button: start";
            BasisTexte[2, 3] = "Botón izquierdo del ratón: colocar células o pausa, botón derecho: inicio";
            BasisTexte[3, 3] = "Botão esquerdo do rato: colocar celas ou pausa, botão direito: início";
            BasisTexte[4, 3] = "Tasto sinistro del mouse: porre cellule o pausa, tasto destro: avvio";
            BasisTexte[5, 3] = "Bouton gauche de la souris: placer des cellules ou pause, bouton droit: départ";
        }
    }
}
