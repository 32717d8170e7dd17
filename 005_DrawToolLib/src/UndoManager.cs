using System.Collections.Generic;

namespace DrawToolLib
{
    /// <summary>
    /// 操作历史管理
    /// The undo history of one GraphicsList: commands up to the current position can be undone,
    /// those after it redone; a new command drops what could be redone.
    /// </summary>
    public class UndoManager
    {
        private GraphicsList graphicsList;
        private List<Command> historyList;
        private int nextUndo;

        public UndoManager(GraphicsList graphicsList)
        {
            this.graphicsList = graphicsList;
            ClearHistory();
        }

        public bool CanUndo
        {
            get { return nextUndo >= 0 && nextUndo < historyList.Count; }
        }

        public bool CanRedo
        {
            get { return nextUndo < historyList.Count - 1; }
        }

        /// <summary>Works on another list from now on, with an empty history.</summary>
        public void ResetManager(GraphicsList graphicsList)
        {
            this.graphicsList = graphicsList;
            ClearHistory();
        }

        public void ClearHistory()
        {
            historyList = new List<Command>();
            nextUndo = -1;
        }

        public void AddCommandToHistory(Command command)
        {
            historyList.RemoveRange(nextUndo + 1, historyList.Count - nextUndo - 1);
            historyList.Add(command);
            nextUndo = historyList.Count - 1;
        }

        public void Undo()
        {
            if (!CanUndo)
                return;
            historyList[nextUndo].Undo(graphicsList);
            nextUndo--;
        }

        public void Redo()
        {
            if (!CanRedo)
                return;
            historyList[nextUndo + 1].Redo(graphicsList);
            nextUndo++;
        }
    }
}
