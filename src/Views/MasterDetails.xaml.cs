/*
 * Builds the app's side drawer of eight menu entries and responds to taps on them. The constructor
 * fills the drawer list with items whose ids run from 1 to 8 and shows the home page as the first
 * detail page. A tap is dispatched on the item's id: id 1 replaces the detail page, id 3 pushes a
 * feedback popup, id 6 opens the platform share sheet, and the other ids open web pages in the
 * system browser.
 */
using AlphabetAstrology.Models;
using Plugin.Share;
using Plugin.Share.Abstractions;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AlphabetAstrology.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MasterDetails : MasterDetailPage
    {
        /// <summary>
        /// Items shown in the drawer; Handle_ItemTapped reads only each item's id, so ids here must
        /// match its switch cases.
        /// </summary>
        public List<MasterPageItem> menuList { get; set; }

        public MasterDetails()
        {
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);
            menuList = new List<MasterPageItem>();

            var home = new MasterPageItem() { id = 1,Title = "Home", Icon = "home2.png" };

            var rateUs = new MasterPageItem() { id=2,Title = "Rate Us", Icon = "RateUsApp2.png" };

            var sendFeedBack = new MasterPageItem() {id=3,Title = "Send FeedBack", Icon = "SendFeedBack2.png" };

            var otherApps = new MasterPageItem() { id=4,Title = "Other Apps", Icon = "otherApp2.png" };

            var fbPage = new MasterPageItem() {id=5,Title = "Facebook Page", Icon = "fb2.png" };

            var shareApp = new MasterPageItem() {id=6,Title = "Share Application", Icon = "ShareApp2.png" };

            var obralinwebsite = new MasterPageItem() { id=7,Title = "Obralin Websites", Icon = "astroWebsite2.png" };

            var youTube = new MasterPageItem() { id=8,Title = "YouTube Channel", Icon = "Yotube2.png" };

            menuList.Add(home);
            menuList.Add(rateUs);
            menuList.Add(sendFeedBack);
            menuList.Add(otherApps);
            menuList.Add(fbPage);
            menuList.Add(shareApp);
            menuList.Add(obralinwebsite);
            menuList.Add(youTube);

            navigationDrawerList.ItemsSource = menuList;
            // The detail is wrapped in a NavigationPage so the home page gets its own navigation
            // stack and bar.
            Detail = new NavigationPage(new HomePage());
        }

        async void Handle_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Example: tapping "Send FeedBack" gives id 3, which opens the feedback popup.
            var item_id = (e.Item as MasterPageItem).id;
            switch (item_id)
            {
                case 1:
                    // A fresh home page replaces the whole detail stack, dropping any pages pushed
                    // before.
                    Detail = new NavigationPage(new HomePage()); //Our Default Home Page
                    break;

                case 2:
                    // The store address is built from the installed package name, so it follows
                    // whatever package id the app ships under.
                    await Browser.OpenAsync("http://play.google.com/store/apps/details?id=" + AppInfo.PackageName, BrowserLaunchMode.SystemPreferred);
                    break;
                case 3:
                    await PopupNavigation.Instance.PushAsync(new SendFeedback());
                    break;

                case 4:
                    await Browser.OpenAsync("https://play.google.com/store/apps/developer?id=Example+Studio", BrowserLaunchMode.SystemPreferred);
                    break;

                case 5:
                    await Browser.OpenAsync("https://www.facebook.com/obralin", BrowserLaunchMode.SystemPreferred);
                    break;

                case 6:
                    // The text ends with a "URL : " label, and the link is passed separately as
                    // Url for the share plugin to add.
                    await CrossShare.Current.Share(new ShareMessage
                    {
                        Text = "I liked this app 'Obralin Alphabet Astrology' for Android phones! Click on the link below to try it out" + Environment.NewLine + "URL : ",
                        Title = "Obralin Alphabet Astrology",
                        Url = "https://play.google.com/store/apps/details?id=com.obralin.alphaastrology"
                    });
                    break;
                case 7:
                    await Browser.OpenAsync("https://obralin.example/", BrowserLaunchMode.SystemPreferred);
                    break;
                case 8:
                    await Browser.OpenAsync("https://www.youtube.com/channel/EXAMPLE_CHANNEL_ID", BrowserLaunchMode.SystemPreferred);
                    break;
                // Unknown ids take no action but still reach the deselect and close steps.
                default:
                    break;
            }

            //Deselect Item
            ((ListView)sender).SelectedItem = null;
            // These steps run only after the awaited action finishes, so the drawer stays open
            // until then; clearing the selection lets the same entry be tapped again.
            IsPresented = false;
        }
    }
}
