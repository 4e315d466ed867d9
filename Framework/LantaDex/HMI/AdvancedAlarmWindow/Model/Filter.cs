namespace LantaDex.HMI.AdvancedAlarmWindow.Model
{
    /// <summary>
    /// An alarm filter given by its text. The alarm window and the scroll alarm start with one, so
    /// their files hold a &lt;Filter&gt;, where the designer's alarm group rename looks.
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
