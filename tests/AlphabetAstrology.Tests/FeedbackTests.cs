/*
 * Each test starts its own feedback server process on a free port, writing to a fresh temporary
 * .jsonl file. The constructor points the app at that server through the FEEDBACK_URL environment
 * variable, and the tests then drive the feedback page with a Phone. Tests that need another
 * address overwrite the variable after the constructor has run.
 */
using System;
using System.IO;
using PhoneHost;
using Xunit;

namespace AlphabetAstrology.Tests
{
    public class FeedbackTests : IDisposable
    {
        readonly ChildProcess server;
        readonly string stored;
        readonly int port = ChildProcess.FreePort();

        public FeedbackTests()
        {
            // A Guid name keeps each test's store separate, and the tests take the file's absence
            // as proof that nothing was stored.
            stored = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".jsonl");
            server = new ChildProcess("FeedbackServer.dll", $"{port} {stored}");
            // Blocks until the server prints "listening", so the first submit cannot race its
            // startup.
            server.ReadUntil("listening");
            Environment.SetEnvironmentVariable("FEEDBACK_URL", $"http://127.0.0.1:{port}/api/feedback");
        }

        public void Dispose() => server.Dispose();

        /// <summary>
        /// Opens the drawer and then the feedback page, asserting its header before any test types
        /// into it.
        /// </summary>
        static Phone OpenFeedback()
        {
            var phone = new Phone();
            phone.Do("menu");
            Assert.StartsWith("== SendFeedback ==", phone.Do("tap Send FeedBack"));
            return phone;
        }

        [Fact]
        public void FeedbackIsStoredAndThanked()
        {
            var phone = OpenFeedback();
            phone.Do("type FeedBack Please add a page for numbers");

            Assert.StartsWith("[alert] Feedback: Thanks for your Suggestion [Ok]\n== HomePage ==", phone.Do("tap Submit"));
            Assert.Contains("\"appname\":\"AlphabetAstrology\"", File.ReadAllText(stored));
            Assert.Contains("\"message\":\"Please add a page for numbers\"", File.ReadAllText(stored));
        }

        [Fact]
        public void EmptyFeedbackKeepsThePopupAndCloseClosesIt()
        {
            var phone = OpenFeedback();

            // Empty input is refused: the alert keeps the feedback page open and the store file
            // stays absent.
            Assert.StartsWith("[alert] Feedback: Please Enter The Feedback First [Done]\n== SendFeedback ==", phone.Do("tap Submit"));
            Assert.StartsWith("== HomePage ==", phone.Do("tap Close"));
            Assert.False(File.Exists(stored));
        }

        [Fact]
        public void RejectedFeedbackGivesTheGeneralError()
        {
            var phone = OpenFeedback();
            // A blank message passes the app's check but not the service's.
            phone.Do("type FeedBack  ");

            Assert.StartsWith("[alert] Error: Something went wrong, please try again after sometime [Ok]\n== HomePage ==", phone.Do("tap Submit"));
            Assert.False(File.Exists(stored));
        }

        [Fact]
        public void AnswerThatIsNotJsonGivesTheGeneralError()
        {
            // The stand-in answers any other path with 404 and no body.
            Environment.SetEnvironmentVariable("FEEDBACK_URL", $"http://127.0.0.1:{port}/api/other");
            var phone = OpenFeedback();
            phone.Do("type FeedBack hello");

            // An answer with no JSON body ends in the same general error as a rejection.
            Assert.StartsWith("[alert] Error: Something went wrong, please try again after sometime [Ok]\n== HomePage ==", phone.Do("tap Submit"));
        }

        [Fact]
        public void UnreachableServiceGivesItsError()
        {
            // A free port with nothing listening makes the connection fail, and that alert shows
            // the connection error with host and port instead of the general message.
            int closed = ChildProcess.FreePort();
            Environment.SetEnvironmentVariable("FEEDBACK_URL", $"http://127.0.0.1:{closed}/api/feedback");
            var phone = OpenFeedback();
            phone.Do("type FeedBack hello");

            var answer = phone.Do("tap Submit");

            Assert.StartsWith("[alert] Error: Connection refused", answer);
            Assert.Contains($"127.0.0.1:{closed}) [Ok]\n== HomePage ==", answer);
        }
    }
}
