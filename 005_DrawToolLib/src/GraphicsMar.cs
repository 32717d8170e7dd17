namespace DrawToolLib
{
    /// <summary>
    /// What a preview loads data for: every drawing object is one. DataVolume is the number of
    /// records the last LoadData.loadGraphicsDatas found (one label a record).
    /// </summary>
    public abstract class GraphicsMar
    {
        public static int DataVolume { get; set; }
    }
}
