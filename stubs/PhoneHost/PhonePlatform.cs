// The phone stand-in's platform: what Android gives Xamarin.Forms on a phone. A main thread that
// runs queued work, a ticker for animations, timers, named font sizes, the system resources and
// the storage of Application.Current.Properties.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace PhoneHost
{
    /// <summary>
    /// The main thread: whichever thread runs RunUntilIdle works off the queued actions, and counts
    /// the async void handlers still under way.
    /// </summary>
    class MainLoop : SynchronizationContext
    {
        readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        int operations;

        public Thread Thread { get; private set; }

        public void Enqueue(Action action) => queue.Add(action);

        public override void Post(SendOrPostCallback callback, object state) => queue.Add(() => callback(state));

        public override void Send(SendOrPostCallback callback, object state)
        {
            if (Thread == Thread.CurrentThread)
            {
                callback(state);
                return;
            }
            using (var done = new ManualResetEventSlim())
            {
                queue.Add(() => { callback(state); done.Set(); });
                done.Wait();
            }
        }

        public override void OperationStarted() => Interlocked.Increment(ref operations);

        public override void OperationCompleted() => Interlocked.Decrement(ref operations);

        public override SynchronizationContext CreateCopy() => this;

        /// <summary>
        /// Runs queued work until none is left, no handler is under way and no animation runs, or
        /// until the time is up.
        /// </summary>
        public void RunUntilIdle(Func<bool> animating, Action afterEach, TimeSpan limit)
        {
            Thread = Thread.CurrentThread;
            var previous = Current;
            SetSynchronizationContext(this);
            try
            {
                var end = DateTime.UtcNow + limit;
                while (DateTime.UtcNow < end)
                {
                    bool busy = Volatile.Read(ref operations) > 0 || animating();
                    if (queue.TryTake(out var action, busy ? 50 : 0))
                    {
                        action();
                        afterEach();
                    }
                    else if (!busy)
                        break;
                }
            }
            finally
            {
                SetSynchronizationContext(previous);
            }
        }
    }

    /// <summary>Signals the animations every 16 ms on the main thread while any runs.</summary>
    class PhoneTicker : Ticker
    {
        readonly MainLoop loop;
        Timer timer;

        public PhoneTicker(MainLoop loop) => this.loop = loop;

        public bool Running => timer != null;

        protected override void EnableTimer() =>
            timer = new Timer(_ => loop.Enqueue(() => SendSignals()), null, 16, 16);

        protected override void DisableTimer()
        {
            timer?.Dispose();
            timer = null;
        }
    }

    class PhonePlatform : IPlatformServices
    {
        readonly MainLoop loop;

        public PhonePlatform(MainLoop loop) => this.loop = loop;

        public PhoneTicker Ticker { get; private set; }

        public bool IsInvokeRequired => Thread.CurrentThread != loop.Thread;

        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public string RuntimePlatform => Device.Android;

        public void BeginInvokeOnMainThread(Action action) => loop.Enqueue(action);

        public Ticker CreateTicker() => Ticker = new PhoneTicker(loop);

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input)
        {
            using (var md5 = MD5.Create())
                return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(input))).Replace("-", "");
        }

        /// <summary>Android's sizes for the named font sizes.</summary>
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 14;
                case NamedSize.Medium: return 17;
                case NamedSize.Large: return 22;
                default: return 14;
            }
        }

        public Color GetNamedColor(string name) => Color.Default;

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => loop.Enqueue(() =>
            {
                if (!callback())
                    timer.Dispose();
            }), null, interval, interval);
        }

        /// <summary>The stand-in draws nothing, so nothing has a native size.</summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) =>
            new SizeRequest(Size.Zero);

        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) =>
            throw new NotSupportedException("The app loads no image from the web.");

        public IIsolatedStorageFile GetUserStoreForApplication() =>
            throw new NotSupportedException("The app keeps no isolated storage.");

        public void OpenUriAction(Uri uri) => throw new NotSupportedException("The app opens addresses through Browser.");

        public void QuitApplication() => Environment.Exit(0);
    }

    class SystemResources : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }

    /// <summary>
    /// Keeps Application.Current.Properties in a file in the user's local data folder, so they
    /// survive the process ending, as on a phone.
    /// </summary>
    class PropertiesStore : IDeserializer
    {
        public static string FilePath => Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create),
            "AlphabetAstrology", "Properties.json");

        public Task<IDictionary<string, object>> DeserializePropertiesAsync() =>
            Task.FromResult<IDictionary<string, object>>(File.Exists(FilePath)
                ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(FilePath))
                : null);

        public Task SerializePropertiesAsync(IDictionary<string, object> properties)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(properties));
            return Task.CompletedTask;
        }
    }
}
