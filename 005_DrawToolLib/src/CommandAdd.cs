namespace DrawToolLib
{
    /// <summary>An object was added on top: undo takes it away, redo puts a copy back on top.</summary>
    public class CommandAdd : Command
    {
        private DrawObject drawObject;

        public CommandAdd(DrawObject drawObject)
        {
            // A copy is kept, so later edits of the object on the canvas don't change it.
            this.drawObject = drawObject.Clone();
        }

        public override void Undo(GraphicsList list)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].ID == drawObject.ID)
                {
                    list.RemoveAt(i);
                    break;
                }
            }
        }

        public override void Redo(GraphicsList list)
        {
            list.UnselectAll();
            list.Add(drawObject.Clone());
        }
    }
}
