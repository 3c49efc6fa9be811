using System.IO;
using System.Windows.Forms;
using Xunit;

namespace Selvivex.SlideStitcher.Tests
{
    /// <summary>
    /// Stitching the playlist with the PowerPoint stand-in, and the settings it uses.
    /// </summary>
    public class SaveTests
    {
        private readonly string _first;
        private readonly string _second;
        private readonly string _saved = Path.Combine(Ui.Home, "Stitched.ppt");

        public SaveTests()
        {
            Ui.Clean();
            // The file must be removed here because one test asserts that _saved does not exist.
            File.Delete(_saved);
            // As the expected lines show, First has two slides of design Ocean and Second has
            // three of Desert.
            _first = Ui.Deck(Ui.MySlides, "First.ppt", "Ocean", 2);
            _second = Ui.Deck(Ui.MySlides, "Second.ppt", "Desert", 3);
        }

        [Fact]
        public void SaveStitchesTheDecksInPlaylistOrderEachWithItsDesign()
        {
            using (var window = Ui.Start())
            {
                Save(window, 1);
            }

            // Second comes first because Save passes the playlist as Second, First. Filter index 1
            // gives ppSaveAsPresentation, and with the settings left alone, fonts are not
            // embedded.
            Assert.Equal(new[]
            {
                "ppSaveAsPresentation\tmsoFalse",
                "Desert\tSecond.ppt 1", "Desert\tSecond.ppt 2", "Desert\tSecond.ppt 3",
                "Ocean\tFirst.ppt 1", "Ocean\tFirst.ppt 2"
            }, File.ReadAllLines(_saved));
        }

        [Fact]
        public void SettingsSavedByOkAreLoadedAgainAndUsedBySave()
        {
            using (var window = Ui.Start())
            {
                Ui.OnModal(form =>
                {
                    Ui.Field<CheckBox>(form, "_checkboxEmbedTrueTypeFonts").Checked = true;
                    Ui.Field<CheckBox>(form, "_checkboxUseFirstSlideDesign").Checked = true;
                    Ui.Field<Button>(form, "_btnOk").PerformClick();
                    return true;
                });
                Ui.Click(window, "_settingsMenuItem_Click");

                // A fresh SettingsDlg reads the stored values through LoadSettings, so both ticks
                // must have been saved by OK and not merely kept in the first dialog.
                using (var settings = new SettingsDlg())
                {
                    settings.LoadSettings();
                    Assert.True(Ui.Field<CheckBox>(settings, "_checkboxEmbedTrueTypeFonts").Checked);
                    Assert.True(Ui.Field<CheckBox>(settings, "_checkboxUseFirstSlideDesign").Checked);
                }

                Save(window, 2);
            }

            // With the first-slide design on, First's slides take Desert, the design of the
            // stitched deck's first slide; filter index 2 gives HTML, and fonts are embedded.
            Assert.Equal(new[]
            {
                "ppSaveAsHTML\tmsoTrue",
                "Desert\tSecond.ppt 1", "Desert\tSecond.ppt 2", "Desert\tSecond.ppt 3",
                "Desert\tFirst.ppt 1", "Desert\tFirst.ppt 2"
            }, File.ReadAllLines(_saved));
        }

        [Fact]
        public void CancelBeforeTheRunSavesNothing()
        {
            using (var window = Ui.Start())
            using (var progress = new ProgressForm(2, _saved))
            {
                var worker = new SavePlaylistWorkerClass(progress.ProgressDelegate, window, _saved, new[] { _first, _second }, false, 1, false);
                worker.Cancel();
                worker.RunProcess();
            }

            Assert.False(File.Exists(_saved));
        }

        [Fact]
        public void FilterIndexChoosesTheFormat()
        {
            Assert.Equal(PowerPoint.PpSaveAsFileType.ppSaveAsPresentation, Utility.GetPowerPointFileFormatFromFilterIndex(1));
            Assert.Equal(PowerPoint.PpSaveAsFileType.ppSaveAsHTML, Utility.GetPowerPointFileFormatFromFilterIndex(2));
            Assert.Equal(PowerPoint.PpSaveAsFileType.ppSaveAsJPG, Utility.GetPowerPointFileFormatFromFilterIndex(3));
            Assert.Equal(PowerPoint.PpSaveAsFileType.ppSaveAsGIF, Utility.GetPowerPointFileFormatFromFilterIndex(4));
            // An index beyond the four filters falls back to ppSaveAsPresentation.
            Assert.Equal(PowerPoint.PpSaveAsFileType.ppSaveAsPresentation, Utility.GetPowerPointFileFormatFromFilterIndex(5));
        }

        /// <summary>
        /// Saves the playlist Second, First as the Save link does once its dialog is answered, and
        /// presses OK when the progress form offers it.
        /// </summary>
        private void Save(SlideStitcher window, int filterIndex)
        {
            Ui.OnModal(form =>
            {
                var button = Ui.Field<Button>(form, "_button");
                // The button turns to OK only on the completing report, so OK is pressed only once
                // the save is done.
                if (button.DialogResult == DialogResult.OK)
                {
                    button.PerformClick();
                }

                return button.DialogResult == DialogResult.OK;
            });
            Ui.Call(window, "SavePlayList", _saved, new[] { _second, _first }, filterIndex);
        }
    }
}
