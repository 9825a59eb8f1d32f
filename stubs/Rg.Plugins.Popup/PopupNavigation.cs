// Stand-in for Rg.Plugins.Popup's PopupNavigation (the package is not served here): keeps the
// stack of popups shown on top of Application.Current.MainPage, which the phone stand-in draws.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Services
{
    public class PopupNavigation
    {
        public static PopupNavigation Instance { get; } = new PopupNavigation();

        readonly List<PopupPage> popupStack = new List<PopupPage>();

        /// <summary>The popups shown, the top one last.</summary>
        public IReadOnlyList<PopupPage> PopupStack => popupStack;

        public async Task PushAsync(PopupPage page, bool animate = true)
        {
            // Parented to the main page, so the popup's Navigation and DisplayAlert reach the app.
            page.Parent = Application.Current.MainPage;
            popupStack.Add(page);
            ((IPageController)page).SendAppearing();
            if (animate && page.Animation != null)
                await page.Animation.Appearing(page);
        }

        public async Task PopAsync(bool animate = true)
        {
            if (popupStack.Count == 0)
                throw new InvalidOperationException("No popup is shown.");
            var page = popupStack[popupStack.Count - 1];
            if (animate && page.Animation != null)
                await page.Animation.Disappearing(page);
            popupStack.Remove(page);
            ((IPageController)page).SendDisappearing();
            page.Parent = null;
        }
    }
}
