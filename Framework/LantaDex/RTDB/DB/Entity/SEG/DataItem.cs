namespace LantaDex.RTDB.DB.Entity.SEG
{
    /// <summary>
    /// A named value of the real-time database, as the report's resolvers list it.
    /// </summary>
    public class DataItem
    {
        /// <summary>The name of the item.</summary>
        public string Itemname { get; set; }

        /// <summary>The value of the item as text.</summary>
        public string Itemvalue { get; set; }
    }
}
