namespace DrawToolLib
{
    /// <summary>
    /// 操作命令基类
    /// One step of the undo history.
    /// </summary>
    public abstract class Command
    {
        public abstract void Undo(GraphicsList list);

        public abstract void Redo(GraphicsList list);
    }
}
