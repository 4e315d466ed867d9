/*
 * Only loads the markup paired with this partial class.
 */
using System.Windows;

namespace LantaDex.ReportComponent.Views
{
    public partial class SliderResources
    {
        public SliderResources()
        {
            InitializeComponent();
        }
    }
}
