// Stand-in for Xamarin.Essentials' Browser and AppInfo: the served package throws
// NotImplementedInReferenceAssemblyException off a device, so this plays the phone's browser by
// printing the address it opens, and gives the running app's name.
using System;
using System.Reflection;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public enum BrowserLaunchMode
    {
        SystemPreferred,
        External
    }

    public static class Browser
    {
        public static Task OpenAsync(string uri, BrowserLaunchMode launchMode) =>
            OpenAsync(new Uri(uri), launchMode);

        public static Task OpenAsync(Uri uri, BrowserLaunchMode launchMode)
        {
            Console.WriteLine($"[browser] {uri.AbsoluteUri}");
            return Task.CompletedTask;
        }
    }

    public static class AppInfo
    {
        public static string PackageName => Assembly.GetEntryAssembly()?.GetName().Name;
    }
}
