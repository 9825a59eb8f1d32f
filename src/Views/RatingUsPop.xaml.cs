using System;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AlphabetAstrology.Views
{
    /// <summary>
    /// Asks the user to rate the app, shown by HomePage.OnBackButtonPressed; either button closes
    /// the popup.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RatingUsPop
    {
        public RatingUsPop()
        {
            InitializeComponent();
        }

        private async void RateNow_Clicked(object sender, EventArgs e)
        {
            await RateNow.ScaleTo(1.2, 100);
            await RateNow.ScaleTo(1, 100, Easing.SpringOut);
            // The same store page as the drawer's Rate Us entry.
            await Browser.OpenAsync("http://play.google.com/store/apps/details?id=" + AppInfo.PackageName, BrowserLaunchMode.SystemPreferred);
            await PopupNavigation.Instance.PopAsync(true);
        }

        private async void Later_Clicked(object sender, EventArgs e)
        {
            await Later.ScaleTo(1.2, 100);
            await Later.ScaleTo(1, 100, Easing.SpringOut);
            await PopupNavigation.Instance.PopAsync(true);
        }
    }
}
