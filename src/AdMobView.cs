/*
 * Same shape as AdBanner1: a view holding a banner size and an accent background, with no drawing
 * logic.
 */
using Xamarin.Forms;

namespace AlphabetAstrology
{
    public class AdMobView :View
    {
        /// <summary>
        /// Defaults to Standardbanner until assigned.
        /// </summary>
        public Sizes Size { get; set; }

        public AdMobView()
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
