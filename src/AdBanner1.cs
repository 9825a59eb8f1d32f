/*
 * A Xamarin.Forms view that only stores a chosen banner size and paints its background; it draws
 * nothing else.
 */
using Xamarin.Forms;

namespace AlphabetAstrology
{
    public class AdBanner1 :View
    {
    
        /// <summary>
        /// Unless set, Size holds Standardbanner, the first member and so the enum default.
        /// </summary>
        public Sizes Size { get; set; }

        public AdBanner1()
        {
            BackgroundColor = Color.Accent;
        }

    
        public enum Sizes
        {
            Standardbanner,
            LargeBanner,
            MediumRectangle,
            FullBanner,
            Leaderboard,
            SmartBannerPortrait
        }

    }
}
