namespace Selvivex.SlideStitcher;

/// <summary>
/// A class that wraps a path and name, used in listboxes and comboboxes, to ensure all
/// names in the list are unique (after removing the extension).
/// </summary>
public class SlideListItem
{
    private string _name;
    private string _path;

    /// <summary>
    /// The name is what the list shows; the path identifies the file behind it.
    /// </summary>
    public SlideListItem(string name, string path)
    {
        _name = name;
        _path = path;
    }

    /// <summary>
    /// Returns the name because list boxes and combo boxes show items by their ToString.
    /// </summary>
    public override string ToString()
    {
        return _name;
    }

    public string Name => _name;

    public string Path => _path;
}
