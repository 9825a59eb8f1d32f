using Xamarin.Forms;
using AlphabetAstrology.Views;



namespace AlphabetAstrology
{
    public partial class App : Application
    {
        

        public App()
        {
            // Must run before MainPage is set so resources declared in App.xaml are loaded.
            InitializeComponent();
        
            // Wrapping in NavigationPage gives the menu-and-detail page a navigation bar and a
            // push stack.
            MainPage = new NavigationPage(new MasterDetails());

        }

        protected override void OnStart()
        {
            // Handle when your app starts
        }

        protected override void OnSleep()
        {
            // Handle when your app sleeps
        }

        protected override void OnResume()
        {
            // Handle when your app resumes
        }
    }
}
