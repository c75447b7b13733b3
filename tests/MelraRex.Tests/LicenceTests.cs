// The About box and the registration, from the converter window.
using System;
using System.Windows.Forms;
using MelraRex;
using Xunit;

namespace MelraRex.Tests
{
    public class LicenceTests
    {
        /// <summary>
        /// Builds a handler that fills every registration field with fixed details and the given
        /// number, then clicks OK, so each registration test differs only in the number it enters.
        /// </summary>
        private static Action<NewRegistration> Enter(string regno)
        {
            return r =>
            {
                r.txtName.Text = "Ann Lee";
                r.txtOrganisation.Text = "Example Ltd";
                r.txtEmail.Text = "ann@example.com";
                r.txtRegNo.Text = regno;
                // OK is clicked last, so the number is checked with every other field already
                // filled and a refusal can only come from the number.
                r.btnOk.PerformClick();
            };
        }

        [Fact]
        public void AboutShowsTrialStatusAndItsLinksOpen()
        {
            // The nested using blocks dispose dialogs, then host, then the trial state, in the
            // reverse order of their creation.
            using (new TrialState())
            using (Host host = new Host())
            using (Dialogs dialogs = new Dialogs()
                .On<MasterFrm>(f => f.Menu.MenuItems[0].PerformClick())
                .On<AboutDialog>(a =>
                {
                    // Each of the three named link labels is clicked in turn, and the assertions
                    // below expect one logged browser launch per link.
                    foreach (string name in new[] { "Link", "weblink", "pslink" })
                    {
                        LinkLabel link = a.Find<LinkLabel>(name);
                        // OnLinkClicked is protected and a link label has no public click method,
                        // so the handler is raised by name with the label's first link.
                        link.Raise("OnLinkClicked", new LinkLabelLinkClickedEventArgs(link.Links[0]));
                    }
                }))
            {
                host.PressConvert();
                // The failure message joins every recorded dialog text, so a missed match shows
                // what actually appeared.
                Assert.True(dialogs.Saw("AboutDialog: About Nalanda Quickflash: "), string.Join("\n", dialogs.Seen));
                Assert.True(dialogs.Saw("Trial version for 7 days"));
                Assert.True(host.Logged("iexplore: http://www.fenlebex.com/buy/quickflash?Source=MelraRex&Type=Buy"));
                Assert.True(host.Logged("iexplore: http://www.fenlebex.com/nalanda/quickflash"));
                Assert.True(host.Logged("iexplore: mailto:quickflash@fenlebex.com"));
            }
        }

        [Fact]
        public void WrongRegistrationNumberIsRefusedAndTheTrialStays()
        {
            string status = null;
            using (new TrialState())
            using (Host host = new Host())
            using (Dialogs dialogs = new Dialogs()
                .On<MasterFrm>(f =>
                {
                    f.btnRegistration.PerformClick();
                    // The status text is read inside the handler, while the main form is open, and
                    // is checked after the run: it must still show the trial after the refusal.
                    status = f.lnkLicenseStatus.Text;
                })
                .On<NewRegistration>(Enter("1234-5678-9012")))
            {
                host.PressConvert();
                Assert.True(dialogs.Saw("The registration number is not valid"), string.Join("\n", dialogs.Seen));
                Assert.False(Trial.isregister());
                Assert.Equal("Trial version for 7 days", status);
            }
        }

        [Fact]
        public void AboutRegisterRefusesAMadeUpNumberToo()
        {
            using (new TrialState())
            using (Host host = new Host())
            using (Dialogs dialogs = new Dialogs()
                .On<MasterFrm>(f => f.Menu.MenuItems[0].PerformClick())
                .On<AboutDialog>(a => a.Find<Button>("btnRegister").PerformClick())
                .On<NewRegistration>(Enter("ABCDEF0123456789")))
            {
                host.PressConvert();
                Assert.True(dialogs.Saw("The registration number is not valid"), string.Join("\n", dialogs.Seen));
                Assert.False(Trial.isregister());
            }
        }

        [Fact]
        public void AfterRegistrationAboutShowsTheLicensee()
        {
            string status = null, info = null;
            using (new TrialState())
            using (Host host = new Host())
            using (Dialogs dialogs = new Dialogs()
                .On<MasterFrm>(f =>
                {
                    f.Menu.MenuItems[0].PerformClick();
                    status = f.lnkLicenseStatus.Text;
                    info = f.lnkLicenseInfo.Text;
                }))
            {
                // The test's own registration: no number the product accepts can be made here.
                Trial.Save("Ann Lee", "Example Ltd", "ann@example.com", "test");
                // The saved record must register before the run starts, or the licensee text
                // asserted below could not appear.
                Assert.True(Trial.register());

                host.PressConvert();
                // With a registration in place, the trial dialog must not be shown at all.
                Assert.False(dialogs.Saw("TrialDialog"));
                Assert.True(dialogs.Saw("This copy of nalanda quickflash is licensed to\nAnn Lee\nann@example.com"), string.Join("\n", dialogs.Seen));
                Assert.Equal("This copy of nalanda quickflash is licensed to:", status);
                // The info link joins the name and email with a comma, while the About box puts
                // each on its own line.
                Assert.Equal("Ann Lee, ann@example.com", info);
            }
        }
    }
}
