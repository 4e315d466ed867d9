namespace LantaDex.HMI.AdvancedAlarmWindow.Model
{
    /// <summary>
    /// An alarm filter given by its text. The alarm window's and the scroll alarm's filters are
    /// ones, so their files hold a &lt;Filter&gt;, where the designer's alarm group rename looks.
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
