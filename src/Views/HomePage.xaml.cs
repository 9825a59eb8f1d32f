/*
 * Runs the home screen: each of twenty-six image buttons bounces and then opens a Content page
 * with its letter's data, two logo buttons bounce and open a web page in the external browser, and
 * the hardware back button is taken over. On a back press, a COUNTER number and a LATER flag kept
 * in Application.Current.Properties decide whether to show a rating popup or end the process. Both
 * values are saved with SavePropertiesAsync before the process is killed, so they carry over to
 * the next launch.
 */
using Newtonsoft.Json;
using RestSharp;
using System;
using System.ComponentModel;
using System.Diagnostics;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Services;

namespace AlphabetAstrology.Views
{
    [DesignTimeVisible(false)]
    public partial class HomePage : ContentPage
    {
        /// <summary>
        /// Holds the ClassId of the most recently tapped letter button; it is set and read only
        /// inside Clicked.
        /// </summary>
        string Alphabet;
        /// <summary>
        /// Holds the COUNTER value read on the latest back press; only the stored property, not
        /// this field, survives a restart.
        /// </summary>
        int Count;

        public HomePage()
        {
            InitializeComponent();
           
        }
        /// <summary>
        /// The work is queued on the main thread and the method returns true at once, so
        /// Xamarin.Forms treats the press as handled and does no default back navigation; every
        /// outcome below either shows the popup or kills the process.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                
                // On the first back press ever, the counter starts at 1 and LATER at false, so the
                // reads below always find both keys.
                if (!Application.Current.Properties.ContainsKey("COUNTER"))
                {
                    Application.Current.Properties["COUNTER"] = 1;
                    Application.Current.Properties["LATER"] = false;
                    await Application.Current.SavePropertiesAsync();
                }

                // Properties stores values as object, so the counter is converted back to int
                // before it is compared.
                Count = Convert.ToInt32(Application.Current.Properties["COUNTER"]);
                var random = new Random();
               

                // Trace from a fresh install: press one reads 1 and press two reads 2, and both
                // take the else branch, save 2 and then 3, and exit. Press three reads 3, which
                // sets LATER to true and enters the random branch.
                if (Count==3)
                {
                    Application.Current.Properties["LATER"] = true;
                    await Application.Current.SavePropertiesAsync();
                }
                // Multiples of fifteen also set LATER; this method never sets it back to false, so
                // once it is true every later press goes through the random branch.
                if (Count % 15==0)
                {
                    Application.Current.Properties["LATER"] = true;
                    await Application.Current.SavePropertiesAsync();
                }
                

