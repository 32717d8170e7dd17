namespace NorviTra
{
    /// <summary>Page units of a label (LabelPage.Unit).</summary>
    public static class BaseSetting
    {
        /// <summary>Inches: the page dialog's inch factor (25.4) turns the size into millimetres.</summary>
        public const string HUNDRED = "inch";
    }
}
