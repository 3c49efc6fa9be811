/*
 * Checks the slide-folder side of the main window. Folders added through DirectoryList come back
 * after a restart and are removed only after a Yes. A selected folder lists its .ppt decks and
 * .ppt.lnk shortcuts by bare name, sorted, and leaves other files out. New decks appear after the
 * watcher's event or a refresh. AddFile copies a deck into the current folder but refuses a name
 * that is already there. Deleting the selected decks needs a Yes.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Selvivex.SlideStitcher.Tests
{
    /// <summary>
    /// Slide folders and the decks in them.
    /// </summary>
    public class FolderTests
    {
        /// <summary>
        /// xUnit creates a new instance for every test, so Ui.Clean runs before each one.
        /// </summary>
        public FolderTests()
        {
            Ui.Clean();
        }

        [Fact]
        public void AddedFolderIsRememberedAndRemoveDropsIt()
        {
            var talks = Directory.CreateDirectory(Path.Combine(Ui.Home, "Talks")).FullName;
            using (var window = Ui.Start())
            {
                Ui.Field<DirectoryList>(window, "_directoryList").AddNewSlideDirectory(talks);
            }

            // Both folders are deleted before the next start: the first is made again and
            // watched, and the other, when selected, lists nothing.
            Directory.Delete(Ui.MySlides, true);
            Directory.Delete(talks, true);
            using (var window = Ui.Start())
            {
                var folders = Ui.Field<DirectoryList>(window, "_directoryList");
                // Talks stays listed even though its directory was deleted, so the stored folder
                // list is loaded without checking whether each folder still exists.
                Assert.Equal(new[] { "My Slides", "Talks" }, Ui.Names(folders));
                var slides = Ui.Field<ListBox>(window, "_slideList");
                Ui.Deck(Ui.MySlides, "Intro.ppt", "Ocean", 1);
                // Intro is written after the start, so only the watcher on the recreated My Slides
                // can bring it into the list.
                Ui.Pump();
                Assert.Equal(new[] { "Intro" }, Ui.Names(slides));

                folders.SelectedIndex = 1;
                Assert.Empty(slides.Items);
                Ui.Answer(DialogResult.Yes);
                Ui.Click(window, "_removeSlideFolderButton_LinkClicked");

                Assert.Equal(new[] { "My Slides" }, Ui.Names(folders));
                // The removal also rewrites the stored registry list, which then holds My Slides
                // alone.
                Assert.Equal(new[] { Ui.MySlides }, Registry.GetStrings(Registry.RootKey.CurrentUser, Constants.RegInfo.SlideDirectoriesRegistryValueName));
            }
        }

        [Fact]
        public void SelectedFolderListsDecksAndShortcutsAndF5ShowsNewDecks()
        {
            var talks = Path.Combine(Ui.Home, "Talks");
            Ui.Deck(talks, "Intro.ppt", "Ocean", 1);
            Ui.Deck(talks, "Talk.ppt.lnk", "Ocean", 1);
            Ui.Deck(talks, "notes.txt", "Ocean", 1);
            using (var window = Ui.Start())
            {
                var folders = Ui.Field<DirectoryList>(window, "_directoryList");
                var slides = Ui.Field<ListBox>(window, "_slideList");
                folders.AddNewSlideDirectory(talks);
                folders.SelectedIndex = 1;
                // Of the three files, only Intro.ppt and the shortcut Talk.ppt.lnk are listed,
                // each without its extensions; notes.txt is left out.
                Assert.Equal(new[] { "Intro", "Talk" }, Ui.Names(slides));

                // The watcher's event waits for the window's thread, and then lists the deck once.
                Ui.Deck(talks, "Extra.ppt", "Ocean", 1);
                Thread.Sleep(Ui.WatcherDelay);
                Assert.Equal(new[] { "Intro", "Talk" }, Ui.Names(slides));
                Ui.Pump();
                // The list stays sorted by name, so Extra goes in first rather than at the end.
                Assert.Equal(new[] { "Extra", "Intro", "Talk" }, Ui.Names(slides));

                Ui.Deck(talks, "Late.ppt", "Ocean", 1);
                // Late is written with no wait and no pump, so the list can hold Late right after
                // the click only because the refresh handler rereads the folder itself.
                Ui.Click(window, "_refreshMenuItem_Click");
                Assert.Equal(new[] { "Extra", "Intro", "Late", "Talk" }, Ui.Names(slides));
            }
        }

        [Fact]
        public void AddFileCopiesTheDeckIntoTheCurrentFolder()
        {
            var deck = Ui.Deck(Path.Combine(Ui.Home, "Elsewhere"), "New.ppt", "Ocean", 1);
            using (var window = Ui.Start())
            {
                var slides = Ui.Field<ListBox>(window, "_slideList");
                Ui.Call(window, "AddFile", deck);
                Thread.Sleep(Ui.WatcherDelay);
                Assert.Empty(slides.Items);

                window.RefreshSlideList(Ui.MySlides);
                Ui.Pump();
                Assert.True(File.Exists(Path.Combine(Ui.MySlides, "New.ppt")));
                Assert.Equal(new[] { "New" }, Ui.Names(slides));

                // A deck of the same name is refused with a box, and the one in the folder stays.
                var captions = new List<string>();
                Ui.Answer(DialogResult.OK, captions);
                // This second New.ppt comes from another folder and has design Desert, so if the
                // text in My Slides still matches the first deck, it was not overwritten.
                Ui.Call(window, "AddFile", Ui.Deck(Path.Combine(Ui.Home, "Other"), "New.ppt", "Desert", 1));
                // The refused copy shows exactly one box, captioned Error.
                Assert.Equal(new[] { "Error" }, captions);
                Assert.Equal(File.ReadAllText(deck), File.ReadAllText(Path.Combine(Ui.MySlides, "New.ppt")));
            }
        }

        [Fact]
        public void DeleteRemovesTheSelectedDecksOnlyWhenConfirmed()
        {
            var first = Ui.Deck(Ui.MySlides, "A.ppt", "Ocean", 1);
            var second = Ui.Deck(Ui.MySlides, "B.ppt", "Ocean", 1);
            using (var window = Ui.Start())
            {
                var slides = Ui.Field<ListBox>(window, "_slideList");
                slides.SetSelected(0, true);
                slides.SetSelected(1, true);

                // With No both files stay. With Yes both selected decks are deleted in one go, and
                // the list is empty once the pump has run.
                Ui.Answer(DialogResult.No);
                Ui.Click(window, "_deleteSlideBtn_LinkClicked");
                Assert.True(File.Exists(first) && File.Exists(second));

                Ui.Answer(DialogResult.Yes);
                Ui.Click(window, "_deleteSlideBtn_LinkClicked");
                Assert.False(File.Exists(first) || File.Exists(second));
                Ui.Pump();
                Assert.Empty(slides.Items);
            }
        }
    }
}
