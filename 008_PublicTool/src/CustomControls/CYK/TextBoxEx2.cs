using System;
using System.Drawing;
using System.Windows.Forms;

namespace CustomControls.CYK
{
    /// <summary>
    /// Search box: a borderless text box on a padded panel, showing TextBoxDefaultText as a hint
    /// while empty (with IsAutoClear the hint goes away on entering the box and comes back on
    /// leaving it empty), and a clear button while IsEnter (a search is active). The clear button
    /// puts the hint back and raises ClearButtonClick; key presses in the box raise
    /// TextBoxKeyPress.
    /// </summary>
    public class TextBoxEx2 : UserControl
    {
        public delegate void ClearButtonClickEventHandler(object sender, EventArgs e);

        public delegate void TextBoxKeyPressEventHandler(object sender, KeyPressEventArgs e);

        public event ClearButtonClickEventHandler ClearButtonClick;

        public event TextBoxKeyPressEventHandler TextBoxKeyPress;

        private readonly TextBox textBox = new TextBox();
        private readonly Button clearButton = new Button();
        private bool isEnter;

        public TextBoxEx2()
        {
            Size = new Size(200, 32);
            textBox.BorderStyle = BorderStyle.None;
            textBox.Dock = DockStyle.Fill;
            textBox.KeyPress += (sender, e) => TextBoxKeyPress?.Invoke(this, e);
            textBox.Enter += (sender, e) =>
            {
                if (IsAutoClear && textBox.Text == TextBoxDefaultText)
                    textBox.Text = "";
            };
            textBox.Leave += (sender, e) =>
            {
                if (IsAutoClear && textBox.Text == "")
                    textBox.Text = TextBoxDefaultText;
            };
            clearButton.Dock = DockStyle.Right;
            clearButton.Width = 20;
            clearButton.FlatStyle = FlatStyle.Flat;
            clearButton.FlatAppearance.BorderSize = 0;
            clearButton.Text = "×";
            clearButton.Visible = false;
            clearButton.TabStop = false;
            clearButton.Click += (sender, e) =>
            {
                textBox.Text = TextBoxDefaultText;
                ClearButtonClick?.Invoke(this, e);
            };
            Controls.Add(textBox);
            Controls.Add(clearButton);
        }

        public string TextBoxText
        {
            get { return textBox.Text; }
            set { textBox.Text = value; }
        }

        public string TextBoxDefaultText { get; set; } = "";

        public bool IsAutoClear { get; set; }

        public bool IsEnter
        {
            get { return isEnter; }
            set
            {
                isEnter = value;
                clearButton.Visible = value;
            }
        }

        public Color BackColors
        {
            get { return textBox.BackColor; }
            set { textBox.BackColor = clearButton.BackColor = value; }
        }

        public Padding PanelPadding
        {
            get { return Padding; }
            set { Padding = value; }
        }

        public bool TextBoxReadOnly
        {
            get { return textBox.ReadOnly; }
            set { textBox.ReadOnly = value; }
        }
    }
}
