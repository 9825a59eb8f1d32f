using Xamarin.Forms;

namespace AlphabetAstrology.Controls
{
    /// <summary>
    /// The cell of the drawer menu's rows.
    /// </summary>
    public class ExtendedViewCell : ViewCell
    {
    }
}
