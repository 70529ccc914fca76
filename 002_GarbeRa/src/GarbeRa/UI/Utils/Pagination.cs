/*
 * Plain holder for paging figures: total, page size, current and last page, and shown range.
 */
namespace GarbeRa.UI.Utils
{
    public class Pagination
    {
        public long Total { get; set; }

        public int PerPage { get; set; }

        public int CurrentPage { get; set; }

        public int LastPage { get; set; }

        public long From { get; set; }

        public long To { get; set; }
    }
}
