/*
 * Drives generation-0 input, pause and continue through simulated left and right clicks and menu
 * picks, then checks the shared global state in G: cell count, generation, pause flag, cursor,
 * status panels and menu checkmarks. Clicks set cells only while input is open. A right click
 * starts the run. A left click during the run pauses it and opens the context menu. Menu entries
 * continue the run or reopen generation-0 input.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace CLS.Tests
{
    /// <summary>
    /// Generation-0 input, pause, continue and the input menu items.
    /// </summary>
    public class Eingabe_Test : Fenster_Test
    {
        /// <summary>
        /// xUnit builds a new instance for every fact, so each test begins with a freshly started
        /// program.
        /// </summary>
        public Eingabe_Test()
        {
            Programm_starten();
        }

        [Fact]
        public void Klicks_setzen_Zellen_und_der_Rechtsklick_startet()
        {
            Assert.Equal(Cursors.Cross, G.BGlobals.FormPanel.Cursor);
            Klick(10, 12);
            Klick(11, 12);
            // The repeated click on (11,12) neither removes the cell nor counts it twice, so the
            // count stays 2.
            Klick(11, 12);
            Assert.True(Lebt(10, 12) && Lebt(11, 12));
            Assert.Equal(2, G.ZellenAnz);
            // The status line ends with the coordinates of the last click.
            Assert.Equal("X: 11|Y: 12|", Statuszeile().Substring(Statuszeile().IndexOf("X:")));
            Assert.Equal(new Point(11, 12), G.Gen_0_Koord[1]);
            // Gen_0_Koord keeps the clicks in order, and the slot after the last one holds X = -1
            // as an end mark.
            Assert.Equal(-1, G.Gen_0_Koord[2].X);
            // The right click closes input: the cursor turns back to an arrow and GenNull clears.
            Rechtsklick();
            Assert.Equal(Cursors.Arrow, G.BGlobals.FormPanel.Cursor);
            Assert.False(G.GenNull);
            Schritte(1);
            Assert.Equal(1, G.Generation);
            // Neither cell is left after one step, so panel 2 reports extinction.
            Assert.Equal("ausgestorben.", G.CLifeS_StBar.Panels[2].Text);
        }

        [Fact]
        public void Zellen_feiner_als_ein_Pixel_und_Klicks_in_der_Pause_setzen_nichts()
        {
            G.ZPGrkleiner1 = true;
            G.Zellen_d = 0.5f;
            // A cell size of 0.5 together with ZPGrkleiner1 switches to cells smaller than a
            // pixel, where a click sets nothing and raises the message MessageBoxTexte[0,1]. That
            // message is checked only after pumping the message loop.
            Fenster.CLSProcs.Zellen_d_Array_Index(ref G.Zellen_d, 0);
            Klick(10, 10);
            Pumpen(200);
            Assert.Equal(0, G.ZellenAnz);
            Assert.Equal(CLIFES_TEXTE.MessageBoxTexte[0, 1], Meldungen[0]);
            G.ZPGrkleiner1 = false;
            // Index 16 restores the size and the flag is cleared, so the next empty count comes
            // from Pause alone.
            Fenster.CLSProcs.Zellen_d_Array_Index(ref G.Zellen_d, 16);
            G.BGlobals.Pause = true;
            Klick(10, 10);
            Assert.Equal(0, G.ZellenAnz);
        }

        [Fact]
        public void Linksklick_im_Lauf_haelt_an_Fortsetzen_und_Generation_0_eingeben()
        {
            // A 2×2 block is a still life, so later generations keep all four cells.
            Klick(5, 5); Klick(6, 5); Klick(5, 6); Klick(6, 6);
            Rechtsklick();
            Schritte(2);
            // During the run a left click pauses and shows the context menu instead of setting a
            // cell.
            Klick(20, 20);
            Assert.True(G.BGlobals.Pause && Kontextmenue_gezeigt);
            Schritte(3);
            // Steps taken while paused do not advance the generation.
            Assert.Equal(2, G.Generation);
            Menue(0);
            Schritte(1);
            Assert.Equal(3, G.Generation);
            Assert.Equal("konstant mit", G.CLifeS_StBar.Panels[2].Text);
            Klick(20, 20);
            Menue(2);
            // Choosing entry 2 checks matching items in both the context menu and the main menu.
            Assert.True(G.BGlobals.BasisKontextMenue.MenuItems[6].Checked && G.BGlobals.BasisHauptMenue.MenuItems[0].MenuItems[2].Checked);
            // das Hauptfenster zeigt eine Kopie des Menüs, die beim Öffnen die Häkchen übernimmt
            object Verwalter = typeof(Form).GetField("window_manager", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Fenster);
            // The copy is reached by reflection through private fields of Form. Its item 1
            // corresponds to entry 0 of BasisHauptMenue.
            MenuItem Gezeigt = ((Menu)Verwalter.GetType().GetField("maximized_menu", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Verwalter)).MenuItems[1];
            Assert.NotSame(G.BGlobals.BasisHauptMenue.MenuItems[0], Gezeigt);
            // Calling OnPopup simulates opening the copy.
            typeof(MenuItem).GetMethod("OnPopup", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Gezeigt, new object[] { EventArgs.Empty });
            Assert.True(Gezeigt.MenuItems[2].Checked && !Gezeigt.MenuItems[4].Checked);
            // die Eingabe beendet die Pause
            Klick(20, 20);
            // The click adds a fifth cell to the block and ends the pause.
            Assert.Equal(5, G.ZellenAnz);
            Menue(4);
            Assert.True(G.BGlobals.BasisKontextMenue.MenuItems[8].Checked && G.BGlobals.BasisHauptMenue.MenuItems[0].MenuItems[4].Checked);
            // Entry 4 clears the field, resets the generation to 0 and brings back the cross
            // cursor for new input.
            Assert.Equal(0, G.ZellenAnz);
            Assert.Equal(0, G.Generation);
            Assert.Equal(Cursors.Cross, G.BGlobals.FormPanel.Cursor);
        }
    }
}
