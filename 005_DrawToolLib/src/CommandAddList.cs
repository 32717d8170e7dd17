using System.Collections.Generic;

namespace DrawToolLib
{
    /// <summary>Objects were pasted on top: undo takes them away, redo puts copies back in their order.</summary>
    public class CommandAddList : Command
    {
        private List<DrawObject> drawObjects = new List<DrawObject>();

        /// <summary>
        /// Undo finds objects by ID, so these clones must keep their originals' IDs.
        /// </summary>
        public CommandAddList(List<DrawObject> list)
        {
            foreach (DrawObject o in list)
                drawObjects.Add(o.Clone());
        }

        public override void Undo(GraphicsList list)
        {
            foreach (DrawObject o in drawObjects)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i].ID == o.ID)
                    {
                        list.RemoveAt(i);
                        // Only the first object with that ID is removed.
                        break;
                    }
                }
            }
        }

        public override void Redo(GraphicsList list)
        {
            // Fresh clones on each redo keep the stored copies out of the list.
            List<DrawObject> copies = new List<DrawObject>();
            foreach (DrawObject o in drawObjects)
                copies.Add(o.Clone());
            list.AddList(copies);
        }
    }
}
