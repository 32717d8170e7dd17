using WeifenLuo.WinFormsUI.Docking;

namespace DockForms
{
    /// <summary>
    /// Base of the dock windows that sit beside the labels (label explorer, property window): they
    /// dock at the sides or float, never among the documents.
    /// </summary>
    public class ToolWindow : DockContent
    {
        public ToolWindow()
        {
            DockAreas = DockAreas.DockLeft | DockAreas.DockRight | DockAreas.DockTop | DockAreas.DockBottom | DockAreas.Float;
        }
    }
}
