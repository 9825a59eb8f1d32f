// Stand-in for Rg.Plugins.Popup's PopupPage (the package is not served here): a page shown on top
// of the app by PopupNavigation, with the members the app's XAML and code use.
using Rg.Plugins.Popup.Animations;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Pages
{
    public class PopupPage : ContentPage
    {
        /// <summary>Whether a tap on the dimmed background closes the popup.</summary>
        public bool CloseWhenBackgroundIsClicked { get; set; } = true;

        /// <summary>Played by PopupNavigation when the popup is shown and closed.</summary>
        public ScaleAnimation Animation { get; set; }
    }
}
