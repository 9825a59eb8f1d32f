namespace AlphabetAstrology.Models
{
    /// <summary>
    /// One entry of the drawer menu: the row shows Title and Icon, and a tap dispatches on id.
    /// </summary>
    public class MasterPageItem
    {
        public int id { get; set; }
        public string Title { get; set; }
        public string Icon { get; set; }
    }
}
