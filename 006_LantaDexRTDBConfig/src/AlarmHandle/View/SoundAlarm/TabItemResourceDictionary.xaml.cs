/*
 * Code-behind for a XAML resource dictionary, whose constructor adds no logic of its own.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

namespace LantaDex.RTDB.Config.AlarmHandle.View.SoundAlarm
{
    public partial class TabItemResourceDictionary
    {
        public TabItemResourceDictionary()
        {
        }
    }
}
