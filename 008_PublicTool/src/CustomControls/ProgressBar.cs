using System;
using System.Drawing;
using System.Windows.Forms;

namespace CustomControls
{
    /// <summary>
    /// Slider with its value shown beside it. Tag holds the value as a string; moving the slider
    /// updates Tag and raises ZoomValueChanged, setting it from code (Setvalue) does not.
    /// </summary>
    public class ProgressBar : UserControl
    {
        public delegate void ZoomValueChangedEventHandler(object sender, EventArgs e);

        public event ZoomValueChangedEventHandler ZoomValueChanged;

        private readonly TrackBar trackBar = new TrackBar();
        private readonly Label lblValue = new Label();
        private bool setting;

        public ProgressBar()
        {
            Size = new Size(200, 30);
            lblValue.Dock = DockStyle.Right;
            lblValue.Width = 40;
            lblValue.TextAlign = ContentAlignment.MiddleCenter;
            trackBar.Dock = DockStyle.Fill;
            trackBar.TickStyle = TickStyle.None;
            trackBar.AutoSize = false;
            trackBar.ValueChanged += (sender, e) =>
            {
                // Tag is updated before the event is raised, so handlers read the new value.
                Tag = trackBar.Value.ToString();
                lblValue.Text = Tag.ToString();
                if (!setting)
                    ZoomValueChanged?.Invoke(this, EventArgs.Empty);
            };
            Controls.Add(trackBar);
            Controls.Add(lblValue);
        }

        public void SetMaxMinValue(int max, int min)
        {
            // Changing the range can move Value and raise ValueChanged. That move is not reported
            // as a user change.
            setting = true;
            trackBar.Minimum = min;
            trackBar.Maximum = max;
            setting = false;
        }

        public void Setvalue(int value)
        {
            setting = true;
            // Clamped because TrackBar.Value outside Minimum..Maximum throws.
            trackBar.Value = Math.Max(trackBar.Minimum, Math.Min(trackBar.Maximum, value));
            Tag = trackBar.Value.ToString();
            lblValue.Text = Tag.ToString();
            setting = false;
        }
    }
}
