/*
 * Holds the user-visible texts of the program in six languages: window captions, an info text, a
 * status line and two sets of message-box texts. The data lives in three static two-dimensional
 * string arrays, with the language as the row and the message slot as the column. The instance
 * constructor fills every cell of each array, so any caller that reads a cell before an instance
 * has been constructed gets null. Constructing more instances only writes the same strings into
 * the same shared arrays again, so the order of construction does not change the result.
 */
using System;
using System.Windows.Forms;

namespace CLS
{
    /// <summary>
    /// The attribute asks the compiler to check that the public surface of this type keeps to the
    /// Common Language Specification, and the public static string arrays pass that check.
    /// </summary>
    [CLSCompliant(true)]
    public class CLIFES_TEXTE : CLIFES_MENUE_TEXTE
    {
        /// <summary>
        /// Writes every cell of the three static arrays, row by row, in this order: row 0 German, 1
        /// English, 2 Spanish, 3 Portuguese, 4 Italian, 5 French. The same column holds the same
        /// message in each row, so a caller picks the row from the language setting and the column
        /// from the message it needs. For example, the French text for a function that the test
        /// version lacks is MessageBoxTexte[5, 4]. The base class's parameterless constructor runs
        /// before this body, as with any derived constructor.
        /// </summary>
        public CLIFES_TEXTE()
        {
            // hier wird das App.-Hauptfenster eingestellt
            ProjektTexte[0, 0] = "Color LIFE Sound";
            // Column 1 is the info text, made of two paragraphs. Two Environment.NewLine values in
            // a row leave an empty line between them, and NewLine gives the line break of the
            // platform the program runs on.
            ProjektTexte[0, 1] =
                "Das Fortpflanzungsverhalten von Mikroorganismen !" + System.Environment.NewLine + System.Environment.NewLine +
                "Bitte besuchen Sie unseren Download-Shop und unsere Seite für Entwickler auf www.download-shop.example";
            // Column 2 is the short "ready" text. Its wording suggests a status line, but the code
            // here only stores it.
            ProjektTexte[0, 2] = "Color LIFE Sound bereit...";
            // Column 3 is the title variant that says the program is a test version, as opposed to
            // the plain title in column 0.
            ProjektTexte[0, 3] = "Color LIFE Sound (Testversion)";

            // Row 1 is English. Its four columns match the German row one for one, so index [1, 2]
            // is the English form of [0, 2].
            ProjektTexte[1, 0] = "Color LIFE Sound";
            ProjektTexte[1, 1] =
                "The reproduction behavior of microorganism !" + System.Environment.NewLine + System.Environment.NewLine +
                "Please visit our Download-Shop and our side for developers on www.download-shop.example";
            ProjektTexte[1, 2] = "Color LIFE Sound ready...";
            ProjektTexte[1, 3] = "Color LIFE Sound (Test version)";

            // Row 2 is Spanish, with the same column meaning as rows 0 and 1.
            ProjektTexte[2, 0] = "Color LIFE Sound";
            ProjektTexte[2, 1] =
                "La conducta de la reproducción de microorganismo !" + System.Environment.NewLine + System.Environment.NewLine +
                "Por favor visite nuestro Descargar-tienda y nuestro lado para diseñadores en www.download-shop.example";
            ProjektTexte[2, 2] = "Color LIFE Sound dispuesto...";
            ProjektTexte[2, 3] = "Color LIFE Sound (Prueba versión)";

            // Row 3 is Portuguese, with the same column order.
            ProjektTexte[3, 0] = "Color LIFE Sound";
            ProjektTexte[3, 1] =
                "O comportamento de reprodução de microorganismo !" + System.Environment.NewLine + System.Environment.NewLine +
                "Por favor visita nosso Baixar-loja e nosso lado para fomentador em www.download-shop.example";
            ProjektTexte[3, 2] = "Color LIFE Sound disposto...";
            ProjektTexte[3, 3] = "Color LIFE Sound (Teste versão)";

            // Row 4 is Italian. Its column 2 text is spelled the same as the Portuguese one in row
            // 3, but it is still stored in its own cell.
            ProjektTexte[4, 0] = "Color LIFE Sound";
            ProjektTexte[4, 1] =
                "Il comportamento di riproduzione di microrganismo !" + System.Environment.NewLine + System.Environment.NewLine +
                "Per favore visiti nostro Scarica-negozio e nostro lato per sviluppatore su www.download-shop.example";
            ProjektTexte[4, 2] = "Color LIFE Sound disposto...";
            ProjektTexte[4, 3] = "Color LIFE Sound (Prova versione)";

            // Row 5 is French and the last row. Index 5 is the highest valid row, because each
            // array is created with a first dimension of 6.
            ProjektTexte[5, 0] = "Color LIFE Sound";
            ProjektTexte[5, 1] =
                "Le comportement de la reproduction de micro-organisme !" + System.Environment.NewLine + System.Environment.NewLine +
                "S'il vous plaît visite notre Téléchargez le magasin et notre côté pour développeurs sur www.download-shop.example";
            ProjektTexte[5, 2] = "Color LIFE Sound prêt...";
            ProjektTexte[5, 3] = "Color LIFE Sound (Version de test)";

        // -------------------------- MessageBox ROA Info + Debug/Fehler ---------------------------
            MessageBoxTexte[0, 0] = "Der aktive Gestaltungsablauf";

            // Lines inside message texts are broken by hand with Environment.NewLine, so the box
            // shows them at these points and not only where it wraps text itself.
            MessageBoxTexte[0, 1] =
                "Bei einem Zellendurchmesser" + System.Environment.NewLine +
                "genauer als ein Pixel ist keine" + System.Environment.NewLine +
                "Zelleneingabe möglich!";

            // Column 2 reports a memory shortage and names the menu item through which the program
            // goes on. The \' in the literal is just a single quote, and rows that write a plain '
            // give the same character.
            MessageBoxTexte[0, 2] =
                "Speichermangel !" + System.Environment.NewLine +
                "Color LIFE wird mit dem Menüpunkt" + System.Environment.NewLine +
                "\'Generation 0 eingeben\' fortgesetzt";

            // Column 3 says the current formation course ends after the next generation.
            MessageBoxTexte[0, 3] =
                "Dieser Gestaltungsablauf wird nach" + System.Environment.NewLine +
                "der nächsten Generation abgeschlossen.";

            // Column 4 says that a function is not available in the test version. In every row it
            // is the same column, so one index serves all languages.
            MessageBoxTexte[0, 4] =
                "diese Funktion steht in der" + System.Environment.NewLine +
                "Testversion nicht zur Verfügung !";

            // Column 5 reports that the formation course is stopped because a cell was placed
            // wrongly, and it suggests a smaller or variable cell diameter.
            MessageBoxTexte[0, 5] =
                "Der Gestaltungsablauf wird wegen einer" + System.Environment.NewLine +
                "unkorrekten Zellenplatzierung abgebrochen !" + System.Environment.NewLine +
                "Bitte wählen Sie einen kleineren oder" + System.Environment.NewLine +
                "einen variablen Zellendurchmesser.";

            // Column 6 is a single-line text saying the file could not be written correctly, so it
            // has no NewLine.
            MessageBoxTexte[0, 6] = "die Datei konnte nicht korrekt beschrieben werden.";

            // Column 7 says at least one color-palette value was invalid or missing and was left
            // unchanged.
            MessageBoxTexte[0, 7] =
                "mindestens ein Farbpalettenwert war ungültig" + System.Environment.NewLine +
                "oder fehlte und wurde nicht verändert.";

            // Column 8 starts with the routine name RECHNEN::RRString() as literal text, followed
            // by a note about a bad arithmetic rule. The name is only part of the string, and the
            // same prefix appears in every row.
            MessageBoxTexte[0, 8] =
                "RECHNEN::RRString(): unkorrekte Rechenregel";

            // Column 9 reports a data error. Its follow-up wording matches column 2, which covers
            // a memory shortage.
            MessageBoxTexte[0, 9] =
                "Datenfehler !" + System.Environment.NewLine +
                "Color LIFE wird mit dem Menüpunkt" + System.Environment.NewLine +
                "\'Generation 0 eingeben\' fortgesetzt";

            // Column 10 says the last loaded rule file was not found and that substitute rules are
            // used instead.
            MessageBoxTexte[0, 10] =
                "Die zuletzt geladene Datei mit den" + System.Environment.NewLine +
                "Rechenregeln wurde nicht gefunden." + System.Environment.NewLine +
                "Es werden die Ersatzregeln verwendet !";

            // Column 11 is the last valid column, because the second dimension is 12 (indices 0 to
            // 11). It announces that a new generation is ready to view.
            MessageBoxTexte[0, 11] = "es steht eine neue Generation zur Ansicht bereit!";

            // English row of MessageBoxTexte. It fills columns 0 to 11 in the same order as row 0.
            MessageBoxTexte[1, 0] = "The active formation-course";

            MessageBoxTexte[1, 1] =
                "With a cell-diameter more exact" + System.Environment.NewLine +
                "than a pixel is no cell-input possible !";

            MessageBoxTexte[1, 2] =
                "Memory-lack !" + System.Environment.NewLine +
                "Color LIFE becomes with the menu-point" + System.Environment.NewLine +
                "\'Generation 0 input !\' continued";

            MessageBoxTexte[1, 3] =
                "This formation-course is completed" + System.Environment.NewLine +
                "after the next generation.";

            MessageBoxTexte[1, 4] =
                "this function is not available" + System.Environment.NewLine +
                "in the test-version !";

            MessageBoxTexte[1, 5] =
                "The formation-course is broken off" + System.Environment.NewLine +
                "because of a false cell positioning !" + System.Environment.NewLine +
                "Please choose  a smaller or a variable" + System.Environment.NewLine +
                "cell-diameter.";

            MessageBoxTexte[1, 6] =
                "the file could not be written correctly.";

            MessageBoxTexte[1, 7] =
                "at least one color-palette value was invalid" + System.Environment.NewLine +
                "or was missing and was not changed.";

            MessageBoxTexte[1, 8] = "RECHNEN::RRString(): bad arithmetic-rule";

            MessageBoxTexte[1, 9] =
                "Data-Error !" + System.Environment.NewLine +
                "Color LIFE becomes continued with" + System.Environment.NewLine +
                "the menu-item \'Generation 0 input\'.";

            MessageBoxTexte[1, 10] =
                "the finally loaded file with" + System.Environment.NewLine +
                "the arithmetic-rules was not found." + System.Environment.NewLine +
                "It will be used the substitute-rules!";

            // The English row ends at column 11, just as the German row does, so no cell in this
            // row stays null after construction.
            MessageBoxTexte[1, 11] = "a new generation is ready to looking at!";

            // Spanish row. It fills the same twelve columns, and its quotes are written both with
            // and without the \ escape, which gives the same text.
            MessageBoxTexte[2, 0] = "El formación-curso activo";

            MessageBoxTexte[2, 1] =
                "¡Con un célula-diámetro más" + System.Environment.NewLine +
                "exacto que un pixel es ningún" + System.Environment.NewLine +
                "célula-entrada posible!";

            MessageBoxTexte[2, 2] =
                "Memoria-falte !" + System.Environment.NewLine +
                "Color LIFE se vuelve con el menú-punto" + System.Environment.NewLine +
                "'Generación 0 entrada !' continuado";

            MessageBoxTexte[2, 3] =
                    "Este formación-curso se completa" + System.Environment.NewLine +
                    "después de la próxima generación.";

            MessageBoxTexte[2, 4] =
                "¡esta función no está disponible" + System.Environment.NewLine +
                "en la prueba-versión!";

            MessageBoxTexte[2, 5] =
                "El formación-curso está apagado roto" + System.Environment.NewLine +
                "debido a un posicionamiento celular falso !" + System.Environment.NewLine +
                "Por favor escoja un más pequeño o" + System.Environment.NewLine +
                "un célula-diámetro inconstante.";

            MessageBoxTexte[2, 6] =
                "el archivo no podría escribirse correctamente";

            MessageBoxTexte[2, 7] =
                "por lo menos un color-paleta valor era inválido" + System.Environment.NewLine +
                "o estaba extrañando y no se cambió.";

            MessageBoxTexte[2, 8] = "RECHNEN::RRString(): aritmética-regla malo";

            MessageBoxTexte[2, 9] =
                "Datos-error !" + System.Environment.NewLine +
                "Color LIFE se continúa con el" + System.Environment.NewLine +
                "menú-punto \'Generación 0 entrada\'.";

            MessageBoxTexte[2, 10] =
                "el archivo finalmente cargado con" + System.Environment.NewLine +
                "los aritmética-regla no fue encontrado." + System.Environment.NewLine +
                "¡Se usará los suplente-regla!";

            MessageBoxTexte[2, 11] = "¡una nueva generación está lista a parecer a!";

            // Portuguese row, with the same twelve-slot layout.
            MessageBoxTexte[3, 0] = "O formação-curso ativo";

            MessageBoxTexte[3, 1] =
                "Com um cela-diâmetro mais exato" + System.Environment.NewLine +
                "que um pixel não é nenhumanor" + System.Environment.NewLine +
                "cela-contribuição possível!";

            MessageBoxTexte[3, 2] =
                "Memória-falta !" + System.Environment.NewLine +
                "Color LIFE se torna com o cardápio-ponto" + System.Environment.NewLine +
                "'Geração 0 introduzir !' continuou";

            MessageBoxTexte[3, 3] =
                "Este formação-curso é completado" + System.Environment.NewLine +
                "depois da próxima geração.";

            MessageBoxTexte[3, 4] =
                "esta função não está" + System.Environment.NewLine +
                "disponível na teste-versão!";

            MessageBoxTexte[3, 5] =
                "O formação-curso está quebrado fora" + System.Environment.NewLine +
                "por causa de uma falsa cela que posiciona !" + System.Environment.NewLine +
                "Por favor escolha um menor ou" + System.Environment.NewLine +
                "um cela-diâmetro variável.";

            MessageBoxTexte[3, 6] =
                    "o arquivo não pôde ser escrito corretamente";

            MessageBoxTexte[3, 7] =
                "pelo menos um cor-paleta valor era inválido" + System.Environment.NewLine +
                "ou estava perdendo e não foi mudado.";

            MessageBoxTexte[3, 8] = "RECHNEN::RRString(): aritmética-regra ruim";

            MessageBoxTexte[3, 9] =
                "Dados-erro !" + System.Environment.NewLine +
                "Color LIFE é continuada com o" + System.Environment.NewLine +
                "cardápio-ponto \' Geração 0 introduzir\'.";

            MessageBoxTexte[3, 10] =
                "o arquivo finalmente carregado com" + System.Environment.NewLine +
                "as aritmética-regras não foi achado." + System.Environment.NewLine +
                "Será usado as substituir-regras!";

            MessageBoxTexte[3, 11] = "uma geração nova está pronta a olhar a!";

            // Italian row, with the same twelve-slot layout.
            MessageBoxTexte[4, 0] = "La formazione-corso attiva";

            MessageBoxTexte[4, 1] =
                "Con un cella-diametro più esatto" + System.Environment.NewLine +
                "che un pixel non è cella-" + System.Environment.NewLine +
                "immissione dati possibile!";

            MessageBoxTexte[4, 2] =
                "Memoria-mancanza !" + System.Environment.NewLine +
                "Color LIFE diviene con la menu-punto" + System.Environment.NewLine +
                "'Generazione 0 entrata !' continuò";

            MessageBoxTexte[4, 3] =
                "Questa formazione-corso è completata" + System.Environment.NewLine +
                "dopo la prossima generazione.";

            MessageBoxTexte[4, 4] =
                "questa funzione non è disponibile" + System.Environment.NewLine +
                "nella prova-versione!";

            MessageBoxTexte[4, 5] =
                "La formazione-corso è rotta via a causa" + System.Environment.NewLine +
                "di una cella falsa che posiziona !" + System.Environment.NewLine +
                "Per favore scelga un più piccolo o" + System.Environment.NewLine +
                "un cella-diametro variabile.";

            MessageBoxTexte[4, 6] =
                    "l'archivio non poteva essere scritto correttamente";

            MessageBoxTexte[4, 7] =
                "almeno l'una colore-tavolozza valore era nulla" + System.Environment.NewLine +
                "o era disperso e non fu cambiato.";

            MessageBoxTexte[4, 8] = "RECHNEN::RRString(): cattiva aritmetica-regola";

            // In this row column 9 holds two lines instead of three, so its box comes out shorter
            // than in the other languages. The index meaning does not change.
            MessageBoxTexte[4, 9] =
                "Dati-errore !" + System.Environment.NewLine +
                "Color LIFE è continuata colmenu-punto \' Generazione 0 entrada\'.";

            MessageBoxTexte[4, 10] =
                "l'archivio finalmente caricato con" + System.Environment.NewLine +
                "le aritmetica-regole non fu trovato." + System.Environment.NewLine +
                "Si userà le sostituto-regole!";

            MessageBoxTexte[4, 11] = "una generazione nuova è pronta a guardando a!";

            // French row, the last row of MessageBoxTexte.
            MessageBoxTexte[5, 0] = "Le formation cours actif";

            MessageBoxTexte[5, 1] =
                "Avec un diamètre cellulaire plus exact" + System.Environment.NewLine +
                "qu\'une image élémentaire est aucune" + System.Environment.NewLine +
                "entrée cellulaire possible!";

            MessageBoxTexte[5, 2] =
                "Mémoire manque !" + System.Environment.NewLine +
                "Color LIFE devient avec le point de menu" + System.Environment.NewLine +
                "\'Génération 0 entrée !\' continué";

            MessageBoxTexte[5, 3] =
                "Ce création déroulement est complété" + System.Environment.NewLine +
                "après la prochaine génération.";

            MessageBoxTexte[5, 4] =
                    "cette fonction n\'est pas disponible" + System.Environment.NewLine +
                    "dans l\'épreuve version!";

            MessageBoxTexte[5, 5] =
                    "Le formation cours est cassé fermé" + System.Environment.NewLine +
                    "à cause d\'un faux positionnement cellulaire !" + System.Environment.NewLine +
                    "S\'il vous plaît choisissez un plus petit" + System.Environment.NewLine +
                    "ou un diamètre cellulaire variable.";

            MessageBoxTexte[5, 6] =
                "le fichier ne pourrait pas être écrit correctement";

            MessageBoxTexte[5, 7] =
                "au moins une couleur-palette valeur était invalide" + System.Environment.NewLine +
                "ou manquait et n\'a pas été changé.";

            MessageBoxTexte[5, 8] = "RECHNEN::RRString(): mauvaise règle arithmétique";

            MessageBoxTexte[5, 9] =
                "Données erreur !" + System.Environment.NewLine +
                "Color LIFE est continuée avec le" + System.Environment.NewLine +
                "point de menu \'Génération 0 entrée\'.";

            MessageBoxTexte[5, 10] =
                "le fichier finalement chargé avec" + System.Environment.NewLine +
                "les règles arithmétiques n\'a pas été trouvé." + System.Environment.NewLine +
                "Il sera utilisé les remplaçant règles!";

            MessageBoxTexte[5, 11] = "une nouvelle génération est prête à regarder à!";

        // MessageBoxTexte2 is a second table of the same 6 × 12 shape, with the same
        // language-per-row rule. Column 0 is a memory-shortage text that asks the user to close
        // some applications, with an empty line before the request.
        MessageBoxTexte2[0, 0] =
            "es steht nicht genügend Speicher zur Verfügung." + System.Environment.NewLine + System.Environment.NewLine +
            "Bitte schließen Sie einige Anwendungen";

        // Column 1 says the file could neither be created nor written. This is a different case
        // from MessageBoxTexte column 6, which covers writing only.
        MessageBoxTexte2[0, 1] =
            "die Datei konnte nicht erstellt" + System.Environment.NewLine +
            "oder beschrieben werden.";

        // Column 2 says that a faulty or missing arithmetic rule was replaced or filled in with
        // the rule named in quotes inside the text.
        MessageBoxTexte2[0, 2] =
            "mindestens eine Rechenregel war" + System.Environment.NewLine +
            "nicht korrekt oder fehlte und wurde" + System.Environment.NewLine +
            "durch \'Leben Neue\' ersetzt bzw. ergänzt.";

        // Column 3 says that a faulty rule was left out when saving. This differs from column 2,
        // where such a rule is replaced.
        MessageBoxTexte2[0, 3] =
            "mindestens eine Rechenregel war nicht" + System.Environment.NewLine +
            "korrekt und wurde nicht mit abgespeichert.";

        // Columns 4 and 8 to 11 of MessageBoxTexte2 hold only placeholder words, "frei" in this
        // German row and "free" in the other five. They are still assigned, so reading them gives
        // that word and not null.
        MessageBoxTexte2[0, 4] = "frei";

        // Column 5 says sound files cannot be played at the same time.
        MessageBoxTexte2[0, 5] =
            "es ist keine gleichzeitige Ausgabe" + System.Environment.NewLine +
            "der Klangdateien (Direct Sound) möglich";

        // Column 6 covers the initial rule in particular. If that rule was faulty or missing, it
        // was replaced with the quoted default rule.
        MessageBoxTexte2[0, 6] =
            "die Anfangsrechenregel war nicht" + System.Environment.NewLine +
            "korrekt oder fehlte und wurde durch" + System.Environment.NewLine +
            "\'Leben2,3 Neue3\' ersetzt";

        // Column 7 is the longest text. It says the rule file needed for the formation course was
        // not found and names the 'Rechnen' folder below the program file, or the folder of the
        // formation file, as the places to put it.
        MessageBoxTexte2[0, 7] =
            "die für den Gestaltungsablauf erforderliche" + System.Environment.NewLine +
            "Rechenregeldatei wurde nicht gefunden !" + System.Environment.NewLine + System.Environment.NewLine +
            "Bitte stellen Sie sicher, dass diese im" + System.Environment.NewLine +
            "\'Rechnen\'-Ordner unterhalb der" + System.Environment.NewLine +
            "Programmdatei oder im Ordner" + System.Environment.NewLine +
            "der Gestaltungsdatei abgelegt ist.";

        // This placeholder in the German row is longer than the plain "frei" or "free" in the
        // other rows, so code that tests for the exact placeholder word would treat this cell
        // differently.
        MessageBoxTexte2[0, 8] = "frei (unter WIN32 Text7 für WINCE)";
        MessageBoxTexte2[0, 9] = "frei";
        MessageBoxTexte2[0, 10] = "frei";
        MessageBoxTexte2[0, 11] = "frei";

        // English row of MessageBoxTexte2. Its column 7 names only the 'Rechnen' folder below the
        // program file.
        MessageBoxTexte2[1, 0] =
             "it is not sufficiently memory available." + System.Environment.NewLine + System.Environment.NewLine +
            "Please close some applications.";

        MessageBoxTexte2[1, 1] =
             "the file can not be created nor written.";

        MessageBoxTexte2[1, 2] =
             "at least one arithmetic-rule was not" + System.Environment.NewLine +
            "correctly or was missing and became through" + System.Environment.NewLine +
            "\'Leben Neue\' replaced as well as supplemented.";

        MessageBoxTexte2[1, 3] =
            "at least one arithmetic-rule was not" + System.Environment.NewLine +
            "correctly and didn't become saved with.";

        MessageBoxTexte2[1, 4] = "free";

        MessageBoxTexte2[1, 5] =
            "a simultaneous output of the sound-" + System.Environment.NewLine +
            "files (Direct Sound) is not possible.";

        MessageBoxTexte2[1, 6] =
            "the initial arithmetic-rule was not" + System.Environment.NewLine +
            "correct or was missing and became" + System.Environment.NewLine +
            "replaced with \'Leben2,3 Neue3\'.";

        // Here the English column 7 keeps the empty line between the error and the instruction,
        // made by two NewLine values in a row.
        MessageBoxTexte2[1, 7] =
            "the arithmetic-rule-file, necessary" + System.Environment.NewLine +
            "for the formation-course, was not found !" + System.Environment.NewLine + System.Environment.NewLine +
            "Please make sure that these is saved in the" + System.Environment.NewLine +
            "directory \'Rechnen\' below the program-file.";

        MessageBoxTexte2[1, 8] = "free";
        MessageBoxTexte2[1, 9] = "free";
        MessageBoxTexte2[1, 10] = "free";
        MessageBoxTexte2[1, 11] = "free";

        // Spanish row. Its column 7 has a single NewLine after the error sentence, so it shows no
        // empty line there.
        MessageBoxTexte2[2, 0] =
            "no es suficientemente la memoria disponible." + System.Environment.NewLine + System.Environment.NewLine +
            "Agrade algunas aplicaciones cerca.";
        
        MessageBoxTexte2[2, 1] =
            "el archivo no puede crearse" + System.Environment.NewLine +
            "ni puede escribirse.";

        MessageBoxTexte2[2, 2] =
            "por lo menos un aritmética-regla no era" + System.Environment.NewLine +
            "correctamente o estaba extrañando" + System.Environment.NewLine +
            "y se volvió a través de \'Leben Neue\'" + System.Environment.NewLine +
            "reemplazó así como complementó.";
        
        MessageBoxTexte2[2, 3] =
            "por lo menos un aritmética-regla no era" + System.Environment.NewLine +
            "correctamente y no se memorizar con.";

        MessageBoxTexte2[2, 4] = "free";

        MessageBoxTexte2[2, 5] =
           "un rendimiento simultáneo de los sonido-" + System.Environment.NewLine +
            "archivos (Direct Sound) no es posible.";

        MessageBoxTexte2[2, 6] =
            "el aritmética-regla inicial no era" + System.Environment.NewLine +
            "correcto o estaba extrañando y se" + System.Environment.NewLine +
            "reemplazó con \'Leben2,3 Neue3\'.";

        MessageBoxTexte2[2, 7] =
           "¡el aritmética-regla-archivo, necesario" + System.Environment.NewLine +
            "para el formación-curso, no se encontró!" + System.Environment.NewLine +
            "Por favor asegúrese que éstos se salvan en el directorio" + System.Environment.NewLine +
            "\'Rechnen\' debajo del programa-archivo.";

        MessageBoxTexte2[2, 8] = "free";
        MessageBoxTexte2[2, 9] = "free";
        MessageBoxTexte2[2, 10] = "free";
        MessageBoxTexte2[2, 11] = "free";

        // Portuguese row of MessageBoxTexte2, with the same column order.
        MessageBoxTexte2[3, 0] =
           "Não é suficientemente memória disponível." + System.Environment.NewLine + System.Environment.NewLine +
            "Por favor íntimo algumas aplicações.";

        MessageBoxTexte2[3, 1] =
           "o arquivo não pode ser criado" + System.Environment.NewLine +
           "nem pode ser escrito.";

        MessageBoxTexte2[3, 2] =
            "pelo menos uma aritmética-regra não era" + System.Environment.NewLine +
            "corretamente ou estava perdendo e se" + System.Environment.NewLine +
            "tornou por \'Leben Neue\' substituiu" + System.Environment.NewLine +
            "como também completou.";

        MessageBoxTexte2[3, 3] =
            "pelo menos uma aritmética-regra não era" + System.Environment.NewLine +
            "corretamente e não foi armazenar com.";

        MessageBoxTexte2[3, 4] = "free";
        MessageBoxTexte2[3, 5] =
            "uma produção simultânea dos som-" + System.Environment.NewLine +
            "arquivos (Direct Sound) não é possível.";

        MessageBoxTexte2[3, 6] =
            "a aritmética-regra inicial não estava" + System.Environment.NewLine +
            "correta ou estava perdendo e foi" + System.Environment.NewLine +
            "substituído com \'Leben2,3 Neue3\'.";

        MessageBoxTexte2[3, 7] =
            "o aritmética-regra-arquivo, necessário" + System.Environment.NewLine +
            "para o formação-curso, não foi achado !" + System.Environment.NewLine + System.Environment.NewLine +
            "Por favor tenha certeza que estes são salvados no diretório" + System.Environment.NewLine +
            "\'Rechnen\' debaixo do programa-arquivo.";

        MessageBoxTexte2[3, 8] = "free";
        MessageBoxTexte2[3, 9] = "free";
        MessageBoxTexte2[3, 10] = "free";
        MessageBoxTexte2[3, 11] = "free";

        // Italian row of MessageBoxTexte2, with the same column order.
        MessageBoxTexte2[4, 0] =
            "Sufficientemente non è memoria disponibile." + System.Environment.NewLine + System.Environment.NewLine +
            "Accomodi alcuni delle applicaziones.";

        MessageBoxTexte2[4, 1] =
            "l\'archivio non può essere creato" + System.Environment.NewLine +
            "né può essere scritto.";

        MessageBoxTexte2[4, 2] =
            "almeno un\'aritmetica-regola non era" + System.Environment.NewLine +
            "correttamente o era disperso e" + System.Environment.NewLine +
            "divenne attraverso \'Leben Neue\'" + System.Environment.NewLine +
            "sostituì così come completò.";

        MessageBoxTexte2[4, 3] =
            "almeno un\'aritmetica-regola non era" + System.Environment.NewLine +
            "correttamente e non fu memorizzare con.";

        MessageBoxTexte2[4, 4] = "free";
        MessageBoxTexte2[4, 5] =
            "una produzione simultanea delle suono-" + System.Environment.NewLine +
            "archivio (Direct Sound) non è possibile.";

        MessageBoxTexte2[4, 6] =
            "l\'aritmetica-regola iniziale non" + System.Environment.NewLine +
            "aveva ragione o era disperso e fu" + System.Environment.NewLine +
            "sostituito con \'Leben2,3 Neue3\'.";

        MessageBoxTexte2[4, 7] =
            "l\'aritmetica-regola-archivio, necessario" + System.Environment.NewLine +
            "per la formazione-corso, non fu trovato!" + System.Environment.NewLine + System.Environment.NewLine +
            "Per favore si assicura che questi sono salvati" + System.Environment.NewLine +
            "nell\'elenco \'Rechnen\' sotto la programma-archivio.";

        MessageBoxTexte2[4, 8] = "free";
        MessageBoxTexte2[4, 9] = "free";
        MessageBoxTexte2[4, 10] = "free";
        MessageBoxTexte2[4, 11] = "free";

        // French row, the last one of the three tables that the constructor fills.
        MessageBoxTexte2[5, 0] =
            "Ce n\'est pas mémoire disponible suffisamment." + System.Environment.NewLine + System.Environment.NewLine +
            "S\'il vous plaît proche quelques applications.";

        MessageBoxTexte2[5, 1] =
            "Le fichier ne peut pas être créé" + System.Environment.NewLine +
            "ni peut être écrit.";

        MessageBoxTexte2[5, 2] =
            "au moins une règle arithmétique n\'était pas" + System.Environment.NewLine +
            "correctement ou manquait et est" + System.Environment.NewLine +
            "devenu à travers \'Leben Neue\' a" + System.Environment.NewLine +
            "remplacé aussi bien qu\'a augmenté.";

        MessageBoxTexte2[5, 3] =
            "au moins une règle arithmétique n\'était pas" + System.Environment.NewLine +
            "correctement et n\'a pas été sauvée avec.";

        MessageBoxTexte2[5, 4] = "free";
        MessageBoxTexte2[5, 5] =
            "une dépense simultanée des fichiers" + System.Environment.NewLine +
            "de son (Direct Sound) n\'est pas possible.";

        MessageBoxTexte2[5, 6] =
            "la règle arithmétique initiale n\'était" + System.Environment.NewLine +
            "pas correcte ou manquait et a été" + System.Environment.NewLine +
            "remplacé avec \'Leben2,3 Neue3\'.";

        // Column 7 of the French row. After this assignment only the placeholder columns 8 to 11
        // are left for this row.
        MessageBoxTexte2[5, 7] =
            "le règle fichier arithmétique, nécessaire" + System.Environment.NewLine +
            "pour le formation cours, n\'a pas été trouvé !" + System.Environment.NewLine + System.Environment.NewLine +
            "S\'il vous plaît assurez-vous que ceux-ci sont sauvés dans le" + System.Environment.NewLine +
            "répertoire \'Rechnen\' en dessous le programme fichier.";

        // The last four assignments finish the 6 × 12 grid, so after construction every cell of
        // all three arrays holds a string.
        MessageBoxTexte2[5, 8] = "free";
        MessageBoxTexte2[5, 9] = "free";
        MessageBoxTexte2[5, 10] = "free";
        MessageBoxTexte2[5, 11] = "free";
        }

        /// <summary>
        /// ProjektTexte is 6 rows by 4 columns. Each row is a language and the columns are title,
        /// info text, ready text and test-version title. The static initializer creates the array
        /// with null cells before any constructor body runs, and an index outside [0..5, 0..3]
        /// throws IndexOutOfRangeException.
        /// </summary>
        public static string[,] ProjektTexte = new string[6, 4];
        /// <summary>
        /// MessageBoxTexte is 6 × 12 and shared by all instances because it is static. Adding a
        /// language means raising the first dimension here and in the other two arrays, and filling
        /// the new row in the constructor.
        /// </summary>
        public static string[,] MessageBoxTexte = new string[6, 12];
        /// <summary>
        /// MessageBoxTexte2 has the same 6 × 12 shape as MessageBoxTexte, so both tables are
        /// indexed the same way, [language, slot], but the same slot number holds a different
        /// message in each table.
        /// </summary>
        public static string[,] MessageBoxTexte2 = new string[6, 12];
    }
}
