/*
 * Shows a window with one button that opens an options dialog seeded from the window's current
 * opacity. It applies the user's choice only on OK, then writes the resulting opacity percentage
 * into the title either way.
 */
using System;
using System.Windows.Forms;
using ExternalUI;

namespace Example
{
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            var form = new Form { Text = "Example" };
            var optionsButton = new Button { Text = "Options...", Location = new System.Drawing.Point(10, 10) };
            optionsButton.Click += (sender, e) =>
            {
                // Opacity below 1 counts as transparency being on, and 0.7 is passed as 70.
                var dialog = new OptionsDialog(form.Opacity < 1, (int)Math.Round(form.Opacity * 100));
                if (dialog.ShowDialog(form) == DialogResult.OK)
                {
                    form.Opacity = dialog.IsTransparencyEnabled ? dialog.OpacityValue / 100.0 : 1;
                }
                form.Text = $"Example - Opacity: {(int)Math.Round(form.Opacity * 100)}%";
            };
            form.Controls.Add(optionsButton);
            Application.Run(form);
        }
    }
}
