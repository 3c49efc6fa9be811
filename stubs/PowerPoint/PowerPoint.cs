// Stand-in for PowerPoint, a host program that SlideStitcher drives through its type library on
// Windows; Mono has no COM. Only the types and members that SlideStitcher names. A deck here is a
// UTF-8 text file with one slide a line: the slide's design name, a tab, the slide's text.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Microsoft.Office.Core;

namespace PowerPoint
{
    public enum PpSaveAsFileType
    {
        ppSaveAsPresentation = 1,
        ppSaveAsHTML,
        ppSaveAsJPG,
        ppSaveAsGIF
    }

    public class Application
    {
        public Presentations Presentations { get; } = new Presentations();

        /// <summary>
        /// Quit does nothing in this stub, whereas PowerPoint's Quit closes the running program.
        /// </summary>
        public void Quit()
        {
        }
    }

    public class ApplicationClass : Application
    {
    }

    public class Presentations
    {
        /// <summary>
        /// This stub ignores readOnly, untitled and withWindow and reads the file as
        /// one-slide-a-line text; PowerPoint opens a presentation file, with or without a window as
        /// asked.
        /// </summary>
        public _Presentation Open(string fileName, MsoTriState readOnly, MsoTriState untitled, MsoTriState withWindow)
        {
            return new _Presentation(Slides.Read(fileName));
        }
    }

    public class _Presentation
    {
        internal _Presentation(List<_Slide> slides)
        {
            Slides = new Slides(slides);
        }

        public Slides Slides { get; }

        /// <summary>
        /// Writes the deck, preceded by a line that names the format and whether fonts are embedded.
        /// </summary>
        public void SaveAs(string fileName, PpSaveAsFileType fileFormat, MsoTriState embedTrueTypeFonts)
        {
            // This stub writes the same text layout whatever fileFormat is given, unlike
            // PowerPoint, whose output depends on the chosen format.
            var text = new StringBuilder();
            text.Append(fileFormat).Append('\t').Append(embedTrueTypeFonts).Append('\n');
            foreach (_Slide slide in Slides)
            {
                text.Append(slide.Design.Name).Append('\t').Append(slide.Text).Append('\n');
            }

            File.WriteAllText(fileName, text.ToString(), new UTF8Encoding(false));
        }

        public void Close()
        {
        }
    }

    public class Slides : IEnumerable
    {
        private readonly List<_Slide> _slides;

        internal Slides(List<_Slide> slides)
        {
            _slides = slides;
        }

        public int Count => _slides.Count;

        /// <summary>
        /// Counts from 1.
        /// </summary>
        public _Slide Item(int index) => _slides[index - 1];

        /// <summary>
        /// Inserts the file's slides after slide index; they take this presentation's design, that
        /// of its first slide.
        /// </summary>
        public void InsertFromFile(string fileName, int index)
        {
            var inserted = Read(fileName);
            if (_slides.Count > 0)
            {
                foreach (var slide in inserted)
                {
                    slide.Design = _slides[0].Design;
                    slide.ColorScheme = _slides[0].ColorScheme;
                }
            }

            _slides.InsertRange(index, inserted);
        }

        public IEnumerator GetEnumerator() => _slides.GetEnumerator();

        internal static List<_Slide> Read(string fileName)
        {
            var slides = new List<_Slide>();
            foreach (var line in File.ReadAllLines(fileName, Encoding.UTF8))
            {
                var parts = line.Split(new[] { '\t' }, 2);
                slides.Add(new _Slide(parts[0], parts.Length > 1 ? parts[1] : string.Empty));
            }

            return slides;
        }
    }

    public class _Slide
    {
        private static int _nextSlideID = 256;

        internal _Slide(string design, string text)
        {
            Design = new Design(design);
            Text = text;
            SlideID = _nextSlideID++;
        }

        internal string Text { get; }

        public Design Design { get; set; }

