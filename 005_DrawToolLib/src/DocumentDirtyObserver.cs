namespace DrawToolLib
{
    /// <summary>Told when a GraphicsList's Dirty flag is set (DrawArea repaints).</summary>
    public interface DocumentDirtyObserver
    {
        void IsDirty(GraphicsList gList);
    }
}
