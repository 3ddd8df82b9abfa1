/*
 * Builds a static table of menu and dialog texts. The constructor passes each language's strings
 * to Zeile, which writes them by position into that language's row of MenueTexte. Readers index
 * the table as [User_Language - 1, slot], so no slot holds a text until an instance has been
 * constructed. Because the table is static, every instance shares it, and each construction writes
 * the same values again.
 */
using System;

namespace CLS
{
    /// <summary>
    /// Texts of the menus and the two dialogs, in the same [language, slot] order as
    /// CLIFES_TEXTE: German 0, English 1, Spanish 2, Portuguese 3, Italian 4, French 5. Slot 0 is
    /// the menu title, 1 to 12 the menu items, 13 to 24 the dialog controls, 25 to 33 the names of
    /// the nine built-in palettes.
    /// </summary>
    [CLSCompliant(true)]
    public class CLIFES_MENUE_TEXTE
    {
        /// <summary>
        /// Writes all 34 strings for each of the six languages, so after this constructor has run
        /// no slot of the table is null.
        /// </summary>
        public CLIFES_MENUE_TEXTE()
        {
            // Argument position is the slot number. The first string goes to slot 0, "Klangdaten
            // speichern..." to slot 12, "Laden..." to 13 and "Zusatzpalette 4" to 33. Inserting or
            // dropping one string shifts every later slot in that row.
            Zeile(0, "&Aktion", "Fortsetzen", "Ablauf...", "Aktuelle Generation eingeben", "Klang",
                "Generation 0 eingeben", "Darstellung...", "Vergrößern", "Verkleinern",
                "Gestaltung laden...", "Gestaltung speichern...", "Klangdaten laden...", "Klangdaten speichern...",
                "Laden...", "Speichern...", "Übernehmen", "Klangthema", "Klanggrafik", "Leerfeldpunkt",
                "Klangquelle bewegt sich", "Zellenform", "Linienform", "Beide Formen",
                "Dezimale Zellengrößen", "Zellengröße unter 1",
                "Hintergrund weiß", "Hintergrund grün", "Hintergrund hellgrau", "Hintergrund schwarz",
                "Selbstdefiniert", "Zusatzpalette 1", "Zusatzpalette 2", "Zusatzpalette 3", "Zusatzpalette 4");
            // The ampersand marks the mnemonic letter of the menu title in Windows Forms.
            Zeile(1, "&Action", "Continue", "Flow...", "Enter current generation", "Sound",
                "Enter generation 0", "Display...", "Zoom in", "Zoom out",
                "Load design...", "Save design...", "Load sound settings...", "Save sound settings...",
                "Load...", "Save...", "Apply", "Sound theme", "Sound graphics", "Empty field point",
                "Sound source moves", "Cell form", "Line form", "Both forms",
                "Decimal cell sizes", "Cell size below 1",
                "White background", "Green background", "Light grey background", "Black background",
                "User defined", "Extra palette 1", "Extra palette 2", "Extra palette 3", "Extra palette 4");
            // Each row must keep exactly 34 entries in the same order, because the dialogs and
            // menus read these slots by fixed number.
            Zeile(2, "&Acción", "Continuar", "Desarrollo...", "Introducir la generación actual", "Sonido",
                "Introducir la generación 0", "Presentación...", "Ampliar", "Reducir",
                "Cargar diseño...", "Guardar diseño...", "Cargar datos de sonido...", "Guardar datos de sonido...",
                "Cargar...", "Guardar...", "Aplicar", "Tema de sonido", "Gráfico de sonido", "Punto de campo vacío",
                "La fuente de sonido se mueve", "Forma de célula", "Forma de línea", "Ambas formas",
                "Tamaños decimales de célula", "Tamaño de célula menor que 1",
                "Fondo blanco", "Fondo verde", "Fondo gris claro", "Fondo negro",
                "Definida por el usuario", "Paleta adicional 1", "Paleta adicional 2", "Paleta adicional 3", "Paleta adicional 4");
            Zeile(3, "&Ação", "Continuar", "Decurso...", "Introduzir a geração atual", "Som",
                "Introduzir a geração 0", "Apresentação...", "Ampliar", "Reduzir",
                "Carregar desenho...", "Guardar desenho...", "Carregar dados de som...", "Guardar dados de som...",
                "Carregar...", "Guardar...", "Aplicar", "Tema de som", "Gráfico de som", "Ponto de campo vazio",
                "A fonte de som move-se", "Forma de cela", "Forma de linha", "Ambas as formas",
                "Tamanhos decimais de cela", "Tamanho de cela menor que 1",
                "Fundo branco", "Fundo verde", "Fundo cinzento claro", "Fundo preto",
                "Definida pelo utilizador", "Paleta adicional 1", "Paleta adicional 2", "Paleta adicional 3", "Paleta adicional 4");
            Zeile(4, "&Azione", "Continuare", "Svolgimento...", "Inserire la generazione attuale", "Suono",
                "Inserire la generazione 0", "Rappresentazione...", "Ingrandire", "Rimpicciolire",
                "Caricare disegno...", "Salvare disegno...", "Caricare dati del suono...", "Salvare dati del suono...",
                "Caricare...", "Salvare...", "Applicare", "Tema del suono", "Grafica del suono", "Punto di campo vuoto",
                "La sorgente del suono si muove", "Forma di cellula", "Forma di linea", "Entrambe le forme",
                "Dimensioni decimali della cellula", "Dimensione della cellula sotto 1",
                "Sfondo bianco", "Sfondo verde", "Sfondo grigio chiaro", "Sfondo nero",
                "Definita dall'utente", "Tavolozza aggiuntiva 1", "Tavolozza aggiuntiva 2", "Tavolozza aggiuntiva 3", "Tavolozza aggiuntiva 4");
            Zeile(5, "&Action", "Continuer", "Déroulement...", "Saisir la génération actuelle", "Son",
                "Saisir la génération 0", "Présentation...", "Agrandir", "Réduire",
                "Charger le dessin...", "Enregistrer le dessin...", "Charger les données de son...", "Enregistrer les données de son...",
                "Charger...", "Enregistrer...", "Appliquer", "Thème sonore", "Graphique sonore", "Point de champ vide",
                "La source sonore se déplace", "Forme de cellule", "Forme de ligne", "Les deux formes",
                "Tailles décimales de cellule", "Taille de cellule inférieure à 1",
                "Fond blanc", "Fond vert", "Fond gris clair", "Fond noir",
                "Définie par l'utilisateur", "Palette supplémentaire 1", "Palette supplémentaire 2", "Palette supplémentaire 3", "Palette supplémentaire 4");
        }

        /// <summary>
        /// Fills the row of one language, slot by slot.
        /// </summary>
        private static void Zeile(int Sprache, params string[] Texte)
        {
            // Writes only as many slots as strings were passed. A shorter row would leave its
            // remaining slots null, and a 35th string would throw IndexOutOfRangeException at slot
            // 34.
            for (int Slot = 0; Slot < Texte.Length; Slot++)
            {
                MenueTexte[Sprache, Slot] = Texte[Slot];
            }
        }

        /// <summary>
        /// Six languages by 34 slots. The field is public, static and not readonly, so it is shared
        /// by all windows and could be replaced from outside.
        /// </summary>
        public static string[,] MenueTexte = new string[6, 34];
    }
}
