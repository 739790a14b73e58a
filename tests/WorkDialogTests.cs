/*
 * Tests a WorkDialog's progress display and cancel button, reading its controls by name through
 * the Get helper.
 */
using System.Windows.Forms;
using Xunit;
using static SyncFTP.Tests.Ui;

namespace SyncFTP.Tests
{
    public class WorkDialogTests
    {
        [Fact]
        public void ProgressRedrawsOnceRiseReachesStepAndCancelButtonSetsFlag()
        {
            using (var dialog = new WorkDialog())
            {
                dialog.Show(WorkDialog.ProgressMsgOption.Percent, "main", "msg", 100, 0, 0, 10);
                // A rise of 5 from 0 leaves the bar at 0, while a later jump to 50 updates both
                // the bar and the percent-prefixed label.
                dialog.ProgressValue = 5;
                Assert.Equal(0, Get<ProgressBar>(dialog, "progressBar1").Value);
                dialog.ProgressValue = 50;
                Assert.Equal(50, Get<ProgressBar>(dialog, "progressBar1").Value);
                Assert.Equal("50% msg", Get<Label>(dialog, "label_ProgressMsg").Text);

                Assert.False(dialog.boolCancel);
                // Clicking cancel is what sets the flag.
                Get<Button>(dialog, "btn_Cancel").PerformClick();
                Assert.True(dialog.boolCancel);
            }
        }
    }
}
