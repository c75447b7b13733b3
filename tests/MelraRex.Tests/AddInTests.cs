// Connect, the converter window, its options and the trial, run as the host runs the add-in.
using System;
using System.Linq;
using System.Windows.Forms;
using MelraRex;
using Microsoft.Office.Core;
using Xunit;

namespace MelraRex.Tests
{
    /// <summary>
    /// Each test runs inside a TrialState, so the trial and registration keys start empty and are
    /// restored afterwards. A Host copies the sample into its own temporary folder and connects the
    /// add-in through OnConnection and OnStartupComplete. Disposing the Host calls OnDisconnection
    /// and deletes that folder.
    /// </summary>
    public class AddInTests
    {
        [Fact]
        public void ConnectAddsMenuAndToolbarAndDisconnectRemovesThem()
        {
            // TrialState is opened first and disposed last, so the registry is restored only after
            // the add-in has been disconnected.
            using (new TrialState())
            {
                Host host = new Host();
                // The add-in's popup is expected to be the last entry on the active menu bar.
                // Controls[1] is its first item, because command bar collections count from 1.
                CommandBarControl menu = host.App.CommandBars.ActiveMenuBar.Controls.Cast<CommandBarControl>().Last();
                Assert.Equal("&Quickflash", menu.Caption);
                Assert.Equal(OfficeUI.ConvertTag, ((CommandBarPopup)menu).Controls[1].Tag);
                // The toolbar is looked up by its name, and its first button must carry the same
                // tag as the menu item.
                Assert.Equal(OfficeUI.ConvertTag, host.App.CommandBars["Quickflash"].Controls[1].Tag);

                // The Host is disposed by hand rather than by a using block, so that the command
                // bars can still be checked after OnDisconnection has run.
                host.Dispose();
                // A null result from FindControl means no control with the convert tag is left on
                // any bar, whether menu or toolbar.
                Assert.Null(host.App.CommandBars.FindControl(Tag: OfficeUI.ConvertTag));
                Assert.DoesNotContain(host.App.CommandBars.ActiveMenuBar.Controls.Cast<CommandBarControl>(), c => c.Caption == "&Quickflash");
            }
        }

        [Fact]
        public void ConvertButtonShowsTrialNoticeThenMainWindowWithTrialStatus()
        {
            // Each captured value starts as the opposite of what is expected, so the asserts fail
            // if the MasterFrm action never ran.
            string title = null, status = null, swfFolder = null;
            bool exeBoxEnabled = true, convertEnabled = false;
            using (new TrialState())
            using (Host host = new Host())
            using (Dialogs dialogs = new Dialogs().On<MasterFrm>(f =>
            {
                title = f.Text;
                status = f.lnkLicenseStatus.Text;
                swfFolder = f.txtSwfTargetPath.Text;
                exeBoxEnabled = f.txtExeTargetPath.Enabled;
                convertEnabled = f.btnConvertToFlash.Enabled;
            }))
            {
                // PressConvert returns only after Dialogs has closed the modal windows, so Seen
                // and the captured values are complete from here on.
                host.PressConvert();
                Assert.True(dialogs.Saw("TrialDialog"), string.Join("\n", dialogs.Seen));
                // With freshly cleared keys, the trial has just begun and all 7 days remain.
                Assert.True(dialogs.Saw("7 days are left"));
                Assert.Equal("Ixritro Quickflash Trial Version", title);
                Assert.Equal("Trial version for 7 days", status);
                Assert.Equal(host.App.ActivePresentation.Path, swfFolder);
                // The EXE box stays disabled until chkExe is checked, as the next test shows.
                Assert.False(exeBoxEnabled);
                Assert.True(convertEnabled);
            }
        }

        [Fact]
        public void WithoutPresentationConvertIsDisabled()
        {
            // This starts as true so that a MasterFrm action that never ran fails the assert.
            bool convertEnabled = true;
            using (new TrialState())
            using (Host host = new Host(openSample: false))
            using (Dialogs dialogs = new Dialogs().On<MasterFrm>(f => convertEnabled = f.btnConvertToFlash.Enabled))
            {
                // Without an open presentation, the add-in shows its message and still opens the
                // window, but with Convert disabled.
                host.PressConvert();
                Assert.True(dialogs.Saw("Please Open a PowerPoint Presentation before starting conversion"));
                Assert.False(convertEnabled);
            }
        }

