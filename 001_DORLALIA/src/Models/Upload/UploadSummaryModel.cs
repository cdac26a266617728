/*
 * Counts items for one scan date and shows that date as month/day, e.g. "03/07".
 */
namespace DORLALIA.Models.Upload
{
    public class UploadSummaryModel
    {
        public int NumItems { get; set; }
        public DateTime ScanDate { get; set; }
        public string ScanDateString => ScanDate.ToString("MM/dd");
    }
}