                // LATER decides between a chance of the rating popup and a plain exit.
                if (Convert.ToBoolean(Application.Current.Properties["LATER"]))
                {
                    if (Application.Current.Properties.ContainsKey("COUNTER"))
                    {

                        // Random.Next(1, 5) returns 1 to 4, so the popup appears on about one
                        // press in four and the app exits on the rest.
                        if (random.Next(1, 5) == 1)
                        {
                            // The counter is increased and saved before the popup is pushed, so
                            // the press is counted even though the app stays open.
                            Application.Current.Properties["COUNTER"] = Count + 1;
                            await Application.Current.SavePropertiesAsync();
                            await PopupNavigation.Instance.PushAsync(new RatingUsPop(), true);
                           
                        }
                        else
                        {
                            // The new count must be saved before Kill, because the process ends at
                            // once and anything not written yet is lost.
                            Application.Current.Properties["COUNTER"] = Count + 1;
                            await Application.Current.SavePropertiesAsync();
                           Process.GetCurrentProcess().Kill();
                        }

                    }

                  
                }
                else
                {
                    // With LATER false the press is counted, saved and the process is ended with
                    // no popup.
                    Application.Current.Properties["COUNTER"] = Count + 1;
                    await Application.Current.SavePropertiesAsync();
                    Process.GetCurrentProcess().Kill();
                }

                


            });

            // Returning true stops the platform from closing the page while the queued work
            // decides what happens.
            return true;
        }
        /// <summary>
        /// Shared tap handler for the letter buttons; each button's ClassId, "1" to "26", selects
        /// the element to animate and the LoadPageData entry, so "1" maps to a and A, and "26" to z
        /// and Z.
        /// </summary>
        async void Clicked(object sender, EventArgs e)
        {
            // ProgresBar is async void and is not awaited, so the bar animation runs alongside the
            // button animation.
            ProgresBar();

            // The direct cast assumes only ImageButtons are wired to this handler; any other
            // sender type throws InvalidCastException here.
            ImageButton clicked = (ImageButton)sender;
            Alphabet = clicked.ClassId;
            // A ClassId outside "1" to "26" matches no case, so nothing is animated or pushed,
            // although the progress bar has already been started.
            switch (Alphabet)
            {
                case "1":
                    
                    // Scaling up to 1.2 and back over 100 ms each gives a short bounce; the push
                    // waits until both steps finish, so the new page opens about 200 ms after the
                    // tap.
                    await a.ScaleTo(1.2, 100);
                    await a.ScaleTo(1, 100, Easing.SpringOut);
                    await Navigation.PushAsync(new Content(Views.Content.LoadPageData.A));
                    break;
                case "2":
                     await b.ScaleTo(1.2, 100);
                    await b.ScaleTo(1, 100, Easing.SpringOut);
                    await Navigation.PushAsync(new Content(Views.Content.LoadPageData.B));
                    break;
                case "3":
                     await c.ScaleTo(1.2, 100);
                    await c.ScaleTo(1, 100, Easing.SpringOut);
                    await Navigation.PushAsync(new Content(Views.Content.LoadPageData.C));
                    break;
                case "4":

                     await d.ScaleTo(1.2, 100);
                    await d.ScaleTo(1, 100, Easing.SpringOut);
                    await Navigation.PushAsync(new Content(Views.Content.LoadPageData.D));
                    break;
                case "5":

                     // The fifth button is referenced as E, capitalised, unlike the other letter
                     // elements.
                     await E.ScaleTo(1.2, 100);
                    await E.ScaleTo(1, 100, Easing.SpringOut);
                    await Navigation.PushAsync(new Content(Views.Content.LoadPageData.E));
                    break;
                case "6":

                     await f.ScaleTo(1.2, 100);
                    await f.ScaleTo(1, 100, Easing.SpringOut);
                    await Navigation.PushAsync(new Content(Views.Content.LoadPageData.F));
                    break;
                case "7":

                     await g.ScaleTo(1.2, 100);
                    await g.ScaleTo(1, 100, Easing.SpringOut);
                    await Navigation.PushAsync(new Content(Views.Content.LoadPageData.G));
                    break;
                case "8":

                     await h.ScaleTo(1.2, 100);
                    await h.ScaleTo(1, 100, Easing.SpringOut);
                    await Navigation.PushAsync(new Content(Views.Content.LoadPageData.H));
                    break;
                case "9":
                     await i.ScaleTo(1.2, 100);
                    await i.ScaleTo(1, 100, Easing.SpringOut);
                    await Navigation.PushAsync(new Content(Views.Content.LoadPageData.I));
                    break;
                case "10":
                     await j.ScaleTo(1.2, 100);
                    await j.ScaleTo(1, 100, Easing.SpringOut);
                    await Navigation.PushAsync(new Content(Views.Content.LoadPageData.J));
                    break;
                case "11":
                     await k.ScaleTo(1.2, 100);
                    await k.ScaleTo(1, 100, Easing.SpringOut);
                    await Navigation.PushAsync(new Content(Views.Content.LoadPageData.K));
                    break;
                case "12":
                     await l.ScaleTo(1.2, 100);
                    await l.ScaleTo(1, 100, Easing.SpringOut);
                    await Navigation.PushAsync(new Content(Views.Content.LoadPageData.L));
                    break;
                case "13":
                     await m.ScaleTo(1.2, 100);
                    await m.ScaleTo(1, 100, Easing.SpringOut);
                    await Navigation.PushAsync(new Content(Views.Content.LoadPageData.M));
                    break;
                case "14":
                     await n.ScaleTo(1.2, 100);
                    await n.ScaleTo(1, 100, Easing.SpringOut);
                    await Navigation.PushAsync(new Content(Views.Content.LoadPageData.N));
                    break;
                case "15":
                     await o.ScaleTo(1.2, 100);
                    await o.ScaleTo(1, 100, Easing.SpringOut);
                    await Navigation.PushAsync(new Content(Views.Content.LoadPageData.O));
                    break;
                case "16":
                     await p.ScaleTo(1.2, 100);
                    await p.ScaleTo(1, 100, Easing.SpringOut);
                    await Navigation.PushAsync(new Content(Views.Content.LoadPageData.P));
                    break;
                case "17":
                     await q.ScaleTo(1.2, 100);
                    await q.ScaleTo(1, 100, Easing.SpringOut);
                    await Navigation.PushAsync(new Content(Views.Content.LoadPageData.Q));
                    break;
                case "18":
                     await r.ScaleTo(1.2, 100);
                    await r.ScaleTo(1, 100, Easing.SpringOut);
                    await Navigation.PushAsync(new Content(Views.Content.LoadPageData.R));
                    break;
                case "19":
                     await s.ScaleTo(1.2, 100);
                    await s.ScaleTo(1, 100, Easing.SpringOut);
                    await Navigation.PushAsync(new Content(Views.Content.LoadPageData.S));
                    break;
                case "20":
                     await t.ScaleTo(1.2, 100);
                    await t.ScaleTo(1, 100, Easing.SpringOut);
                    await Navigation.PushAsync(new Content(Views.Content.LoadPageData.T));
                    break;
                case "21":
                     await u.ScaleTo(1.2, 100);
                    await u.ScaleTo(1, 100, Easing.SpringOut);
                    await Navigation.PushAsync(new Content(Views.Content.LoadPageData.U));
                    break;
                case "22":
                     await v.ScaleTo(1.2, 100);
                    await v.ScaleTo(1, 100, Easing.SpringOut);
                    await Navigation.PushAsync(new Content(Views.Content.LoadPageData.V));
                    break;
                case "23":
                     await w.ScaleTo(1.2, 100);
                    await w.ScaleTo(1, 100, Easing.SpringOut);
                    await Navigation.PushAsync(new Content(Views.Content.LoadPageData.W));
                    break;
                case "24":
                     await x.ScaleTo(1.2, 100);
                    await x.ScaleTo(1, 100, Easing.SpringOut);
                    await Navigation.PushAsync(new Content(Views.Content.LoadPageData.X));
                    break;
                case "25":
                     await y.ScaleTo(1.2, 100);
                    await y.ScaleTo(1, 100, Easing.SpringOut);
                    await Navigation.PushAsync(new Content(Views.Content.LoadPageData.Y));
                    break;
                case "26":
                     await z.ScaleTo(1.2, 100);
                    await z.ScaleTo(1, 100, Easing.SpringOut);
                    await Navigation.PushAsync(new Content(Views.Content.LoadPageData.Z));
                    break;
            }

        }
        /// <summary>
        /// Animates Bar to progress 0 over 500 ms at a steady rate; callers do not wait for it.
        /// </summary>
        public async void ProgresBar()
        {
           
            await Bar.ProgressTo(0, 500, Easing.Linear);
        }

        /// <summary>
        /// Bounces the logo element and then opens its site with BrowserLaunchMode.External, so the
        /// page loads outside the app; this bounce uses the default easing, not SpringOut.
        /// </summary>
        private async void LogoClick(object sender, EventArgs e)
        {
            await Obralin.ScaleTo(1.2, 100);
            await Obralin.ScaleTo(1, 100);
            await Xamarin.Essentials.Browser.OpenAsync(new Uri("https://obralin.example/"), BrowserLaunchMode.External);
        }

        /// <summary>
        /// Same bounce-then-open pattern as LogoClick, using SpringOut on the return to normal
        /// size.
        /// </summary>
        private async void LogoPublicClick(object sender, EventArgs e)
        {
            await Elrevan.ScaleTo(1.2, 100);
            await Elrevan.ScaleTo(1, 100, Easing.SpringOut);
            await Xamarin.Essentials.Browser.OpenAsync(new Uri("https://elrevan.example/"), BrowserLaunchMode.External);
        }
    }
}
