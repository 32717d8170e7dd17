using System;
using System.Drawing;
using System.Windows.Forms;

namespace CustomControls.CloudControls
{
    /// <summary>
    /// One category entry of the shared templates: its name, an arrow when it has sub-categories
    /// (pointing down while they are shown), and the chosen entry in the program's blue. A click
    /// raises OpenClick.
    /// </summary>
    public class ucSharedTemplateItems : UserControl
    {
        public delegate void OpenFileClickEventHandler(object sender, EventArgs e);

        public event OpenFileClickEventHandler OpenClick;

        private readonly Label lbText = new Label();
        private readonly Label lbArrow = new Label();
        private bool hasChilren = true;
        private bool itemSelect;

        public ucSharedTemplateItems()
        {
            Size = new Size(180, 40);
            Cursor = Cursors.Hand;
            lbArrow.Dock = DockStyle.Right;
            lbArrow.Width = 24;
            lbArrow.TextAlign = ContentAlignment.MiddleCenter;
            lbText.Dock = DockStyle.Fill;
            lbText.TextAlign = ContentAlignment.MiddleLeft;
            lbText.Padding = new Padding(12, 0, 0, 0);
            lbText.Click += (sender, e) => OpenClick?.Invoke(this, e);
            lbArrow.Click += (sender, e) => OpenClick?.Invoke(this, e);
            Click += (sender, e) => OpenClick?.Invoke(this, e);
            Controls.Add(lbText);
            Controls.Add(lbArrow);
            ShowState();
        }

        public string ButtonText
        {
            get { return lbText.Text; }
            set { lbText.Text = value; }
        }

        /// <summary>True (the default) when the entry has sub-categories to show or hide.</summary>
        public bool HasChilren
        {
            get { return hasChilren; }
            set
            {
                hasChilren = value;
                ShowState();
            }
        }

        /// <summary>The chosen entry; for an entry with sub-categories, whether they are shown.</summary>
        public bool ItemSelect
        {
            get { return itemSelect; }
            set
            {
                itemSelect = value;
                ShowState();
            }
        }

        private void ShowState()
        {
            lbArrow.Text = hasChilren ? (itemSelect ? "▾" : "▸") : "";
            lbText.ForeColor = itemSelect ? Color.FromArgb(0, 53, 145) : Color.FromArgb(26, 29, 33);
        }
    }
}
