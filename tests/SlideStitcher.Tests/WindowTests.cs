/*
 * Tests of the main window's commands and its save progress form drive them as a user would
 * through the Ui helpers. Each test starts from a cleaned state and opens the window. Before the
 * action, it queues a handler with OnModal that answers the next modal box. It then calls a
 * private click handler by reflection and checks private fields and the registry afterwards. The
 * handler must be queued before the click, because the click blocks in the modal box's message
 * loop until the timer answers it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Selvivex.SlideStitcher.Tests
{
    /// <summary>
    /// Registration, About, Exit, the layout, and the progress form of a save.
    /// </summary>
    public class WindowTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so this constructor gives every test an empty
        /// registry and no slide folder.
        /// </summary>
        public WindowTests()
        {
            Ui.Clean();
        }

        [Fact]
        public void WrongRegistrationCodeLeavesTheProgramUnregistered()
        {
            using (var window = Ui.Start())
            {
                string code = null;
                var captions = new List<string>();
                Ui.OnModal(form =>
                {
                    if (form is RegisterDialog dialog)
                    {
                        // The code is typed with spaces and lower case; the expected "ABCDEF-123"
                        // shows that RegistrationCode trims it and upper-cases it.
                        Ui.Field<TextBox>(dialog, "_registrationCodeTextBox").Text = " abcdef-123 ";
                        code = dialog.RegistrationCode;
                        form.DialogResult = DialogResult.OK;
                        // Returning false keeps the timer polling, so the message box opened after
                        // the rejected code is also handled. That box's caption is the only one
                        // collected.
                        return false;
                    }

                    captions.Add(form.Text);
                    form.DialogResult = DialogResult.OK;
                    return true;
                });
                Ui.Click(window, "_registerMenuItem_Click");

                Assert.Equal("ABCDEF-123", code);
                Assert.Equal(new[] { "Invalid Registration Code" }, captions);
                Assert.False(Utility.IsRegistered());
                // The menu item stays enabled so the user can try again.
                Assert.True(Ui.Field<MenuItem>(window, "_registerMenuItem").Enabled);
                Assert.Equal("", Registry.GetString(Registry.RootKey.CurrentUser, Constants.RegInfo.RegistrationKeyRegistryValueName));
            }
        }

        [Fact]
        public void AboutShowsItsTextsAndClosesWithOk()
        {
            using (var window = Ui.Start())
            {
                var texts = new List<string>();
                Ui.OnModal(form =>
                {
                    texts.Add(form.Text);
                    foreach (var label in new[] { "_aboutLabel", "_copyrightLabel", "_copyrightMessageLabel" })
                    {
                        texts.Add(Ui.Field<Label>(form, label).Text);
                    }

                    // The box is closed by clicking its button rather than by setting
                    // DialogResult, so the button's own wiring is tested too.
                    Ui.Field<Button>(form, "_okButton").PerformClick();
                    return true;
                });
                Ui.Click(window, "_aboutMenuItem_Click");

                Assert.Equal(new[]
                {
                    Utility.GetString(Constants.Strings.AboutDlgTitle), Utility.GetString(Constants.Strings.AboutMessage),
                    Utility.GetString(Constants.Strings.Copyright), Utility.GetString(Constants.Strings.CopyrightMessage)
                }, texts);
                Assert.DoesNotContain(null, texts);
            }
        }

        [Fact]
        public void ProgressReportsMoveTheBarAndTheCompletingOneEndsWithOk()
        {
            using (var progress = new ProgressForm(2, Path.Combine(Ui.Home, "Stitched.ppt")))
            {
                var bar = Ui.Field<ProgressBar>(progress, "_progressBar");
                var values = new List<int>();
                var offered = false;
                Ui.OnModal(form =>
                {
                    // The delegate runs on the form's thread with a caption, the slides done so
                    // far and a completion flag; 1 of 2 leaves the bar at 1.
                    form.Invoke(progress.ProgressDelegate, "Stitching A", 1, false);
                    values.Add(bar.Value);
                    Ui.Field<Button>(form, "_button").PerformClick();
                    return true;
                });
                // Before the completing report, the form's button ends the dialog with Cancel.
                Assert.Equal(DialogResult.Cancel, progress.ShowDialog());

                Ui.OnModal(form =>
                {
                    form.Invoke(progress.ProgressDelegate, "Complete", 2, true);
                    values.Add(bar.Value);
                    // The result link is read before the click, while the form is still open; it
                    // is shown only after completion.
                    offered = Ui.Field<LinkLabel>(form, "_viewResultLink").Visible;
                    Ui.Field<Button>(form, "_button").PerformClick();
                    return true;
                });
                Assert.Equal(DialogResult.OK, progress.ShowDialog());
                Assert.Equal(new[] { 1, 2 }, values);
                Assert.True(offered);
            }
        }

        [Fact]
        public void ExitClosesTheWindowAndTheRegistryKeys()
        {
            var window = Ui.Start();
            Ui.Click(window, "_exitMenuItem_Click");

            Assert.True(window.IsDisposed);
            // The key field is private and static, so it is read by reflection with a null target.
            Assert.Null(typeof(Registry).GetField("_currentUserSlideStitcherKey", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null));
        }

        [Fact]
        public void LayoutFollowsTheWindowSize()
        {
            using (var window = Ui.Start())
            {
                // The play list sits two thirds across: at width 900 that is 600, as checked after
                // the resize.
                Assert.Equal(window.Width * 2 / 3, Ui.Field<ListBox>(window, "_playList").Left);
                window.Size = new Size(900, 600);
                Application.DoEvents();

                Assert.Equal(new Point(600, 40), Ui.Field<ListBox>(window, "_playList").Location);
                Assert.Equal(new Point(260, 40), Ui.Field<ListBox>(window, "_slideList").Location);
                Assert.Equal(new Point(600, 520), Ui.Field<LinkLabel>(window, "_saveBtn").Location);
                Assert.Equal(842, Ui.Field<PictureBox>(window, "_upBtn").Left);
            }
        }
    }
}
