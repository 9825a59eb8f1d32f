/*
 * Shows a page with no navigation bar; a button tap checks connectivity and replaces the page with
 * MasterDetails when connected, otherwise with a new copy of itself.
 */
using Plugin.Connectivity;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AlphabetAstrology.Views

{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NointernetPage : ContentPage
    {
        public NointernetPage()
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);

        }
        private void checkinternet_Click(object sender, System.EventArgs e)
        {
   
            if (CrossConnectivity.Current.IsConnected)
            {
                Navigation.PushAsync(new MasterDetails());
                // Removing this page after the push keeps the back stack from growing with each
                // tap.
                Navigation.RemovePage(this);
            }
            else
            {
                Navigation.PushAsync(new NointernetPage());
                Navigation.RemovePage(this);
            }
        }
    }
}
