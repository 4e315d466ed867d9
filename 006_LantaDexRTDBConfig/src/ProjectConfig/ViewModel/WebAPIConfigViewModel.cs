/*
 * View model for the WebAPI settings page. The constructor stores the project and runs Init, which
 * fills the Json/Xml format list. Init then looks through the project's server applets for the
 * "WebAPI" entry and copies its use flag, port, formatter text and IP into the bindable
 * properties. When that applet has no IP, its stored port is ignored in favour of 9010, and the
 * address is taken from the machine's first IPv4 address.
 */
using Delta.Windows.ControlCommon;
using LantaDex.RTDB.DatabaseUI;
using DIAView.Common.Interface;
using SCADA.RTDB.Framework;
using SCADA.RTDB.Model.WebApi;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net;
using System.Windows;

namespace LantaDex.RTDB.Config.ProjectConfig.ViewModel
{
    public class WebAPIConfigViewModel : NotificationObject
    {
        ProjectConfigViewModel _projectConfigViewModel;
        Project _project;

        /// <summary>
        /// Default port, kept when there is no usable "WebAPI" applet or when its IP is null.
        /// </summary>
        private int _port = 9010;

        private bool _isUse = false;

        private string _serverAddress;

        private string _currentSeleted;

        private Visibility _webApiIsVisible;

        public bool IsUse
        {
            get { return _isUse; }
            set
            {
                if (_isUse != value)
                {
                    _isUse = value;
                    RaisePropertyChanged("IsUse");
                }
            }
        }

        public string ServerAddress
        {
            get { return _serverAddress; }
            set
            {
                if (_serverAddress != value)
                {
                    _serverAddress = value;
                    RaisePropertyChanged("ServerAddress");
                }
            }
        }

        public string CurrentSeleted
        {
            get { return _currentSeleted; }
            set
            {
                if (_currentSeleted != value)
                {
                    _currentSeleted = value;
                    RaisePropertyChanged("CurrentSeleted");
                }
            }
        }

        public int Port
        {
            get
            {
                return _port;
            }
            set
            {
                if (_port != value)
                {
                    // Zero and negative values are dropped without notice, so setting 0 leaves the
                    // port at its previous value, such as 9010.
                    if (value > 0)
                    {
                        _port = value;
                        RaisePropertyChanged("Port");
                    }
                }
            }
        }

        private ObservableCollection<String> _dataFormatItems;

        public ObservableCollection<String> DataFormatItems
        {
            get
            {
                return _dataFormatItems;
            }
            set
            {
                if (_dataFormatItems != value)
                {
                    _dataFormatItems = value;
                    RaisePropertyChanged("DataFormatItems");
                }
            }
        }

        public WebAPIConfigViewModel(Project project)
        {
            _project = project;
            Init();
        }

        private void Init()
        {
            // The format list is filled before the applet loop, so it exists even when no "WebAPI"
            // applet is found.
            AddDataFormatItems();

            // If there is no "WebAPI" entry, or its value is not a WebApiApplet, the defaults
            // stay: IsUse false, port 9010 and a null address.
            foreach (var item in _project.ServerApplets)
            {
                if (item.Key == "WebAPI")
                {
                    WebApiApplet webApiApplet = item.Value as WebApiApplet;
                    if (webApiApplet != null)
                    {
                        // Writes the field directly, so no IsUse change notification is raised
                        // here.
                        _isUse = webApiApplet.WebApiConfiguration.WebApiAppletConfig.IsUse;
                        if (webApiApplet.WebApiConfiguration.WebApiAppletConfig.Ip == null)
                        {
                            // A null IP is treated as an unconfigured applet, so the saved port is
                            // not used.
                            _port = 9010;
                        }
                        else
                        {
                            _port = webApiApplet.WebApiConfiguration.WebApiAppletConfig.Port;
                        }

                        var mFormatter = webApiApplet.WebApiConfiguration.WebApiAppletConfig.Formatter;

                        // CurrentSeleted holds the formatter's ToString text, which is compared
                        // with the "Json" and "Xml" items of DataFormatItems.
                        string mSeleted = mFormatter.ToString();

                        CurrentSeleted = mSeleted;

                        if (webApiApplet.WebApiConfiguration.WebApiAppletConfig.Ip == null)
                        {
                            FindComputerIPAddress();
                        }
                        else
                        {
                            ServerAddress = webApiApplet.WebApiConfiguration.WebApiAppletConfig.Ip;
                        }
                    }
                }
            }

        }

        /// <summary>
        /// IP가 없을경우 컴퓨터의 IP를 받아와 할당
        /// </summary>
        private void FindComputerIPAddress()
        {
            // An AddressFamily named "InterNetwork" is IPv4. If the host has no IPv4 address, the
            // server address stays null.
            IPAddress ip = Dns.GetHostEntry(Dns.GetHostName()).AddressList.FirstOrDefault(a => a.AddressFamily.ToString().Equals("InterNetwork"));
            if (ip != null)
            {
                // Assigns the field rather than the property, so no ServerAddress change
                // notification is raised.
                _serverAddress = ip.ToString();
            }
        }

        /// <summary>
        /// Json, Xml 콤보박스 아이템 추가
        /// </summary>
        private void AddDataFormatItems()
        {
            DataFormatItems = new ObservableCollection<string> { "Json", "Xml" };
        }
    }
}
