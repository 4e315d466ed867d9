/*
 * Builds the web designer's toolbox from four static tables, each mapping a prefixed item key to a
 * localized caption and an icon pack URI. On first use each table becomes an ObservableCollection
 * of GroupViewItemEx, cached in a private static field. GetViewModel returns one shared instance
 * and calls InitialItems on every request. InitialItems points the base class's static category
 * collections at these cached collections and sets the visibility flags. Because each collection
 * is built from its table only once, the keys keep the Basic, Window, Extend or Mobile prefix that
 * the base GetItem uses to choose a collection.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Media.Imaging;
using LantaDex.HMI.MainControl;
using DVStudio.Resources;

namespace DVStudio.ViewModel.ToolBox
{
    /// <summary>
    /// All the state it fills is static and lives in the base class, so the instance returned by
    /// GetViewModel holds no items of its own.
    /// </summary>
    public class WebToolboxViewModel : ToolboxViewModelBase
    {

        #region Basic
        /// <summary>
        /// Cache of the Basic items, null until the first InitialItems call builds it. Later calls
        /// reuse the same collection object, so anything bound to it keeps the same instance.
        /// </summary>
        private static ObservableCollection<GroupViewItemEx> _basicGraphicItems;

        /// <summary>
        /// Each key becomes GroupViewItemEx.Name and is what GetItem matches; the value gives the
        /// caption and icon. Captions are read from Resource when this static initializer runs,
        /// which happens once per process, so a later culture change does not alter them. A
        /// collection initializer adds through Dictionary.Add, so a repeated key would throw when
        /// the type initializes; keys must be unique per table.
        /// </summary>
        private static Dictionary<string, ToolBoxItem> WEBBasicGraphicPairs =
            new Dictionary<string, ToolBoxItem>
            {
                {
                    "BasicPointer",
                    new ToolBoxItem
                    {
                        ItemName = Resource.BasicPointerText,
                        IconPath = "/DVStudio;component/Images/Toolbox/Pointer.png"
                    }
                },
                {
                    "BasicLine",
                    new ToolBoxItem
                    {
                        ItemName = Resource.BasicLineText,
                        IconPath = "/DVStudio;component/Images/Toolbox/Line.png"
                    }
                },
                {
                    "BasicRect",
                    new ToolBoxItem
                    {
                        ItemName = Resource.BasicRectText,
                        IconPath = "/DVStudio;component/Images/Toolbox/Rect.png"
                    }
                },
                {
                    "BasicRoundedRect",
                    new ToolBoxItem
                    {
                        ItemName = Resource.BasicRoundedRectText,
                        IconPath = "/DVStudio;component/Images/Toolbox/RoundedRect.png"
                    }
                },
                {
                    "BasicEllipse",
                    new ToolBoxItem
                    {
                        ItemName = Resource.BasicEllipseText,
                        IconPath = "/DVStudio;component/Images/Toolbox/Ellipse.png"
                    }
                },
                {
                    "BasicFoldLine",
                    new ToolBoxItem
                    {
                        ItemName = Resource.BasicFoldLineText,
                        IconPath = "/DVStudio;component/Images/Toolbox/FoldLine.png"
                    }
                },
                {
                    "BasicPolygon",
                    new ToolBoxItem
                    {
                        ItemName = Resource.BasicPolygonText,
                        IconPath = "/DVStudio;component/Images/Toolbox/Polygon.png"
                    }
                },
                {
                    "BasicBezierCurve",
                    new ToolBoxItem
                    {
                        ItemName = Resource.BasicBezierCurveText,
                        IconPath = "/DVStudio;component/Images/Toolbox/BezierCurve.png"
                    }
                },
                {
                    "BasicClosedCurve",
                    new ToolBoxItem
                    {
                        ItemName = Resource.BasicClosedCurveText,
                        IconPath = "/DVStudio;component/Images/Toolbox/ClosedCurve.png"
                    }
                },
                {
                    "BasicArc",
                    new ToolBoxItem
                    {
                        ItemName = Resource.BasicArcText,
                        IconPath = "/DVStudio;component/Images/Toolbox/Arc.png"
                    }
                },
                {
                    "BasicArch",
                    new ToolBoxItem
                    {
                        ItemName = Resource.BasicArchText,
                        IconPath = "/DVStudio;component/Images/Toolbox/Arch.png"
                    }
                },
                {
                    "BasicPie",
                    new ToolBoxItem
                    {
                        ItemName = Resource.BasicPieText,
                        IconPath = "/DVStudio;component/Images/Toolbox/Pie.png"
                    }
                },
                {
                    "BasicPipe",
                    new ToolBoxItem
                    {
                        ItemName = Resource.BasicPipeText,
                        IconPath = "/DVStudio;component/Images/Toolbox/Pipe.png"
                    }
                },
                {
                    "BasicLabel",
                    new ToolBoxItem
                    {
                        ItemName = Resource.BasicLabelText,
                        IconPath = "/DVStudio;component/Images/Toolbox/Label.png"
                    }
                }
            };

        #endregion
        #region Window
        /// <summary>
        /// Cache of the Window items, built once and then reused, like the Basic one.
        /// </summary>
        private static ObservableCollection<GroupViewItemEx> _windowGraphicItems;
        /// <summary>
        /// Every key here starts with "Window", so GetItem("WindowButton") searches
        /// WindowGraphicItems. The icon paths use the "/DVStudio;component/..." pack form, which
        /// InitialItems resolves with UriKind.RelativeOrAbsolute.
        /// </summary>
        private static Dictionary<string, ToolBoxItem> WEBWindowGraphicPairs =
            new Dictionary<string, ToolBoxItem>
            {
                {
                    "WindowPointer",
                    new ToolBoxItem
                    {
                        ItemName = Resource.WindowPointerText,
                        IconPath = "/DVStudio;component/Images/Toolbox/Pointer.png"
                    }

                },
                {
                    "WindowButton",
                    new ToolBoxItem
                    {
                        ItemName = Resource.WindowButtonText,
                        IconPath = "/DVStudio;component/Images/Toolbox/Button.png"
                    }
                },
                {
                    "WindowCheckBox",
                    new ToolBoxItem
                    {
                        ItemName = Resource.WindowCheckBoxText,
                        IconPath = "/DVStudio;component/Images/Toolbox/CheckBox.png"
                    }
                },
                {
                    "WindowComboBox",
                    new ToolBoxItem
                    {
                        ItemName = Resource.WindowComboBoxText,
                        IconPath = "/DVStudio;component/Images/Toolbox/ComboBox.png"
                    }
                },
                {
                    "WindowLabel",
                    new ToolBoxItem
                    {
                        ItemName = Resource.WindowLabelText,
                        IconPath = "/DVStudio;component/Images/Toolbox/Label.png"
                    }
                },
                {
                    "WindowTextBox",
                    new ToolBoxItem
                    {
                        ItemName = Resource.WindowTextBoxText,
                        IconPath = "/DVStudio;component/Images/Toolbox/TextBox.png"
                    }
                },
                {
                    "WindowPasswordBox",
                    new ToolBoxItem
                    {
                        ItemName =Resource.WindowPasswordBoxText,
                        IconPath = "/DVStudio;component/Images/Toolbox/PasswordBox.png"
                    }
                },
                {
                    "WindowDateTimePicker",
                    new ToolBoxItem
                    {
                        ItemName=Resource.WindowDateTimePickerText,
                        IconPath = "/DVStudio;component/Images/Toolbox/DateTimePicker.png"
                    }

                },
                {
                    "WindowDatePicker",
                    new ToolBoxItem
                    {
                        ItemName = Resource.WindowDatePickerText,
                        IconPath = "/DVStudio;component/Images/Toolbox/DataPicker.png"
                    }
                },
                {
                    "WindowImage",
                    new ToolBoxItem
                    {
                        ItemName = Resource.WindowImageText,
                        IconPath = "/DVStudio;component/Images/Toolbox/Image.png"
                    }
                },
                {
                    "WindowDigital",
                    new ToolBoxItem
                    {
                        ItemName = Resource.WindowDigitalText,
                        IconPath = "/DVStudio;component/Images/Toolbox/Digital.png"
                    }
                }
            };

        #endregion

        #region Extend
        /// <summary>
        /// Cache of the Extend items, built once and then reused, like the others.
        /// </summary>
        private static ObservableCollection<GroupViewItemEx> _extendGraphicItems;


        /// <summary>
        /// Some keys differ from their Resource names; ExtendRtXyChart, for instance, takes
        /// ExtendXyChartText. GetItem compares only against the key, so lookups must use the key.
        /// Icons here include png, jpg and ico files.
        /// </summary>
        private static Dictionary<string, ToolBoxItem> WEBExtendGraphicPairs =
            new Dictionary<string, ToolBoxItem>
            {
                {
                    "ExtendPointer",
                    new ToolBoxItem
                    {
                        ItemName = Resource.ExtendPointerText,
                        IconPath = "/DVStudio;component/Images/Toolbox/Pointer.png"
                    }
                },
                {
                    "ExtendRtXyChart",
                    new ToolBoxItem
                    {
                        ItemName = Resource.ExtendXyChartText,
                        IconPath = "/DVStudio;component/Images/Toolbox/Advxychart.png"
                    }
                },
                {
                    "ExtendCustomCurve",
                    new ToolBoxItem
                    {
                        ItemName = Resource.ExtendCustomCurveText,
                        IconPath = "/DVStudio;component/Images/Toolbox/rtchart.jpg"
                    }
                },
                {
                    "ExtendPieChart",
                    new ToolBoxItem
                    {
                        ItemName = Resource.ExtendPieChartText,
                        IconPath = "/DVStudio;component/Images/Toolbox/Piechart.png"
                    }
                },
                {
                    "ExtendRtColumnChart",
                    new ToolBoxItem
                    {
                        ItemName = Resource.ExtendColumnChartText,
                        IconPath = "/DVStudio;component/Images/Toolbox/ColumnChart.png"
                    }
                },
                {
                    "ExtendAdvancedAlarmWindow",
                    new ToolBoxItem
                    {
                        ItemName = Resource.ExtendAdvancedAlarmWindow,
                        IconPath = "/DVStudio;component/Images/Toolbox/AlarmBox.png"
                    }
                },
                {
                    "ExtendQhReport",
                    new ToolBoxItem
                    {
                        ItemName = Resource.ExtendReporterText,
                        IconPath = "/DVStudio;component/Images/Toolbox/AdvancedReport.png"
                    }
                },
                {
                    "ExtendCircleGauge",
                    new ToolBoxItem
                    {
                        ItemName = Resource.ExtendCircleGauge,
                        IconPath = "/DVStudio;component/Images/Toolbox/CilcleGauge.png"
                    }
                },
                {
                    "ExtendWebBrowser",
                    new ToolBoxItem
                    {
                        ItemName = Resource.ExtendWebBrowser,
                        IconPath = "/DVStudio;component/Images/Toolbox/WebBrowser.ico"
                    }
                },
                {
                    "ExtendTrendChart",
                    new ToolBoxItem
                    {
                        ItemName = Resource.ExtendTrendChartText,
                        IconPath = "/DVStudio;component/Images/Toolbox/HistoryCurve.png"
                    }
                },
            };

        #endregion
        #region Mobile
        /// <summary>
        /// Cache of the Mobile items; it is built from an empty table, so it stays empty.
        /// </summary>
        private static ObservableCollection<GroupViewItemEx> _mobileGraphicItems;

        /// <summary>
        /// Empty for this target. Its count decides the mobile group's visibility in InitialItems,
        /// so adding an entry here would make that group Visible.
        /// </summary>
        private static Dictionary<string, ToolBoxItem> WEBMobileGraphicPairs =
            new Dictionary<string, ToolBoxItem>
            {
            };

        #endregion
        /// <summary>
        /// Private, so instances come only from GetViewModel.
        /// </summary>
        private WebToolboxViewModel() { }
        
        /// <summary>
        /// The single instance handed out by GetViewModel, created on the first call.
        /// </summary>
        private static WebToolboxViewModel _toolboxViewModel;
        /// <summary>
        /// Returns the shared instance, creating it on first use, and then re-applies the web
        /// collections to the base class's static properties. Repeat calls cost little because the
        /// collections are cached. They still overwrite whatever was assigned to those shared
        /// properties in between, which is how the web toolbox takes its lists back.
        /// </summary>
        public static WebToolboxViewModel GetViewModel()
        {
            if (null == _toolboxViewModel)
            {
                _toolboxViewModel = new WebToolboxViewModel();
            }

            // Runs on every call, not only after creation, so the base properties and visibility
            // flags are restored each time the view model is requested.
            InitialItems();
            return _toolboxViewModel;
        }

        /// <summary>
        /// Builds each category collection once from its table, then assigns all four to the base
        /// class, whether new or cached. Each table entry yields a GroupViewItemEx with Name = key,
        /// Text = caption and ImageSource = a BitmapImage from the icon URI. For example,
        /// "BasicLine" becomes an item named BasicLine with the Line.png icon. The mobile group's
        /// visibility follows its item count, and the quick group is hidden.
        /// </summary>
        private static void InitialItems()
        {
            #region Basic
            // This null check limits the build to once per process; after that, the cached
            // collection is only reassigned below.
            if (null == _basicGraphicItems)
            {
                _basicGraphicItems = new ObservableCollection<GroupViewItemEx>();
                foreach (var item in WEBBasicGraphicPairs)
                {
                    // One BitmapImage per entry, created only while the collection is first built.
                    _basicGraphicItems.Add(new GroupViewItemEx()
                    {
                        Name = item.Key,
                        Text = item.Value.ItemName,
                        ImageSource = new BitmapImage(new System.Uri(item.Value.IconPath, System.UriKind.RelativeOrAbsolute))
                    });
                }
            }
            // Placed after the build branch, so the cached collection is published on every call,
            // not only the first.
            BasicGraphicItems = _basicGraphicItems;
            #endregion

            #region Window
            if (null == _windowGraphicItems)
            {
                _windowGraphicItems = new ObservableCollection<GroupViewItemEx>();
                foreach (var item in WEBWindowGraphicPairs)
                {
                    _windowGraphicItems.Add(new GroupViewItemEx()
                    {
                        Name = item.Key,
                        Text = item.Value.ItemName,
                        ImageSource = new BitmapImage(new System.Uri(item.Value.IconPath, System.UriKind.RelativeOrAbsolute))
                    });
                }

            }
            // Same publishing step for the Window items, run on every call.
            WindowGraphicItems = _windowGraphicItems;
            #endregion
            #region Extend
            if (null == _extendGraphicItems)
            {
                _extendGraphicItems = new ObservableCollection<GroupViewItemEx>();
                foreach (var item in WEBExtendGraphicPairs)
                {
                    _extendGraphicItems.Add(new GroupViewItemEx()
                    {
                        Name = item.Key,
                        Text = item.Value.ItemName,
                        ImageSource = new BitmapImage(new System.Uri(item.Value.IconPath, System.UriKind.RelativeOrAbsolute))
                    });
                }

            }
            // Same publishing step for the Extend items, run on every call.
            ExtendGraphicItems = _extendGraphicItems;
            #endregion

            #region Mobile
            if (null == _mobileGraphicItems)
            {
                _mobileGraphicItems = new ObservableCollection<GroupViewItemEx>();
                // The table is empty, so this loop adds nothing and the collection keeps a count
                // of 0.
                foreach (var item in WEBMobileGraphicPairs)
                {
                    _mobileGraphicItems.Add(new GroupViewItemEx()
                    {
                        Name = item.Key,
                        Text = item.Value.ItemName,
                        ImageSource =
                            new BitmapImage(new System.Uri(item.Value.IconPath, System.UriKind.RelativeOrAbsolute))
                    });
                }

            }

            MobileGraphicItems = _mobileGraphicItems;

            // With the empty mobile table the count is 0, so this takes the Collapsed branch
            // unless entries are added to WEBMobileGraphicPairs.
            if (_mobileGraphicItems.Count > 0)
            {
                MobileGraphicVisibiltiy = Visibility.Visible;
            }
            else
            {
                MobileGraphicVisibiltiy = Visibility.Collapsed;
            }
            #endregion

            // The quick group is hidden on every call. QuickGraphicItems is never assigned here,
            // so it keeps whatever value it already had.
            QuickGraphicVisibiltiy = Visibility.Collapsed;

        }

    }


}
