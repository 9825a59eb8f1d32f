/*
 * Code-behind for a popup that collects feedback text and posts it to a web endpoint. On submit,
 * the handler checks for a connection and non-empty text, stores the device's first resolved host
 * address in IpAddress, and hides the form. It then calls load, which passes the text, a fixed app
 * name and that address to Sendfeedback. Sendfeedback sends a form POST with RestSharp and returns
 * an ApiProperty holding either the transport error text or the parsed boolean "result". The
 * handler turns that outcome into one of three alerts and then closes the popup.
 */
using System;
using System.Linq;
using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Rg.Plugins.Popup.Services;
using RestSharp;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.Connectivity;
namespace AlphabetAstrology.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SendFeedback
    {
        /// <summary>
        /// Holds the most recently parsed "result" flag; being static, it is shared by every
        /// instance and overwritten on each successful parse.
        /// </summary>
        public static bool Value;

        /// <summary>
        /// Stays null until GetLocalIpAddress finds an address, and is sent unchanged as the ip
        /// parameter even when null.
        /// </summary>
        public string IpAddress;

        public SendFeedback()
        {
            InitializeComponent();
            FeedBackGrid.IsVisible = true;
            Heading.IsVisible = true;
            Buttons.IsVisible = true;

        }

        /// <summary>
        /// Returns null for empty text; otherwise turns off closing on background click before the
        /// send, so a tap outside cannot dismiss the popup mid-request.
        /// </summary>
        public ApiProperty load()
        {
            if (!(string.IsNullOrEmpty(FeedBack.Text)))
            {
                feedback.CloseWhenBackgroundIsClicked = false;
                string strFeedback = FeedBack.Text;
                string strAppName = "AlphabetAstrology";
                return Sendfeedback(strFeedback, strAppName, IpAddress);
            }
            return null;
        }
        private async void btnClose_Clicked(object sender, EventArgs e)
        {
           await Close.ScaleTo(1.2, 100);
            await Close.ScaleTo(1, 100, Easing.SpringOut);
            await PopupNavigation.Instance.PopAsync(true);
        }

        private async void Submit_Clicked(object sender, EventArgs e)
        {
            await Submit.ScaleTo(1.2, 100);
            await Submit.ScaleTo(1, 100, Easing.SpringOut);
          

                // With no connection nothing is sent: the no-internet page is pushed and the popup
                // is closed.
                if (CrossConnectivity.Current.IsConnected)
                {
                    if (!string.IsNullOrEmpty(FeedBack.Text))
                    {
                        ApiProperty apiProperty;
                        // Must run before load, because load reads IpAddress.
                        GetLocalIpAddress();

                        // The form stays hidden on every path after this point, because each
                        // branch below closes the popup.
                        Buttons.IsVisible = false;
                        Heading.IsVisible = false;
                        SubHeading.Text = null;
                        FeedBackGrid.IsVisible = false;
                        apiProperty = load();

                        if (apiProperty != null)
                        {
                            // A parse failure leaves Posted false and Error null, so it skips both
                            // of the first two branches and shows the generic message.
                            if (apiProperty.Posted && string.IsNullOrEmpty(apiProperty.Error))
                            {
                                await DisplayAlert("Feedback", "Thanks for your Suggestion", "Ok");
                                await PopupNavigation.Instance.PopAsync(true);
                            }
                            else if (!apiProperty.Posted && !string.IsNullOrEmpty(apiProperty.Error))
                            {
                                await DisplayAlert("Error", apiProperty.Error, "Ok");
                                await PopupNavigation.Instance.PopAsync(true);
                            }
                            else
                            {
                                await DisplayAlert("Error", "Something went wrong, please try again after sometime", "Ok");
                                await PopupNavigation.Instance.PopAsync(true);
                            }

                        }
                        else
                        {
                            await DisplayAlert("Error", "Something went wrong, please try again after sometime", "Ok");
                            await PopupNavigation.Instance.PopAsync(true);
                        }
                    }
                    else
                    {
                        // Returns without closing, so the user can still type feedback.
                        await DisplayAlert("Feedback", "Please Enter The Feedback First", "Done");
                        return;
                    }
                }
                else
                {
                    await Navigation.PushAsync(new NointernetPage());
                    await PopupNavigation.Instance.PopAsync(true);
                }
        }

        public void GetLocalIpAddress()
        {

            // Takes the first address in resolution order; if there is none, IpAddress keeps its
            // earlier value.
            var ipAddress = Dns.GetHostAddresses(Dns.GetHostName()).FirstOrDefault();
            if (ipAddress != null)
            {
                IpAddress = ipAddress.ToString();

            }
        }



        public ApiProperty Sendfeedback(string message, string appname, string ip)
        {
            ApiProperty apiProperty = new ApiProperty();
            // The FEEDBACK_URL environment variable overrides the built-in endpoint.
            var client = new RestClient(Environment.GetEnvironmentVariable("FEEDBACK_URL") ?? "https://valtevia.com/api/feedback");
            var request = new RestRequest();
            request.Method = Method.POST;
            // These ServicePointManager settings apply to the whole process, not only to this
            // request; they restrict connections to TLS 1.2.
            ServicePointManager.MaxServicePointIdleTime = 1000;
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            // All four values are sent as form fields of the POST body.
            request.AddParameter("secret", "android app");
            request.AddParameter("message", message);
            request.AddParameter("appname", appname);
            request.AddParameter("ip", ip);

            var response = client.Execute(request);

            // A non-empty ErrorMessage means the request itself failed, so its text is returned
            // with Posted false.
            if (!string.IsNullOrEmpty(response.ErrorMessage))
            {
                apiProperty.Posted = false;
                apiProperty.Error = response.ErrorMessage;
                return apiProperty;
            }

            // The body is parsed only when RestSharp reports no transport error; a body that is
            // not a JSON object with a boolean "result", such as an HTTP error page, comes back
            // as not posted with no error, which the popup shows as the generic failure.
            try
            {
                var jsonResponse = (JObject)JsonConvert.DeserializeObject(response.Content);
                // For example, a body of {"result": true} gives Posted true and the thanks alert,
                // while {"result": false} gives Posted false with no error and the generic alert.
                Value = jsonResponse["result"].Value<bool>();
            }
            catch (Exception)
            {
                return apiProperty;
            }
            apiProperty.Posted = Value;
            apiProperty.Error = null;

            return apiProperty;

        }

        /// <summary>
        /// Carries the outcome back to Submit_Clicked: Posted tells whether the server accepted the
        /// feedback, and Error holds any transport failure text.
        /// </summary>
        public class ApiProperty
        {
            public bool Posted { get; set; }
            public string Error { get; set; }
        }
    }
}
