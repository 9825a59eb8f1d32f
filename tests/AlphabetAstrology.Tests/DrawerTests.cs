/*
 * Checks the drawer with a Phone whose Do method takes a text command and returns a transcript.
 * Links must open a browser and return home, Home must leave one fresh HomePage, and Share must
 * fill the share sheet.
 */
using AlphabetAstrology.Views;
using PhoneHost;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace AlphabetAstrology.Tests
{
    public class DrawerTests
    {
        [Fact]
        public void LogosAndDrawerLinksOpenTheirAddresses()
        {
            var phone = new Phone();

            Assert.StartsWith("[browser] https://obralin.example/\n== HomePage ==", phone.Do("tap Obralin"));
            Assert.StartsWith("[browser] https://elrevan.example/\n== HomePage ==", phone.Do("tap Elrevan"));
            var links = new[]
            {
                ("Rate Us", "http://play.google.com/store/apps/details?id=" + AppInfo.PackageName),
                ("Other Apps", "https://play.google.com/store/apps/developer?id=Example+Studio"),
                ("Facebook Page", "https://www.facebook.com/obralin"),
                ("Obralin Websites", "https://obralin.example/"),
                ("YouTube Channel", "https://www.youtube.com/channel/EXAMPLE_CHANNEL_ID"),
            };
            foreach (var (entry, address) in links)
            {
                // The menu is reopened on every pass, because the previous tap left the drawer
                // closed.
                phone.Do("menu");
                // The drawer closes once the address is open.
                Assert.StartsWith($"[browser] {address}\n== HomePage ==", phone.Do("tap " + entry));
            }
        }

        [Fact]
        public void HomeGivesAFreshHomePageDroppingTheReading()
        {
            var phone = new Phone();
            // The cast expects the main page to be a NavigationPage showing the MasterDetails
            // drawer; any other shape fails the test with a cast error.
            var drawer = (MasterDetails)((NavigationPage)phone.App.MainPage).CurrentPage;
            phone.Do("tap c");

            phone.Do("menu");
            Assert.StartsWith("== HomePage ==", phone.Do("tap Home"));

            // Assert.Single passes only when the detail stack holds exactly one page, so the page
            // opened by "tap c" must be gone.
            var home = Assert.Single(drawer.Detail.Navigation.NavigationStack);
            Assert.IsType<HomePage>(home);
            Assert.False(drawer.IsPresented);
        }

        [Fact]
        public void ShareApplicationHandsTheMessageToTheShareSheet()
        {
            var phone = new Phone();
            phone.Do("menu");

            var shared = phone.Do("tap Share Application");

            Assert.Contains("[share] Title: Obralin Alphabet Astrology\n", shared);
            Assert.Contains("[share] Text: I liked this app 'Obralin Alphabet Astrology' for Android phones!", shared);
            // The package id here is fixed, while the Rate Us link above is built from
            // AppInfo.PackageName at run time.
            Assert.Contains("[share] Url: https://play.google.com/store/apps/details?id=com.obralin.alphaastrology\n== HomePage ==", shared);
        }
    }
}
