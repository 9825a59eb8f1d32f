using System.Diagnostics;
using Xunit;

namespace AlphabetAstrology.Tests
{
    /// <summary>With no network, the stand-in runs as a process in a network namespace of its own.</summary>
    public class OfflineTests
    {
        [Fact]
        public void OfflineSubmitShowsTheOfflinePageUntilTheNetworkIsBack()
        {
            using var phone = ChildProcess.Phone(offline: true);
            phone.Do("menu", "YouTube Channel");
            phone.Do("tap Send FeedBack", "[Close]");
            phone.Do("type FeedBack hello", "[Close]");

            Assert.Equal("== NointernetPage ==\n[Try Again]\n", phone.Do("tap Submit", "[Try Again]"));
            Assert.Equal("== NointernetPage ==\n[Try Again]\n", phone.Do("tap Try Again", "[Try Again]"));
            // The network comes back: a link goes up in the stand-in's own network namespace.
            var link = Process.Start("nsenter", $"-t {phone.Id} -U -n sh -c \"ip link add v0 type veth peer name v1 && ip link set v0 up && ip link set v1 up\"");
            link.WaitForExit();
            Assert.Equal(0, link.ExitCode);
            Assert.StartsWith("== HomePage ==", phone.Do("tap Try Again", "[Elrevan]"));
        }
    }
}