        [Fact]
        public void OutputAndRangeOptionsSwitchTheirControls()
        {
            using (new TrialState())
            using (Host host = new Host())
            using (Dialogs dialogs = new Dialogs().On<MasterFrm>(f =>
            {
                // The asserts run inside the window's action. If one fails, Dialogs keeps the
                // exception and rethrows it from its Dispose, which fails the test.
                f.chkExe.Checked = true;
                Assert.True(f.txtExeTargetPath.Enabled);
                Assert.True(f.Find<Button>("btnBrowseForExe").Visible);
                Assert.False(f.Find<PictureBox>("pcbBrowseForExe").Visible);
                f.chkSwf.Checked = false;
                Assert.False(f.txtSwfTargetPath.Enabled);
                Assert.False(f.Find<Button>("btnBrowseForSwf").Visible);

                // The range box is enabled only while rdbDetailedRange is selected.
                TextBox range = f.Find<TextBox>("txtSlideRange");
                Assert.False(range.Enabled);
                f.Find<RadioButton>("rdbDetailedRange").Checked = true;
                Assert.True(range.Enabled);
                f.Find<RadioButton>("rdbCompletePresentation").Checked = true;
                Assert.False(range.Enabled);

                // The e-book is made only from individual movies in the SWF output, without SCORM.
                f.chkSCORMCompliant.Checked = true;
                f.Find<CheckBox>("chkEbook").Checked = true;
                Assert.True(f.chkIndividualSWF.Checked && f.chkSwf.Checked);
                Assert.False(f.chkSCORMCompliant.Checked);
                f.chkIndividualSWF.Checked = false;
                Assert.False(f.Find<CheckBox>("chkEbook").Checked);

                // Cancel only hides the window. Dialogs still closes it after the action returns.
                f.Find<Button>("btnCancel").PerformClick();
                Assert.False(f.Visible);
            }))
            {
                host.PressConvert();
                Assert.True(dialogs.Saw("MasterFrm"));
            }
        }

        [Fact]
        public void PurchaseLinkAndLogosOpenTheirPages()
        {
            using (new TrialState())
            using (Host host = new Host())
            using (new Dialogs().On<MasterFrm>(f =>
            {
                LinkLabel purchase = f.Find<LinkLabel>("lnkPurchase");
                // Raise calls the protected On... method by reflection, so the click handler runs
                // without a mouse. Links[0] is the label's first link area.
                purchase.Raise("OnLinkClicked", new LinkLabelLinkClickedEventArgs(purchase.Links[0]));
                f.Find<PictureBox>("pcbFenleBexLogo").Raise("OnClick", EventArgs.Empty);
                f.Find<PictureBox>("pcbMelraRexLogo").Raise("OnClick", EventArgs.Empty);
            }))
            {
                host.PressConvert();
                // Logged polls up to 50 times at 100 ms each, about five seconds in all, because
                // the browser line can be written by another process.
                Assert.True(host.Logged("iexplore: http://www.fenlebex.com/buy/quickflash?Source=MelraRex&Type=Buy"));
                Assert.True(host.Logged("iexplore: http://www.fenlebex.com"));
                Assert.True(host.Logged("iexplore: http://www.fenlebex.com/nalanda/quickflash"));
            }
        }

        [Fact]
        public void TrialCountsSevenDaysDownAndThenExpires()
        {
            using (new TrialState())
            {
                // Reading the days twice checks that asking for the remainder does not itself use
                // a day up.
                Assert.Equal(7, Trial.istrial());
                Assert.Equal(7, Trial.istrial());
                Assert.False(Trial.isregister());
            }
            using (new TrialState())
            {
                // StartedDaysAgo writes an encrypted start date under every CLSID key, here 3 days
                // back, which leaves 7 − 3 = 4 days.
                TrialState.StartedDaysAgo(3);
                Assert.Equal(4, Trial.istrial());
            }
            using (new TrialState())
            {
                // Eight days back is past the 7-day period. The count stops at 0 and not −1, and a
                // second read still gives 0.
                TrialState.StartedDaysAgo(8);
                Assert.Equal(0, Trial.istrial());
                Assert.Equal(0, Trial.istrial());
            }
        }

        [Fact]
        public void ExpiredTrialDisablesConvert()
        {
            string status = null;
            bool convertEnabled = true;
            using (new TrialState())
            using (Host host = new Host())
            using (Dialogs dialogs = new Dialogs().On<MasterFrm>(f =>
            {
                status = f.lnkLicenseStatus.Text;
                convertEnabled = f.btnConvertToFlash.Enabled;
            }))
            {
                // The expired start is written after the add-in has connected, so the expiry must
                // be detected when Convert is pressed.
                TrialState.StartedDaysAgo(8);
                host.PressConvert();
                Assert.True(dialogs.Saw("Your trial period has expired."));
                Assert.Equal("Your trial period has expired.", status);
                Assert.False(convertEnabled);
            }
        }
    }
}
