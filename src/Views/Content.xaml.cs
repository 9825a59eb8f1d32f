/*
 * Shows one letter's page: the caller passes a letter value, and the page loads a matching logo
 * image and subheading text. The constructor builds the XAML layout first and then hands the
 * letter to LoadPage. LoadPage's switch maps each of the 26 letters to a lowercase image file name
 * and to the same-named member of UserContent. Because LoadPage is public, it can be called again
 * later to show a different letter on the same page.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AlphabetAstrology.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Content : ContentPage
    {
        /// <summary>
        /// Takes the letter as an enum rather than a string, so the caller can only name one of the
        /// letters (or a cast integer).
        /// </summary>
        public Content(LoadPageData loadPageData)
        {
            // Must come before LoadPage, because InitializeComponent is what assigns the named
            // XAML elements LogoImage and SubHeading; without it, the assignments below would hit
            // null fields.
            InitializeComponent();
            LoadPage(loadPageData);
        }
        public enum LoadPageData
        {
            /// <summary>
            /// Numbering starts at 1, so A is 1 and Z is 26, and default(LoadPageData), which is 0,
            /// matches no member.
            /// </summary>
            A = 1,
            B,
            C,
            D,
            E,
            F,
            G,
            H,
            I,
            J,
            K,
            L,
            M,
            N,
            O,
            P,
            Q,
            R,
            S,
            T,
            U,
            V,
            W,
            X,
            Y,
            Z
        }

        /// <summary>
        /// Replaces the image source and subheading text in place; nothing else on the page is
        /// touched.
        /// </summary>
        public void LoadPage(LoadPageData loadPageData)
        {
            // There is no default branch, so a value outside 1–26 (for example, (LoadPageData)0)
            // matches no case and leaves both controls as they were, whether as set in XAML or by
            // an earlier call.
            switch (loadPageData)
            {
                case LoadPageData.A:
                    // The string is converted implicitly to a file-based ImageSource, so "a.png"
                    // must exist as an image resource on each platform, or the image stays blank.
                    LogoImage.Source = "a.png";
                    // Each case pairs the lowercase file name with the UserContent member of the
                    // same letter; adding a letter means extending the enum, the image set,
                    // UserContent and this switch together.
                    SubHeading.Text = UserContent.A;
                    break;
                case LoadPageData.B:
                    LogoImage.Source = "b.png";
                    SubHeading.Text = UserContent.B;
                    break;
                case LoadPageData.C:
                    LogoImage.Source = "c.png";
                    SubHeading.Text = UserContent.C;
                    break;
                case LoadPageData.D:
                    LogoImage.Source = "d.png";
                    SubHeading.Text = UserContent.D;
                    break;
                case LoadPageData.E:
                    LogoImage.Source = "e.png";
                    SubHeading.Text = UserContent.E;
                    break;
                case LoadPageData.F:
                    LogoImage.Source = "f.png";
                    SubHeading.Text = UserContent.F;
                    break;
                case LoadPageData.G:
                    LogoImage.Source = "g.png";
                    SubHeading.Text = UserContent.G;
                    break;
                case LoadPageData.H:
                    LogoImage.Source = "h.png";
                    SubHeading.Text = UserContent.H;
                    break;
                case LoadPageData.I:
                    LogoImage.Source = "i.png";
                    SubHeading.Text = UserContent.I;
                    break;
                case LoadPageData.J:
                    LogoImage.Source = "j.png";
                    SubHeading.Text = UserContent.J;
                    break;
                case LoadPageData.K:
                    LogoImage.Source = "k.png";
                    SubHeading.Text = UserContent.K;
                    break;
                case LoadPageData.L:
                    LogoImage.Source = "l.png";
                    SubHeading.Text = UserContent.L;
                    break;
                case LoadPageData.M:
                    LogoImage.Source = "m.png";
                    SubHeading.Text = UserContent.M;
                    break;
                case LoadPageData.N:
                    LogoImage.Source = "n.png";
                    SubHeading.Text = UserContent.N;
                    break;
                case LoadPageData.O:
                    LogoImage.Source = "o.png";
                    SubHeading.Text = UserContent.O;
                    break;
                case LoadPageData.P:
                    LogoImage.Source = "p.png";
                    SubHeading.Text = UserContent.P;
                    break;
                case LoadPageData.Q:
                    LogoImage.Source = "q.png";
                    SubHeading.Text = UserContent.Q;
                    break;
                case LoadPageData.R:
                    LogoImage.Source = "r.png";
                    SubHeading.Text = UserContent.R;
                    break;
                case LoadPageData.S:
                    LogoImage.Source = "s.png";
                    SubHeading.Text = UserContent.S;
                    break;
                case LoadPageData.T:
                    LogoImage.Source = "t.png";
                    SubHeading.Text = UserContent.T;
                    break;
                case LoadPageData.U:
                    LogoImage.Source = "u.png";
                    SubHeading.Text = UserContent.U;
                    break;
                case LoadPageData.V:
                    LogoImage.Source = "v.png";
                    SubHeading.Text = UserContent.V;
                    break;
                case LoadPageData.W:
                    LogoImage.Source = "w.png";
                    SubHeading.Text = UserContent.W;
                    break;
                case LoadPageData.X:
                    LogoImage.Source = "x.png";
                    SubHeading.Text = UserContent.X;
                    break;
                case LoadPageData.Y:
                    LogoImage.Source = "y.png";
                    SubHeading.Text = UserContent.Y;
                    break;
                // Z is the last value (26); anything beyond it falls through the switch without
                // changes.
                case LoadPageData.Z:
                    LogoImage.Source = "z.png";
                    SubHeading.Text = UserContent.Z;
                    break;
            }
        }
    }
}
