/*
 * Wraps a DiaViewMainControl in a FrameworkElement so it can be passed where an
 * IPassingActiveControl is expected. Only the constructor and the Control property do any work;
 * every formatting, menu and border member of the interface throws NotSupportedException.
 */
using System;
using System.Windows;
using System.Windows.Media;
using LantaDex.ReportComponent;
using LantaDex.ReportComponent.Interfaces;

namespace DVStudio.ViewModel
{
    public class PassInstanceFramwork : FrameworkElement, IPassingActiveControl
    {
        /// <summary>
        /// Set by the constructor and replaceable through Control; the value is stored as given,
        /// with no null check.
        /// </summary>
        DiaViewMainControl control;
        public PassInstanceFramwork(DiaViewMainControl _control)
        {
            control = _control;
        }

        public DiaViewMainControl Control
        {
            get
            {
                return control;
            }
            set
            {
                control = value;
            }
        }

        /// <summary>
        /// Reading this property, or calling any member below it, throws NotSupportedException, so
        /// holders of this instance can use only Control.
        /// </summary>
        public SolidColorBrush FillColor
        {
            get { throw new NotSupportedException(); }
        }

        public SolidColorBrush FontColor
        {
            get { throw new NotSupportedException(); }
        }

        public System.Windows.Media.FontFamily FontFamily
        {
            get { throw new NotSupportedException(); }
        }

        public double FontSize
        {
            get { throw new NotSupportedException(); }
        }

        public void SetFillColorNull()
        {
            throw new NotSupportedException();
        }

        public void SetFontColorNull()
        {
            throw new NotSupportedException();
        }

        public bool CheckBold()
        {
            throw new NotSupportedException();
        }

        public bool CheckItalic()
        {
            throw new NotSupportedException();
        }

        public bool CheckUnderline()
        {
            throw new NotSupportedException();
        }

        public void SetControlHeader(string name, string header)
        {
            throw new NotSupportedException();
        }

        public bool GetMenuItemCheckStatus(string name)
        {
            throw new NotSupportedException();
        }

        public bool CheckWrapText()
        {
            throw new NotSupportedException();
        }

        public void ChangeBorder(string name)
        {
            throw new NotSupportedException();
        }
    }
}
