using System.Collections.Generic;

namespace DrawToolLib
{
    /// <summary>
    /// The selected objects were changed (moved, resized, aligned, given other properties).
    /// Built before the change, it keeps copies of them; NewState keeps copies after it. Undo and
    /// redo put the matching copy, found by ID, in each object's place.
    /// </summary>
    public class CommandChangeState : Command
    {
        private List<DrawObject> listBefore;
        private List<DrawObject> listAfter;

        public CommandChangeState(GraphicsList list)
        {
            listBefore = Snapshot(list);
        }

        /// <summary>Keeps the state after the change.</summary>
        public void NewState(GraphicsList list)
        {
            listAfter = Snapshot(list);
        }

        public override void Undo(GraphicsList list)
        {
            Replace(list, listBefore);
        }

        public override void Redo(GraphicsList list)
        {
            Replace(list, listAfter);
        }

        private static List<DrawObject> Snapshot(GraphicsList list)
        {
            List<DrawObject> copies = new List<DrawObject>();
            foreach (DrawObject o in list.Selection)
                copies.Add(o.Clone());
            return copies;
        }

        private static void Replace(GraphicsList list, List<DrawObject> copies)
        {
            if (copies == null)
                return;
            for (int i = 0; i < list.Count; i++)
            {
                foreach (DrawObject copy in copies)
                {
                    if (copy.ID == list[i].ID)
                    {
                        list.Replace(i, copy.Clone());
                        break;
                    }
                }
            }
        }
    }
}
