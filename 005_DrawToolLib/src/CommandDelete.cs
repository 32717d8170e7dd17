using System.Collections.Generic;

namespace DrawToolLib
{
    /// <summary>
    /// The selection was deleted. Built before the delete, it keeps copies of the selected objects
    /// with their places: undo puts them back there, redo deletes them again.
    /// </summary>
    public class CommandDelete : Command
    {
        private List<KeyValuePair<int, DrawObject>> deleted = new List<KeyValuePair<int, DrawObject>>();

        public CommandDelete(GraphicsList list)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].Selected)
                    deleted.Add(new KeyValuePair<int, DrawObject>(i, list[i].Clone()));
            }
        }

        public override void Undo(GraphicsList list)
        {
            list.UnselectAll();
            foreach (KeyValuePair<int, DrawObject> item in deleted)
                list.Insert(item.Key, item.Value.Clone());
        }

        public override void Redo(GraphicsList list)
        {
            foreach (KeyValuePair<int, DrawObject> item in deleted)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i].ID == item.Value.ID)
                    {
                        list.RemoveAt(i);
                        break;
                    }
                }
            }
        }
    }
}
