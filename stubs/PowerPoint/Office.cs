// Stand-in for the Office enums of PowerPoint's type library (PowerPoint is a host program that
// Mono cannot drive): only the types and members that SlideStitcher names.
namespace Microsoft.Office.Core
{
    public enum MsoTriState
    {
        msoFalse = 0,
        msoTrue = -1,
        msoCTrue = 1
    }

    public enum MsoFillType
    {
        msoFillSolid = 1,
        msoFillPatterned,
        msoFillGradient,
        msoFillTextured,
        msoFillPicture
    }

    public enum MsoTextureType
    {
        msoTexturePreset = 1,
        msoTextureUserDefined
    }

    public enum MsoGradientColorType
    {
        msoGradientOneColor = 1,
        msoGradientTwoColors,
        msoGradientPresetColors
    }

    // The values of these are only handed from one fill to another.
    public enum MsoPresetTexture { }

    public enum MsoPatternType { }

    public enum MsoGradientStyle { }

    public enum MsoPresetGradientType { }
}
