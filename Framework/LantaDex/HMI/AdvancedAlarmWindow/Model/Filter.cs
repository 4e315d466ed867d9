namespace LantaDex.HMI.AdvancedAlarmWindow.Model
{
    /// <summary>
    /// An alarm filter given by its text.
    /// </summary>
    public class Filter : AlarmFilter
    {
        public Filter()
        {
        }

        public Filter(string filterName)
        {
            FilterName = filterName;
        }
    }
}