        public ColorScheme ColorScheme { get; set; } = new ColorScheme();

        public MsoTriState FollowMasterBackground { get; set; } = MsoTriState.msoTrue;

        public ShapeRange Background { get; } = new ShapeRange();

        public int SlideID { get; }

        public Shapes Shapes { get; } = new Shapes();

        public MsoTriState DisplayMasterShapes { get; set; } = MsoTriState.msoTrue;

        /// <summary>
        /// The stand-in renders nothing.
        /// </summary>
        public void Export(string fileName, string filterName, int scaleWidth, int scaleHeight)
        {
        }
    }

    public class Design
    {
        internal Design(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    public class ColorScheme
    {
    }

    public class Shapes : IEnumerable
    {
        /// <summary>
        /// Nothing ever adds to this list, so every slide in this stub has no shapes, whereas a
        /// PowerPoint slide lists the shapes on it.
        /// </summary>
        private readonly List<Shape> _shapes = new List<Shape>();

        public int Count => _shapes.Count;

        public IEnumerator GetEnumerator() => _shapes.GetEnumerator();
    }

    public class Shape
    {
        public MsoTriState Visible { get; set; } = MsoTriState.msoTrue;
    }

    public class ShapeRange
    {
        public FillFormat Fill { get; } = new FillFormat();
    }

    /// <summary>
    /// This stub's ColorFormat carries no colour at all, unlike PowerPoint's, which holds an RGB
    /// value.
    /// </summary>
    public class ColorFormat
    {
    }

    /// <summary>
    /// Keeps what it is given.
    /// </summary>
    public class FillFormat
    {
        public MsoTriState Visible { get; set; } = MsoTriState.msoTrue;

        public ColorFormat ForeColor { get; set; } = new ColorFormat();

        public ColorFormat BackColor { get; set; } = new ColorFormat();

        public float Transparency { get; set; }

        public MsoFillType Type { get; private set; } = MsoFillType.msoFillSolid;

        public MsoTextureType TextureType { get; private set; }

        public MsoPresetTexture PresetTexture { get; private set; }

        public string TextureName { get; private set; } = string.Empty;

        public MsoPatternType Pattern { get; private set; }

        public MsoGradientColorType GradientColorType { get; private set; }

        public MsoGradientStyle GradientStyle { get; private set; }

        public int GradientVariant { get; private set; }

        public float GradientDegree { get; private set; }

        public MsoPresetGradientType PresetGradientType { get; private set; }

        public void Solid()
        {
            Type = MsoFillType.msoFillSolid;
        }

        public void PresetTextured(MsoPresetTexture presetTexture)
        {
            Type = MsoFillType.msoFillTextured;
            TextureType = MsoTextureType.msoTexturePreset;
            PresetTexture = presetTexture;
        }

        public void UserPicture(string pictureFile)
        {
            Type = MsoFillType.msoFillPicture;
            TextureName = pictureFile;
        }

        public void Patterned(MsoPatternType pattern)
        {
            Type = MsoFillType.msoFillPatterned;
            Pattern = pattern;
        }

        public void OneColorGradient(MsoGradientStyle style, int variant, float degree)
        {
            Gradient(MsoGradientColorType.msoGradientOneColor, style, variant);
            GradientDegree = degree;
        }

        public void TwoColorGradient(MsoGradientStyle style, int variant)
        {
            Gradient(MsoGradientColorType.msoGradientTwoColors, style, variant);
        }

        public void PresetGradient(MsoGradientStyle style, int variant, MsoPresetGradientType presetGradientType)
        {
            Gradient(MsoGradientColorType.msoGradientPresetColors, style, variant);
            PresetGradientType = presetGradientType;
        }

        private void Gradient(MsoGradientColorType colorType, MsoGradientStyle style, int variant)
        {
            Type = MsoFillType.msoFillGradient;
            GradientColorType = colorType;
            GradientStyle = style;
            GradientVariant = variant;
        }
    }
}
