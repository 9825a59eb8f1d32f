// Stand-in for Rg.Plugins.Popup's ScaleAnimation (the package is not served here): scales the
// popup's content in and out, fading the popup when the background is animated too.
using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Animations
{
    /// <summary>Where the content moves from and to; Center keeps it in place.</summary>
    public enum MoveAnimationOptions
    {
        Center
    }

    public class ScaleAnimation
    {
        public uint DurationIn { get; set; } = 200;
        public uint DurationOut { get; set; } = 200;
        public Easing EasingIn { get; set; } = Easing.Linear;
        public Easing EasingOut { get; set; } = Easing.Linear;
        public bool HasBackgroundAnimation { get; set; }
        public MoveAnimationOptions PositionIn { get; set; }
        public MoveAnimationOptions PositionOut { get; set; }
        public double ScaleIn { get; set; } = 0.8;
        public double ScaleOut { get; set; } = 0.8;

        public Task Appearing(PopupPage page)
        {
            var content = page.Content;
            content.Scale = ScaleIn;
            if (HasBackgroundAnimation)
                page.Opacity = 0;
            return Task.WhenAll(
                content.ScaleTo(1, DurationIn, EasingIn),
                HasBackgroundAnimation ? page.FadeTo(1, DurationIn, EasingIn) : Task.CompletedTask);
        }

        public Task Disappearing(PopupPage page)
        {
            return Task.WhenAll(
                page.Content.ScaleTo(ScaleOut, DurationOut, EasingOut),
                HasBackgroundAnimation ? page.FadeTo(0, DurationOut, EasingOut) : Task.CompletedTask);
        }
    }
}
