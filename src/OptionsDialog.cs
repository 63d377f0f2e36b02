/*
 * Shows a settings form where the user toggles transparency and picks an opacity from 0 to 100,
 * returning both through public properties. The constructor seeds the properties and controls from
 * the caller's values, the checkbox and slider handlers keep OpacityValue and its label in step,
 * and the buttons close the form with OK or Cancel.
 */
using System;
using System.Windows.Forms;

namespace ExternalUI
{
    public class OptionsDialog : Form
    {
        private CheckBox optionCheckBox;
        private TrackBar opacityTrackBar;
        private Label opacityLabel;
        private Button applyButton;
        private Button cancelButton;
        private readonly int initialOpacityValue;

        public bool IsTransparencyEnabled { get; private set; }
        public int OpacityValue { get; private set; }

        public OptionsDialog(bool isTransparencyEnabled, int opacityValue)
        {
            InitializeComponent();
            IsTransparencyEnabled = isTransparencyEnabled;
            OpacityValue = opacityValue;
            initialOpacityValue = opacityValue;

            // InitializeComponent must run first so the controls exist, and a value outside the
            // slider's 0 to 100 range makes this assignment throw.
            opacityTrackBar.Value = OpacityValue;
            optionCheckBox.Checked = IsTransparencyEnabled;
            opacityTrackBar.Enabled = IsTransparencyEnabled;
            opacityLabel.Text = $"Opacity: {OpacityValue}%";
        }

        private void InitializeComponent()
        {
            this.optionCheckBox = new CheckBox();
            this.opacityTrackBar = new TrackBar();
            this.opacityLabel = new Label();
            this.applyButton = new Button();
            this.cancelButton = new Button();

            // Option CheckBox
            this.optionCheckBox.Text = "Enable Transparency";
            this.optionCheckBox.Location = new System.Drawing.Point(10, 10);
            this.optionCheckBox.AutoSize = true;
            this.optionCheckBox.CheckedChanged += OptionCheckBox_CheckedChanged;

            // Opacity TrackBar
            this.opacityTrackBar.Minimum = 0;
            this.opacityTrackBar.Maximum = 100;
            this.opacityTrackBar.Location = new System.Drawing.Point(10, 40);
            this.opacityTrackBar.Scroll += OpacityTrackBar_Scroll;

            // Opacity Label
            this.opacityLabel.Location = new System.Drawing.Point(10, 85);
            this.opacityLabel.Size = new System.Drawing.Size(200, 20);

            // Apply Button
            this.applyButton.Text = "Apply";
            this.applyButton.Location = new System.Drawing.Point(10, 110);
            this.applyButton.Click += ApplyButton_Click;

            // Cancel Button
            this.cancelButton.Text = "Cancel";
            this.cancelButton.Location = new System.Drawing.Point(100, 110);
            this.cancelButton.Click += CancelButton_Click;

            // Dialog
            this.ClientSize = new System.Drawing.Size(300, 150);
            this.Controls.Add(this.optionCheckBox);
            this.Controls.Add(this.opacityTrackBar);
            this.Controls.Add(this.opacityLabel);
            this.Controls.Add(this.applyButton);
            this.Controls.Add(this.cancelButton);
            this.Text = "Options";
        }

        private void OptionCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            opacityTrackBar.Enabled = optionCheckBox.Checked;
            // Unchecking forces 100; checking again takes the slider's position.
            OpacityValue = optionCheckBox.Checked ? opacityTrackBar.Value : 100;
            opacityLabel.Text = $"Opacity: {OpacityValue}%";
        }

        private void OpacityTrackBar_Scroll(object sender, EventArgs e)
        {
            OpacityValue = opacityTrackBar.Value;
            opacityLabel.Text = $"Opacity: {OpacityValue}%";
        }

        private void ApplyButton_Click(object sender, EventArgs e)
        {
            // The checkbox state is copied here only, since its handler changes just OpacityValue.
            IsTransparencyEnabled = optionCheckBox.Checked;
            DialogResult = DialogResult.OK;
            this.Close();
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            // IsTransparencyEnabled changes only on Apply, so only the opacity needs restoring
            // here.
            OpacityValue = initialOpacityValue;
            DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
