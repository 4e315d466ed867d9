namespace LantaDex.IOC.BB.Model
{
    /// <summary>
    /// One point of a wizard preview chart: its category and value.
    /// </summary>
    public class SeriesModel
    {
        /// <summary>The category (x) of the point.</summary>
        public string Brand { get; set; }

        /// <summary>The value (y) of the point.</summary>
        public double Value { get; set; }
    }
}
