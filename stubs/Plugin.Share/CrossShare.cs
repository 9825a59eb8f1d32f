// Stand-in for Xam.Plugin.Share (not served here): plays the phone's share sheet by printing what
// it is given.
using System;
using System.Threading.Tasks;
using Plugin.Share.Abstractions;

namespace Plugin.Share
{
    public static class CrossShare
    {
        public static ShareSheet Current { get; } = new ShareSheet();
    }

    public class ShareSheet
    {
        public Task<bool> Share(ShareMessage message)
        {
            Console.WriteLine($"[share] Title: {message.Title}");
            Console.WriteLine($"[share] Text: {message.Text}");
            Console.WriteLine($"[share] Url: {message.Url}");
            return Task.FromResult(true);
        }
    }
}

namespace Plugin.Share.Abstractions
{
    public class ShareMessage
    {
        public string Title { get; set; }
        public string Text { get; set; }
        public string Url { get; set; }
    }
}
