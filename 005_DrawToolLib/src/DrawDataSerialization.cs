namespace DrawToolLib
{
    /// <summary>A label's page and objects together.</summary>
    public class DrawDataSerialization
    {
        public PictureArea Area { get; set; }

        public GraphicsList List { get; set; }
    }
}
