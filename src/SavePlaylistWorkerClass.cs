/*
 * Builds one presentation from a list of slide files by automating PowerPoint, then saves it in
 * the chosen format. The owner builds the worker with a save path, an ordered file list and
 * options, then calls RunProcess. Cancel sets a flag that the run checks before the first file,
 * before each later file and before saving. The first file becomes the base presentation, each
 * later file's slides are appended to it, and unless the first design is kept each appended slide
 * gets its source slide's scheme, design and custom background. Progress goes to the owning
 * control's thread through BeginInvoke as a status text, a file count and a completion flag.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Microsoft.Office.Core;

namespace Selvivex.SlideStitcher;

/// <summary>
/// A thread-aware background worker to do the background saving of a playlist.
/// </summary>
public class SavePlaylistWorkerClass
{
    /// <summary>
    /// Control whose BeginInvoke carries progress calls onto the thread that owns it; it is the
    /// sender passed to the constructor.
    /// </summary>
    private ContainerControl? _container;

    /// <summary>
    /// Set by Cancel and read by the run; the run also sets it after a failure, which suppresses
    /// the completion report.
    /// </summary>
    private bool _cancel;

    private bool _embedFonts;

    /// <summary>
    /// Save dialog filter index, turned into a PowerPoint file format by Utility at save time.
    /// </summary>
    private int _filterIndex;

    private string _savePath = string.Empty;

    /// <summary>
    /// Ordered input files; the first becomes the base presentation and the rest are appended in
    /// this order.
    /// </summary>
    private string[] _slidePaths = Array.Empty<string>();

    /// <summary>
    /// When true, appended slides keep the design they take on from the base presentation, and no
    /// per-slide formatting is copied.
    /// </summary>
    private bool _useFirstSlideDesign;

    private int _totalProgress;

    /// <summary>
    /// Called with three arguments: status text, number of files handled so far, and whether the
    /// run has finished.
    /// </summary>
    private Delegate? _progressDelegate;

    /// <summary>
    /// Initializes a new instance of the SavePlaylistWorkerClass.
    /// </summary>
    public SavePlaylistWorkerClass()
    {
    }

    /// <summary>
    /// Initializes a new instance of the SavePlaylistWorkerClass.
    /// </summary>
    /// <param name="progressDelegate">The delegate to call to report progress.</param>
    /// <param name="sender">The containing control.</param>
    /// <param name="savePath">The path to save the resultant playlist to.</param>
    /// <param name="slidePaths">The slides to stitch together.</param>
    /// <param name="embedFonts">Whether fonts will be embedded.</param>
    /// <param name="filterIndex">The filter index used.</param>
    /// <param name="useFirstSlideDesign">Whether to use the first slide design for all slides.</param>
    public SavePlaylistWorkerClass(Delegate progressDelegate, ContainerControl sender, string savePath, string[] slidePaths, bool embedFonts, int filterIndex, bool useFirstSlideDesign)
    {
        _container = sender;
        _savePath = savePath;
        _totalProgress = slidePaths.Length;
        _slidePaths = slidePaths;
        _progressDelegate = progressDelegate;
        _embedFonts = embedFonts;
        _filterIndex = filterIndex;
        _useFirstSlideDesign = useFirstSlideDesign;

        _cancel = false;
    }

    /// <summary>
    /// Runs the processing.
    /// </summary>
    public void RunProcess()
    {
        LocalRunProcess();
    }

    /// <summary>
    /// Cancels the save playlist operation.
    /// </summary>
    public void Cancel()
    {
        _cancel = true;
    }

    /// <summary>
    /// For four files the progress numbers run 0, 1, 2 and 3 as each file starts, 4 while saving,
    /// and 4 again with the completion flag set at the end.
    /// </summary>
    private void LocalRunProcess()
    {
        // Status texts that name a file are shortened with this length before display.
        var maxLength = 33;

        PowerPoint.Application? ppApp = null;
        try
        {
            try
            {
                ppApp = new PowerPoint.ApplicationClass();
                PowerPoint._Presentation? ppPres = null;
                if (!_cancel)
                {
                    _container.BeginInvoke(_progressDelegate, new object[] { Utility.GetShortString(Utility.GetString(Constants.Strings.CurrentFileStatus, Path.GetFileNameWithoutExtension(_slidePaths[0])), maxLength), 0, false });

                    // Opened read-only, as untitled and with no window, so the first file on disk
                    // is not written; the result reaches disk only through SaveAs.
                    ppPres = ppApp.Presentations.Open(_slidePaths[0], MsoTriState.msoCTrue, MsoTriState.msoCTrue, MsoTriState.msoFalse);
                }

                // The cancel flag is checked at the head of each pass, so a file already being
                // appended and formatted is finished before the run stops.
                for (var index = 1; index < _slidePaths.Length && !_cancel; index++)
                {
                    _container.BeginInvoke(_progressDelegate, new object[] { Utility.GetShortString(Utility.GetString(Constants.Strings.CurrentFileStatus, Path.GetFileNameWithoutExtension(_slidePaths[index])), maxLength), index, false });

                    // Slide count before the insert; InsertFromFile puts the new slides after that
                    // position, so the copy of source slide n lands at previousIndex + n. With 5
                    // base slides and a 3-slide file, the new slides are 6, 7 and 8.
                    var previousIndex = ppPres.Slides.Count;
                    ppPres.Slides.InsertFromFile(_slidePaths[index], ppPres.Slides.Count);
                    if (!_useFirstSlideDesign)
                    {
                        PowerPoint._Presentation? ppTempPres = null;
                        try
                        {
                            // The source file is opened a second time, read-only and windowless,
                            // because inserted slides take on the base presentation's design and
                            // the source's own formatting is needed to restore it.
                            ppTempPres = ppApp.Presentations.Open(_slidePaths[index], MsoTriState.msoCTrue, MsoTriState.msoCTrue, MsoTriState.msoFalse);
                            var tempIndex = 1;
                            foreach (PowerPoint._Slide slide in ppTempPres.Slides)
                            {
                                var newSlide = ppPres.Slides.Item(previousIndex + tempIndex);
                                newSlide.ColorScheme = slide.ColorScheme;
                                newSlide.Design = slide.Design;
                                // Backgrounds are copied only for slides that override the master;
                                // the others follow the master of the design just assigned.
                                if (slide.FollowMasterBackground == MsoTriState.msoFalse)
                                {
                                    newSlide.FollowMasterBackground = MsoTriState.msoFalse;

                                    newSlide.Background.Fill.Visible = slide.Background.Fill.Visible;
                                    newSlide.Background.Fill.ForeColor = slide.Background.Fill.ForeColor;
                                    newSlide.Background.Fill.BackColor = slide.Background.Fill.BackColor;
                                    switch (slide.Background.Fill.Type)
                                    {
                                        case MsoFillType.msoFillTextured:
                                            switch (slide.Background.Fill.TextureType)
                                            {
                                                case MsoTextureType.msoTexturePreset:
                                                    newSlide.Background.Fill.PresetTextured(slide.Background.Fill.PresetTexture);
                                                    break;
                                                case MsoTextureType.msoTextureUserDefined:
                                                    CopyBackgroundImage(slide, newSlide);
                                                    break;
                                            }

                                            break;
                                        case MsoFillType.msoFillSolid:
                                            // Transparency is reset before Solid so the copied
                                            // fore color shows fully.
                                            newSlide.Background.Fill.Transparency = 0;
                                            newSlide.Background.Fill.Solid();
                                            break;
                                        // Picture fills, like user-defined textures, are not
                                        // copied as fill settings; the background is rendered to
                                        // an image and applied as a picture instead.
                                        case MsoFillType.msoFillPicture:
                                            CopyBackgroundImage(slide, newSlide);
                                            break;
                                        case MsoFillType.msoFillPatterned:
                                            newSlide.Background.Fill.Patterned(slide.Background.Fill.Pattern);
                                            break;
                                        case MsoFillType.msoFillGradient:
                                            switch (slide.Background.Fill.GradientColorType)
                                            {
                                                case MsoGradientColorType.msoGradientOneColor:
                                                    // Only the one-color form takes the gradient degree;
                                                    // the colors come from the fore and back colors
                                                    // already copied above.
                                                    newSlide.Background.Fill.OneColorGradient(slide.Background.Fill.GradientStyle, slide.Background.Fill.GradientVariant, slide.Background.Fill.GradientDegree);
                                                    break;
                                                case MsoGradientColorType.msoGradientTwoColors:
                                                    newSlide.Background.Fill.TwoColorGradient(slide.Background.Fill.GradientStyle, slide.Background.Fill.GradientVariant);
                                                    break;
                                                case MsoGradientColorType.msoGradientPresetColors:
                                                    newSlide.Background.Fill.PresetGradient(slide.Background.Fill.GradientStyle, slide.Background.Fill.GradientVariant, slide.Background.Fill.PresetGradientType);
                                                    break;
                                            }

                                            break;
                                    }
                                }

                                tempIndex++;
                            }
                        }
                        finally
                        {
                            // Closed in a finally so a failure while copying formatting does not
                            // leave the second copy open in PowerPoint.
                            if (ppTempPres != null)
                            {
                                ppTempPres.Close();
                            }
                        }
                    }
                }

                if (!_cancel)
                {
                    _container.BeginInvoke(_progressDelegate, new object[] { Utility.GetString(Constants.Strings.SavingStatus, null), _slidePaths.Length, false });

                    // Fonts are embedded only when requested; the format comes from the filter
                    // index chosen in the save dialog.
                    ppPres.SaveAs(_savePath, Utility.GetPowerPointFileFormatFromFilterIndex(_filterIndex), _embedFonts ? MsoTriState.msoTrue : MsoTriState.msoFalse);
                }

                ppPres?.Close();
            }
            catch (Exception ex)
            {
                // Any automation failure is reported to the user, and the run then ends as a
                // cancelled one does, with no completion report.
                _cancel = true;
                MessageBox.Show(Utility.GetString(Constants.Strings.ErrorAutomatingPowerPoint) + "\n" + ex.Message, Utility.GetString(Constants.Strings.ErrorDialogTitle));
            }
        }
        finally
        {
            // Quit runs even after an error, so the PowerPoint instance started above does not
            // stay running.
            ppApp?.Quit();
        }

        if (!_cancel)
        {
            // Only a run that was neither cancelled nor failed sends this final report with the
            // completion flag set.
            _container.BeginInvoke(_progressDelegate, new object[] { Utility.GetString(Constants.Strings.CompleteStatus, null), _slidePaths.Length, true });
        }
    }

    /// <summary>
    /// Reproduces an image background by exporting the source slide with its shapes and master
    /// shapes hidden, so only the background is rendered, then using that image as the target's
    /// picture fill.
    /// </summary>
    private void CopyBackgroundImage(PowerPoint._Slide sourceSlide, PowerPoint._Slide targetSlide)
    {
        var tempPath = Path.GetTempPath();
        var name = string.Empty;
        switch (sourceSlide.Background.Fill.Type)
        {
            case MsoFillType.msoFillTextured:
                name = sourceSlide.Background.Fill.TextureName;
                break;
            case MsoFillType.msoFillPicture:
                name = "Picture";
                break;
            default:
                name = "Background";
                break;
        }

        // The slide ID keeps names distinct between slides: a picture fill on slide ID 256 gives
        // Picture256.png in the temp folder.
        var pngPath = Path.Combine(tempPath, Path.ChangeExtension(name + sourceSlide.SlideID.ToString(CultureInfo.InvariantCulture), "png"));

        if (sourceSlide.Shapes.Count > 0)
        {
            foreach (PowerPoint.Shape shape in sourceSlide.Shapes)
            {
                shape.Visible = MsoTriState.msoFalse;
            }
        }

        var wasVisible = sourceSlide.DisplayMasterShapes;
        sourceSlide.DisplayMasterShapes = MsoTriState.msoFalse;

        // Export is given 100 for both width and height.
        sourceSlide.Export(pngPath, "PNG", 100, 100);
        targetSlide.Background.Fill.UserPicture(pngPath);
        try
        {
            // A file that cannot be deleted stays in the temp folder; the error is ignored so the
            // stitching continues.
            File.Delete(pngPath);
        }
        catch (Exception)
        {
        }

        // Puts the master shapes setting back as it was before the export.
        sourceSlide.DisplayMasterShapes = wasVisible;

        if (sourceSlide.Shapes.Count > 0)
        {
            foreach (PowerPoint.Shape shape in sourceSlide.Shapes)
            {
                shape.Visible = MsoTriState.msoTrue;
            }
        }
    }
}
