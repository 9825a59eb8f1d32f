using System.Linq;
using AlphabetAstrology;
using PhoneHost;
using Xunit;

// The app's state (Application.Current, the popups) is shared by the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AlphabetAstrology.Tests
{
    public class AppTests
    {
        const string Letters = "abcdefghijklmnopqrstuvwxyz";

        [Fact]
        public void StartsOnTheHomePageWithTheDrawersEntries()
        {
            var phone = new Phone();

            var home = phone.Screen();
            Assert.StartsWith("== HomePage ==", home);
            foreach (var letter in Letters)
                Assert.Contains($"] {letter}.png", home);
            Assert.Contains("[Obralin] alpalogo1.png", home);
            Assert.Contains("[Elrevan] alpalogo2.png", home);

            var drawer = phone.Do("menu").Split('\n');
            string[] entries = { "Home", "Rate Us", "Send FeedBack", "Other Apps", "Facebook Page", "Share Application", "Obralin Websites", "YouTube Channel" };
            // Where keeps the lines that equal an entry in screen order, so Equal checks both the
            // order and that each entry shows exactly once.
            Assert.Equal(entries, drawer.Where(entries.Contains));
            Assert.StartsWith("== HomePage ==", phone.Do("back"));
        }

        [Fact]
        public void EachLetterShowsItsImageAndReadingAndBackReturnsHome()
        {
            var phone = new Phone();

            foreach (var letter in Letters)
            {
                // The fifth button is named E in the XAML.
                var reading = phone.Do("tap " + (letter == 'e' ? "E" : letter.ToString()));
                // Reads the public static field named by the upper-case letter, so 'a' is compared
                // with UserContent.A.
                var text = (string)typeof(UserContent).GetField(char.ToUpper(letter).ToString()).GetValue(null);
                Assert.StartsWith("== Content ==", reading);
                Assert.Contains($"\n{letter}.png\n", reading);
                Assert.Contains(text, reading);

                Assert.StartsWith("== HomePage ==", phone.Do("back"));
            }
            // The O reading holds no paragraph on the shape of P.
            Assert.DoesNotContain("letter ‘P’", UserContent.O);
        }
    }
}
