/*
 * Callback that sets a WPF Image's source from a file name.
 */
using System;
using System.Windows.Controls;

namespace LantaDex.RTDB.Config.Language.ViewModel
{
    public delegate void SetImageSourceHandler(Image image, String fileName);
}
