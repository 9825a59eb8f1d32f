// The phone stand-in: starts the app as Android does, delivers taps, typing, the drawer and the
// back button, answers alerts, and shows the screen as text.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using AlphabetAstrology;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace PhoneHost
{
    /// <summary>
    /// Unlike a phone, which waits for the user's tap, the alert is answered as soon as it is
    /// shown, with SetResult(true) as the Accept answer.
    /// </summary>
    public class Phone
    {
        static readonly MainLoop Loop = new MainLoop();
        static readonly PhonePlatform Platform = new PhonePlatform(Loop);
        static readonly MethodInfo NameOfMethod = typeof(NameScope).GetMethod("NameOf", BindingFlags.NonPublic | BindingFlags.Instance);

        static Phone()
        {
            Device.PlatformServices = Platform;
            DependencyService.Register<ISystemResourcesProvider, SystemResources>();
            DependencyService.Register<IDeserializer, PropertiesStore>();
            // An alert is shown by printing it; the user takes its first button.
            MessagingCenter.Subscribe<Page, AlertArguments>(Loop, Page.AlertSignalName, (page, alert) =>
            {
                Console.WriteLine($"[alert] {alert.Title}: {alert.Message} [{alert.Accept ?? alert.Cancel}]");
                alert.SetResult(true);
            });
        }

        public Phone()
        {
            Run(() => App = new App());
        }

        public App App { get; private set; }

        /// <summary>Carries out one command and returns what it printed, then the screen.</summary>
        public string Do(string command)
        {
            var output = new StringWriter();
            var console = Console.Out;
            Console.SetOut(output);
            try
            {
                var words = command.TrimStart().Split(new[] { ' ' }, 3);
                switch (words[0])
                {
                    case "tap" when words.Length > 1: Run(() => Tap(command.TrimStart().Substring(4).Trim())); break;
                    case "type" when words.Length > 1: Run(() => Type(words[1], words.Length > 2 ? words[2] : "")); break;
                    case "menu": Run(() => { if (Drawer() is FlyoutPage drawer) drawer.IsPresented = true; }); break;
                    case "back": Run(Back); break;
                    default: Console.WriteLine("commands: tap NAME, type NAME TEXT, menu, back"); break;
                }
            }
            finally
            {
                Console.SetOut(console);
            }
            return output + Screen();
        }

        /// <summary>The top popup, else the page shown, as text.</summary>
        public string Screen()
        {
            var page = Shown();
            var screen = new StringBuilder($"== {(string.IsNullOrEmpty(page.Title) ? page.GetType().Name : page.Title)} ==\n");
            // Nothing is laid out, so every element whose IsVisible holds is listed, even one that
            // a phone would scroll off screen or cover.
            foreach (var element in Visible(page))
            {
                string line;
                switch (element)
                {
                    case Label label: line = label.Text; break;
                    case Button button: line = $"[{button.Text}]"; break;
                    case ImageButton button: line = $"[{NameOf(button)}] {File(button.Source)}"; break;
                    case Image image: line = File(image.Source); break;
                    case InputView input: line = $"{NameOf(input)}: {input.Text}"; break;
                    default: line = null; break;
                }
                if (!string.IsNullOrEmpty(line))
                    screen.AppendLine(line);
            }
            return screen.ToString();
        }

        void Run(Action action)
        {
            Loop.Enqueue(action);
            Loop.RunUntilIdle(() => Platform.Ticker?.Running == true, EnablePages, TimeSpan.FromSeconds(60));
        }

        void Tap(string name)
        {
            var page = Shown();
            var shown = Visible(page).ToList();
            var target = page.FindByName(name) ?? shown.OfType<Button>().FirstOrDefault(button => button.Text == name);
            if (target is IButtonController button)
            {
                button.SendClicked();
                return;
            }
            foreach (var list in shown.OfType<ListView>())
            {
                for (int index = 0; index < list.TemplatedItems.Count; index++)
                {
                    var cell = list.TemplatedItems[index];
                    if (cell is ViewCell row && Visible(row.View).OfType<Label>().Any(label => label.Text == name))
                    {
                        list.NotifyRowTapped(index, cell);
                        return;
                    }
                }
            }
            Console.WriteLine($"nothing named {name} on the screen");
        }

        void Type(string name, string text)
        {
            if (Shown().FindByName(name) is InputView input)
                input.Text = text;
            else
                Console.WriteLine($"no editor named {name} on the screen");
        }

        /// <summary>A popup closes first, then the open drawer; else the app's pages handle it.</summary>
        void Back()
        {
            // On Android, a back press that no page handles closes the activity; here it ends the
            // whole process with code 0, which BackButtonTests sees as empty output and HasEnded.
            if (PopupNavigation.Instance.PopupStack.Count > 0)
                PopupNavigation.Instance.PopAsync();
            else if (Drawer() is FlyoutPage drawer && drawer.IsPresented)
                drawer.IsPresented = false;
            else if (!App.MainPage.SendBackButtonPressed())
                Environment.Exit(0);
        }

        FlyoutPage Drawer()
        {
            Page page = App.MainPage;
            while (page is NavigationPage navigation)
                page = navigation.CurrentPage;
            return page as FlyoutPage;
        }

        Page Shown()
        {
            if (PopupNavigation.Instance.PopupStack.Count > 0)
                return PopupNavigation.Instance.PopupStack.Last();
            Page page = App.MainPage;
            while (true)
            {
                if (page is NavigationPage navigation)
                    page = navigation.CurrentPage;
                else if (page is FlyoutPage drawer)
                    page = drawer.IsPresented ? drawer.Flyout : drawer.Detail;
                else
                    return page;
            }
        }

        /// <summary>Pages on the screen are drawn, so their alerts can show.</summary>
        void EnablePages()
        {
            foreach (var page in Pages(App?.MainPage).Concat(PopupNavigation.Instance.PopupStack))
                page.IsPlatformEnabled = true;
        }

        static IEnumerable<Page> Pages(Page page) =>
            page == null
                ? Enumerable.Empty<Page>()
                : new[] { page }.Concat(((IElementController)page).LogicalChildren.OfType<Page>().SelectMany(Pages));

        static IEnumerable<Element> Visible(Element element)
        {
            if (element is VisualElement visual && !visual.IsVisible)
                return Enumerable.Empty<Element>();
            IEnumerable<Element> children = element is ListView list
                ? list.TemplatedItems.Cast<ViewCell>().Select(cell => cell.View)
                : ((IElementController)element).LogicalChildren;
            return new[] { element }.Concat(children.SelectMany(Visible));
        }

        static string File(ImageSource source) => (source as FileImageSource)?.File;

        static string NameOf(Element element)
        {
            for (var scope = element; scope != null; scope = scope.Parent)
                if (NameScope.GetNameScope(scope) is NameScope names)
                    return (string)NameOfMethod.Invoke(names, new object[] { element });
            return null;
        }
    }
}
