namespace DockForms
{
    /// <summary>
    /// Keys of the property edits that MainForm handles itself rather than pass to the objects.
    /// </summary>
    public static class PropertyKeys
    {
        /// <summary>An edit under this key changes what the label explorer shows (the names).</summary>
        public static readonly string RefreshExplorerKey = "Name";

        /// <summary>Canvas edit: the page's URL number (LabelPage.URLNumber), sent as text.</summary>
        public const string UrlNumber = "URLNumber";

        /// <summary>Canvas edit: the page's background picture (LabelPage.CanvasImage), a Bitmap or null.</summary>
        public const string CanvasImage = "CanvasImage";
    }
}
