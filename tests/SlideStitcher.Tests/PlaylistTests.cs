/*
 * Drives the main window's playlist controls through their handlers. The arrow appends the
 * selected decks and clears the selection. Up and down move the selected row and keep it selected,
 * while the first row will not go up and the last will not go down. The remove link drops every
 * selected row. ToolTipListBox shows a tip only for a row wider than the list, and a right click
 * selects just the row under the pointer.
 */
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace Selvivex.SlideStitcher.Tests
{
    /// <summary>
    /// Building the playlist, and the rows of ToolTipListBox.
    /// </summary>
    public class PlaylistTests
    {
        public PlaylistTests()
        {
            Ui.Clean();
        }

        [Fact]
        public void ArrowAddsSelectedDecksAndUpDownRemoveReorderThePlaylist()
        {
            Ui.Deck(Ui.MySlides, "A.ppt", "Ocean", 1);
            Ui.Deck(Ui.MySlides, "B.ppt", "Ocean", 1);
            Ui.Deck(Ui.MySlides, "C.ppt", "Ocean", 1);
            using (var window = Ui.Start())
            {
                var slides = Ui.Field<ListBox>(window, "_slideList");
                var playList = Ui.Field<ListBox>(window, "_playList");
                slides.SetSelected(0, true);
                slides.SetSelected(2, true);
                Ui.Click(window, "_rightBtn_Click");
                slides.SetSelected(1, true);
                Ui.Click(window, "_rightBtn_Click");
                // A and C arrive with the first click in list order, then B with the second, so
                // the playlist keeps the order of adding, not the slide list's order.
                Assert.Equal(new[] { "A", "C", "B" }, Ui.Names(playList));
                Assert.Empty(slides.SelectedItems);

                playList.SetSelected(2, true);
                Ui.Click(window, "_upBtn_Click");
                Assert.Equal(new[] { "A", "B", "C" }, Ui.Names(playList));
                // After C moves up, the moved row stays selected at its new index, 1.
                Assert.Equal(new[] { 1 }, Selected(playList));

                playList.ClearSelected();
                playList.SetSelected(0, true);
                Ui.Click(window, "_upBtn_Click");
                Ui.Click(window, "_downBtn_Click");
                Assert.Equal(new[] { "B", "A", "C" }, Ui.Names(playList));

                playList.ClearSelected();
                playList.SetSelected(2, true);
                Ui.Click(window, "_downBtn_Click");
                Assert.Equal(new[] { "B", "A", "C" }, Ui.Names(playList));

                // Row 2 is still selected, so adding row 0 selects B and C, and the remove link
                // drops both, leaving A.
                playList.SetSelected(0, true);
                Ui.Click(window, "_removeSlideFromPlayListButton_LinkClicked");
                Assert.Equal(new[] { "A" }, Ui.Names(playList));
            }
        }

        [Fact]
        public void HoveredRowShowsItsLongTextAndDoubleClickAddsIt()
        {
            Ui.Deck(Ui.MySlides, "A deck whose name is far wider than the list of decks.ppt", "Ocean", 1);
            Ui.Deck(Ui.MySlides, "Short.ppt", "Ocean", 1);
            using (var window = Ui.Start())
            {
                var slides = Ui.Field<ToolTipListBox>(window, "_slideList");
                var toolTip = Ui.Field<ToolTip>(slides, "_toolTip");

                Point(slides, "OnMouseMove", MouseButtons.None, 0);
                Assert.Equal("A deck whose name is far wider than the list of decks", toolTip.GetToolTip(slides));
                Ui.Click(window, "_slideList_DoubleClick");
                Assert.Equal(new[] { "A deck whose name is far wider than the list of decks" }, Ui.Names(Ui.Field<ListBox>(window, "_playList")));

                // Hovering the short row clears the tip and sets LastSelectedIndex to 1, so that
                // property follows the hovered row.
                Point(slides, "OnMouseMove", MouseButtons.None, 1);
                Assert.Equal("", toolTip.GetToolTip(slides));
                Assert.Equal(1, slides.LastSelectedIndex);

                slides.SetSelected(0, true);
                Point(slides, "OnMouseDown", MouseButtons.Right, 1);
                Assert.Equal(new[] { 1 }, Selected(slides));
            }
        }

        private static void Point(ListBox list, string handler, MouseButtons button, int row)
        {
            // The point lies four pixels inside the row's top-left corner, so it falls within the
            // row whenever rows are taller than four pixels.
            var center = list.GetItemRectangle(row).Location + new Size(4, 4);
            // The handler gets a one-click MouseEventArgs at that point, so no real mouse is
            // needed.
            Ui.Call(list, handler, new MouseEventArgs(button, 1, center.X, center.Y, 0));
        }

        private static int[] Selected(ListBox list)
        {
            // Copies SelectedIndices into an int array so that the asserts can compare it with
            // one.
            var indices = new int[list.SelectedIndices.Count];
            list.SelectedIndices.CopyTo(indices, 0);
            return indices;
        }
    }
}
