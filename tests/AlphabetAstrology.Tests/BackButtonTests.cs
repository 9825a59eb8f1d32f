using System.IO;
using System.Text.Json;
using Xunit;

namespace AlphabetAstrology.Tests
{
    /// <summary>The back button on the home page ends the app, so these run the phone stand-in as a process.</summary>
    public class BackButtonTests
    {
        /// <summary>
        /// This matches PropertiesStore.FilePath: ChildProcess sets HOME and removes XDG_DATA_HOME,
        /// so LocalApplicationData on Linux is HOME/.local/share.
        /// </summary>
        static string Saved(string home) => Path.Combine(home, ".local", "share", "AlphabetAstrology", "Properties.json");

        static int Counter(string home) =>
            JsonDocument.Parse(File.ReadAllText(Saved(home))).RootElement.GetProperty("COUNTER").GetInt32();

        /// <summary>Starts the app and presses back on the home page: the rating popup, or the end.</summary>
        static (ChildProcess phone, string screen) PressBack(string home)
        {
            var phone = ChildProcess.Phone(home);
            // Reading stops at the popup's [Later] line or at the end of output. An ended app
            // prints nothing after the home screen, so the screen is then empty.
            return (phone, phone.Do("back", "[Later]"));
        }

        [Fact]
        public void BackEndsTheAppAndTheCounterSurvivesIt()
        {
            // A null home makes the first run create a temporary folder, and the second run reuses
            // it, so a count of 3 shows the saved count survived.
            string home = null;
            for (int counter = 2; counter <= 3; counter++)
            {
                var (phone, screen) = PressBack(home);
                using (phone)
                {
                    home = phone.Home;
                    Assert.Equal("", screen);
                    Assert.True(phone.HasEnded());
                    Assert.Equal(counter, Counter(home));
                }
            }
        }

        [Fact]
        public void FromTheThirdPressBackShowsTheRatingPopupOrEndsTheAppCountingEither()
        {
            var home = Directory.CreateTempSubdirectory().FullName;
            Directory.CreateDirectory(Path.GetDirectoryName(Saved(home)));
            File.WriteAllText(Saved(home), "{\"COUNTER\":3,\"LATER\":false}");
            // Presses until the app has ended once and has shown the popup for each of its buttons.
            bool ended = false, later = false, rated = false;
            // Each run adds one to the seeded 3. The bound of 100 turns runs that never show all
            // three outcomes into a failure.
            for (int counter = 4; !(ended && later && rated); counter++)
            {
                Assert.True(counter < 100);
                var (phone, screen) = PressBack(home);
                using (phone)
                {
                    Assert.Equal(counter, Counter(home));
                    if (screen == "")
                    {
                        Assert.True(phone.HasEnded());
                        ended = true;
                    }
                    else if (!later)
                    {
                        Assert.StartsWith("== RatingUsPop ==", screen);
                        Assert.StartsWith("== HomePage ==", phone.Do("tap Later", "[Elrevan]"));
                        later = true;
                    }
                    else
                    {
                        Assert.StartsWith("== RatingUsPop ==", screen);
                        Assert.StartsWith("[browser] http://play.google.com/store/apps/details?id=PhoneHost\n== HomePage ==", phone.Do("tap Rate Now", "[Elrevan]"));
                        rated = true;
                    }
                }
            }
        }
    }
}
