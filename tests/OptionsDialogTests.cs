/*
 * Tests OptionsDialog by driving its controls as a user would, and only after the dialog is shown.
 * Each user action ends by closing the dialog from inside the Shown handler, so ShowDialog returns
 * and the test can check the public results and control states. The cases cover the starting state
 * taken from the constructor arguments, the checkbox forcing 100 and disabling the slider, sliding
 * updating value and label, and the outcomes of Apply and Cancel.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ExternalUI;
using Xunit;

namespace Tests
{
    public class OptionsDialogTests
    {
        // Opens the dialog as a host does; the user's part runs once it is shown.
        private static DialogResult Show(OptionsDialog dialog, Action user)
        {
            dialog.Shown += (sender, e) => user();
            return dialog.ShowDialog();
        }

        /// <summary>
        /// Takes the first direct child control of type T, so the tests depend on the order the
        /// dialog adds its controls: the first Button is treated as Apply and the last as Cancel.
        /// </summary>
        private static T Find<T>(OptionsDialog dialog) => dialog.Controls.OfType<T>().First();

        // Setting Value in code does not raise Scroll, so it is raised as a user's drag would.
        private static void Slide(OptionsDialog dialog, int value)
        {
            Find<TrackBar>(dialog).Value = value;
            // OnScroll is protected, so it is reached through reflection on the same TrackBar
            // whose Value was just set.
            typeof(TrackBar).GetMethod("OnScroll", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(Find<TrackBar>(dialog), new object[] { EventArgs.Empty });
        }

        [Fact]
        public void OpenShowsCallerSettingsWithSliderOnlyWhenEnabled()
        {
            var enabled = new OptionsDialog(true, 70);
            var disabled = new OptionsDialog(false, 40);
            // Each dialog closes as soon as it is shown, so the asserts below read the state the
            // dialog built on opening.
            Show(enabled, enabled.Close);
            Show(disabled, disabled.Close);

            Assert.True(Find<CheckBox>(enabled).Checked);
            Assert.Equal(70, Find<TrackBar>(enabled).Value);
            Assert.Equal("Opacity: 70%", Find<Label>(enabled).Text);
            Assert.False(Find<TrackBar>(disabled).Enabled);
        }

        [Fact]
        public void UncheckingForces100AndCheckingAgainTakesTheSlider()
        {
            var dialog = new OptionsDialog(true, 70);
            bool sliderEnabledWhenOff = true;
            int opacityWhenOff = 0;
            Show(dialog, () =>
            {
                Find<CheckBox>(dialog).Checked = false;
                sliderEnabledWhenOff = Find<TrackBar>(dialog).Enabled;
                // With transparency off the dialog reports 100 whatever the slider holds.
                opacityWhenOff = dialog.OpacityValue;
                Find<CheckBox>(dialog).Checked = true;
                dialog.Close();
            });

            Assert.False(sliderEnabledWhenOff);
            Assert.Equal(100, opacityWhenOff);
            Assert.True(Find<TrackBar>(dialog).Enabled);
            // Re-checking takes the value back from the slider, which still holds 70, instead of
            // keeping the forced 100.
            Assert.Equal(70, dialog.OpacityValue);
        }

        [Fact]
        public void SlidingSetsOpacityAndLabel()
        {
            var dialog = new OptionsDialog(true, 70);
            Show(dialog, () =>
            {
                Slide(dialog, 40);
                dialog.Close();
            });

            Assert.Equal(40, dialog.OpacityValue);
            Assert.Equal("Opacity: 40%", Find<Label>(dialog).Text);
        }

        [Fact]
        public void ApplyClosesWithTheUsersChoice()
        {
            var dialog = new OptionsDialog(false, 100);
            var result = Show(dialog, () =>
            {
                Find<CheckBox>(dialog).Checked = true;
                Slide(dialog, 30);
                // Clicking Apply must close the dialog with OK and keep the 30 chosen here.
                Find<Button>(dialog).PerformClick();
            });

            Assert.Equal(DialogResult.OK, result);
            Assert.True(dialog.IsTransparencyEnabled);
            Assert.Equal(30, dialog.OpacityValue);
        }

        [Fact]
        public void CancelClosesAndKeepsTheValuesPassedIn()
        {
            var dialog = new OptionsDialog(true, 70);
            var result = Show(dialog, () =>
            {
                Slide(dialog, 40);
                dialog.Controls.OfType<Button>().Last().PerformClick();
            });

            Assert.Equal(DialogResult.Cancel, result);
            // The slide to 40 is discarded, so OpacityValue stays at the 70 passed to the
            // constructor.
            Assert.Equal(70, dialog.OpacityValue);
        }
    }
}
