/*
 * Supplies the designer toolbox with five groups of drawable items: basic shapes, window controls,
 * extended charts and widgets, mobile items and quick buttons. Each group starts from a static
 * dictionary that maps an item key to a localized name and an icon path. GetViewModel returns one
 * shared instance. On each call it first removes entries that app settings hide, then turns each
 * dictionary into a cached collection of GroupViewItemEx and publishes that collection on the
 * group's static property. The dictionaries, the cached collections and the instance are all
 * static, so every caller shares the same toolbox state.
 */
using LantaDex.HMI.MainControl;
using DVStudio.Resources;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Configuration;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace DVStudio.ViewModel.ToolBox
{
    /// <summary>
    /// Constructed only through GetViewModel, so callers always share one instance.
    /// </summary>
    public class ToolboxViewModel : ToolboxViewModelBase
    {
        /// <summary>
        /// These five caches hold the group item collections. Each is built on the first
        /// InitialItems call and reused afterwards, so item objects and their images are created
        /// only once.
        /// </summary>
        private static ObservableCollection<GroupViewItemEx> _basicGraphicItems;
        private static ObservableCollection<GroupViewItemEx> _windowGraphicItems;
        private static ObservableCollection<GroupViewItemEx> _extendGraphicItems;
        private static ObservableCollection<GroupViewItemEx> _mobileGraphicItems;
        private static ObservableCollection<GroupViewItemEx> _quickGraphicItems;

        /// <summary>
        /// The private constructor stops outside code from creating more toolbox instances than the
        /// one held in _toolboxViewModel.
        /// </summary>
        private ToolboxViewModel() : base()
        {
        }

        /// <summary>
        /// Created lazily by the first GetViewModel call and then returned by every later call.
        /// </summary>
        private static ToolboxViewModel _toolboxViewModel;

        /// <summary>
        /// Creates the instance on first use, and on every call also reapplies the settings filter
        /// and republishes the item collections. Later calls therefore cost one settings read per
        /// switch plus five cache checks.
        /// </summary>
        public static ToolboxViewModel GetViewModel()
        {
            if (_toolboxViewModel == null)
            {
                _toolboxViewModel = new ToolboxViewModel();
            }
            // The filter has to run before InitialItems so that the first build of each collection
            // sees the pruned dictionaries. On later calls the collections already exist and are
            // reused as they are.
            ModifyDictionary();
            InitialItems();
            return _toolboxViewModel;
        }

        /// <summary>
        /// Each of the five group sections follows one pattern: build the collection from its
        /// dictionary only when the cache is null, then assign the cache to the group's static
        /// property, which is reached through the base class because this class declares none.
        /// </summary>
        private static void InitialItems()
        {
            //BasicGraphic
            if (_basicGraphicItems == null)
            {
                // Each dictionary entry becomes one toolbox item. The key becomes Name and the
                // localized ItemName becomes the displayed Text.
                _basicGraphicItems = new ObservableCollection<GroupViewItemEx>();
                // Items appear in the order the dictionary enumerates its remaining entries.
                foreach (var pair in WPFBasicGraphicPairs)
                {
                    // A new BitmapImage is created from the entry's IconPath.
                    // UriKind.RelativeOrAbsolute accepts both the leading-slash component paths
                    // used here and absolute URIs.
                    _basicGraphicItems.Add(new GroupViewItemEx
                    {
                        Name = pair.Key,
                        Text = pair.Value.ItemName,
                        ImageSource = new BitmapImage(new Uri(pair.Value.IconPath, UriKind.RelativeOrAbsolute))
                    });
                }
            }
            // The property is reassigned on every call, but with the same cached collection each
            // time after the first build.
            BasicGraphicItems = _basicGraphicItems;

            //WindowGraphic
            if (_windowGraphicItems == null)
            {
                // Window controls follow the same build-once pattern, from a dictionary that
                // settings may already have stripped of the GIF image and table entries.
                _windowGraphicItems = new ObservableCollection<GroupViewItemEx>();
                foreach (var pair in WPFWindowGraphicPairs)
                {
                    _windowGraphicItems.Add(new GroupViewItemEx
                    {
                        Name = pair.Key,
                        Text = pair.Value.ItemName,
                        ImageSource = new BitmapImage(new Uri(pair.Value.IconPath, UriKind.RelativeOrAbsolute))
                    });
                }
            }
            // Publishes the cached window control collection.
            WindowGraphicItems = _windowGraphicItems;

            //ExtendGraphic
            if (_extendGraphicItems == null)
            {
                // Extended items follow the same pattern. This is the dictionary the settings
                // filter trims most.
                _extendGraphicItems = new ObservableCollection<GroupViewItemEx>();
                foreach (var pair in WPFExtendGraphicPairs)
                {
                    _extendGraphicItems.Add(new GroupViewItemEx
                    {
                        Name = pair.Key,
                        Text = pair.Value.ItemName,
                        ImageSource = new BitmapImage(new Uri(pair.Value.IconPath, UriKind.RelativeOrAbsolute))
                    });
                }
            }
            // Publishes the cached extended item collection.
            ExtendGraphicItems = _extendGraphicItems;

            //Mobile Graphic
            if (_mobileGraphicItems == null)
            {
                // Mobile items hold only the pointer entry, and ModifyDictionary collapses their
                // group.
                _mobileGraphicItems = new ObservableCollection<GroupViewItemEx>();
                foreach (var pair in WPFMobileGraphicPairs)
                {
                    _mobileGraphicItems.Add(new GroupViewItemEx
                    {
                        Name = pair.Key,
                        Text = pair.Value.ItemName,
                        ImageSource = new BitmapImage(new Uri(pair.Value.IconPath, UriKind.RelativeOrAbsolute))
                    });
                }
            }
            // Still published even though the mobile group is hidden.
            MobileGraphicItems = _mobileGraphicItems;

            //QuickGraphic
            if (_quickGraphicItems == null)
            {
                // Quick buttons are never filtered by settings, so this collection always holds
                // all seven entries.
                _quickGraphicItems = new ObservableCollection<GroupViewItemEx>();
                foreach (var pair in WPFQuickGraphicPairs)
                {
                    _quickGraphicItems.Add(new GroupViewItemEx
                    {
                        Name = pair.Key,
                        Text = pair.Value.ItemName,
                        ImageSource = new BitmapImage(new Uri(pair.Value.IconPath, UriKind.RelativeOrAbsolute))
                    });
                }
            }
            // Publishes the cached quick button collection, whose group ModifyDictionary makes
            // visible.
            QuickGraphicItems = _quickGraphicItems;
        }

        /// <summary>
        /// Reads one app setting per optional item and removes that item's key from its group
        /// dictionary when the setting is exactly "false". The groups hold 3 optional basic items,
        /// 2 window items and 9 extended items. The method also sets the mobile and quick group
        /// visibilities on every call.
        /// </summary>
        private static void ModifyDictionary()
        {
            //Basic
            string ArchVisible = ConfigurationManager.AppSettings["ArchVisible"];
            // Only the exact lowercase string "false" hides the item. A missing key, "False", "0"
            // or any other value leaves it in the toolbox.
            if (ArchVisible != null && ArchVisible == "false")
            {
                // Dictionary.Remove returns false instead of throwing when the key is already
                // gone, so running this method again on later GetViewModel calls is harmless.
                WPFBasicGraphicPairs.Remove("BasicArch");
            }
            string BezierCurveVisible = ConfigurationManager.AppSettings["BezierCurveVisible"];
            // The Bezier curve switch works the same way as the arch switch on the basic shape
            // dictionary.
            if (BezierCurveVisible != null && BezierCurveVisible == "false")
            {
                WPFBasicGraphicPairs.Remove("BasicBezierCurve");
            }
            string ClosedCurveVisible = ConfigurationManager.AppSettings["ClosedCurveVisible"];
            // The closed curve is the third and last optional basic shape.
            if (ClosedCurveVisible != null && ClosedCurveVisible == "false")
            {
                WPFBasicGraphicPairs.Remove("BasicClosedCurve");
            }
            //Extend
            string RtXyChartVisible = ConfigurationManager.AppSettings["RtXyChartVisible"];
            // From here on, the switches prune the extended dictionary, except for the GIF image
            // switch, which acts on the window dictionary.
            if (RtXyChartVisible != null && RtXyChartVisible == "false")
            {
                WPFExtendGraphicPairs.Remove("ExtendRtXyChart");
            }
            string RtPieChart3DVisible = ConfigurationManager.AppSettings["RtPieChart3DVisible"];
            if (RtPieChart3DVisible != null && RtPieChart3DVisible == "false")
            {
                WPFExtendGraphicPairs.Remove("ExtendRtPieChart3D");
            }
            string CircleGaugeVisible = ConfigurationManager.AppSettings["CircleGaugeVisible"];
            if (CircleGaugeVisible != null && CircleGaugeVisible == "false")
            {
                WPFExtendGraphicPairs.Remove("ExtendCircleGauge");
            }
            string LineGaugeVisible = ConfigurationManager.AppSettings["LineGaugeVisible"];
            if (LineGaugeVisible != null && LineGaugeVisible == "false")
            {
                WPFExtendGraphicPairs.Remove("ExtendLineGauge");
            }
            string HtColumnChartVisible = ConfigurationManager.AppSettings["HtColumnChartVisible"];
            if (HtColumnChartVisible != null && HtColumnChartVisible == "false")
            {
                WPFExtendGraphicPairs.Remove("ExtendHtColumnChart");
            }
            string GifImageVisible = ConfigurationManager.AppSettings["GifImageVisible"];
            // Although it sits among the extended switches, this one removes the GIF image entry
            // from the window control dictionary.
            if (GifImageVisible != null && GifImageVisible == "false")
            {
                WPFWindowGraphicPairs.Remove("WindowGifImage");
            }
            string ExtendHistoryCurve1Visible = ConfigurationManager.AppSettings["ExtendHistoryCurve1Visible"];
            // The switch name keeps the "Extend" prefix of the key it removes, unlike most of the
            // switches above.
            if (ExtendHistoryCurve1Visible != null && ExtendHistoryCurve1Visible == "false")
            {
                WPFExtendGraphicPairs.Remove("ExtendHistoryCurve1");
            }
            string ExtendWebBrowserVisible = ConfigurationManager.AppSettings["ExtendWebBrowserVisible"];
            if (ExtendWebBrowserVisible != null && ExtendWebBrowserVisible == "false")
            {
                WPFExtendGraphicPairs.Remove("ExtendWebBrowser");
            }
            string ExtendRecordBoxVisible = ConfigurationManager.AppSettings["ExtendRecordBoxVisible"];
            if (ExtendRecordBoxVisible != null && ExtendRecordBoxVisible == "false")
            {
                WPFExtendGraphicPairs.Remove("ExtendRecordBox");
            }
            string ExtendCustomCurveVisible = ConfigurationManager.AppSettings["ExtendCustomCurveVisible"];
            if (ExtendCustomCurveVisible != null && ExtendCustomCurveVisible == "false")
            {
                WPFExtendGraphicPairs.Remove("ExtendCustomCurve");
            }
            //Window
            string TableVisible = ConfigurationManager.AppSettings["TableVisible"];
            // The table is the other optional window control, next to the GIF image.
            if (TableVisible != null && TableVisible == "false")
            {
                WPFWindowGraphicPairs.Remove("WindowTable");
            }
            //MobileGraphic and QuickGraphic
            MobileGraphicVisibiltiy = Visibility.Collapsed;
            // The mobile group was collapsed on the line above. Both visibilities are reassigned
            // on every call, whatever the settings say.
            QuickGraphicVisibiltiy = Visibility.Visible;
        }

        #region dictionary

        /// <summary>
        /// Basic shapes, with 14 entries including the pointer. Item texts are read from Resource
        /// once, when the static dictionaries are initialized, so later changes to what Resource
        /// returns do not reach these entries. BasicArch, BasicBezierCurve and BasicClosedCurve can
        /// be removed by settings.
        /// </summary>
        private static Dictionary<string, ToolBoxItem> WPFBasicGraphicPairs = new Dictionary<string, ToolBoxItem>()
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

        /// <summary>
        /// Window controls, with 20 entries including the pointer. WindowGifImage and WindowTable
        /// can be removed by settings. The keys double as the Name of each toolbox item, so they
        /// must stay unique within this group.
        /// </summary>
        private static Dictionary<string, ToolBoxItem> WPFWindowGraphicPairs = new Dictionary<string, ToolBoxItem>()
        {
            {
                "WindowPointer",
                new ToolBoxItem
                {
                    ItemName =  Resource.WindowPointerText,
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
                    ItemName =  Resource.WindowCheckBoxText,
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
                    ItemName =  Resource.WindowLabelText,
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
                    ItemName =  Resource.WindowPasswordBoxText,
                    IconPath = "/DVStudio;component/Images/Toolbox/PasswordBox.png"
                }
            },
            {
                "WindowDiscreteIndicator",
                new ToolBoxItem
                {
                    ItemName = Resource.WindowDiscreteIndicatorText,
                    IconPath = "/DVStudio;component/Images/Toolbox/DiscreteIndicator.png"
                }
            },
            {
                "WindowAnalogIndicator",
                new ToolBoxItem
                {
                    ItemName =  Resource.WindowAnalogIndicatorText,
                    IconPath = "/DVStudio;component/Images/Toolbox/AnalogIndicator.png"
                }
            },
            {
                "WindowDateTimePicker",
                new ToolBoxItem
                {
                    ItemName = Resource.WindowDateTimePickerText,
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
                "WindowCalendar",
                new ToolBoxItem
                {
                    ItemName = Resource.WindowCalendarText,
                    IconPath = "/DVStudio;component/Images/Toolbox/Calendar.png"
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
                "WindowGifImage",
                new ToolBoxItem
                {
                    ItemName = Resource.WindowGifImage,
                    IconPath = "/DVStudio;component/Images/Toolbox/GifImage.png"
                }
            },
            {
                "WindowFaceplate",
                new ToolBoxItem
                {
                    ItemName = Resource.Fpt,
                    IconPath = "/DVStudio;component/Images/Toolbox/userpanel.png"
                }
            },
            {
                "WindowDigital",
                new ToolBoxItem
                {
                    ItemName = Resource.WindowDigitalText,
                    IconPath = "/DVStudio;component/Images/Toolbox/Digital.png"
                }
            },
            {
                "WindowCurvedRuler",
                new ToolBoxItem
                {
                    ItemName = Resource.WindowCurvedRuler,
                    IconPath = "/DVStudio;component/Images/Toolbox/CurvedRuler.png"
                }
            },
            {
                "WindowTable",
                new ToolBoxItem
                {
                    ItemName = Resource.WindowTable,
                    IconPath = "/DVStudio;component/Images/Toolbox/Table.png"
                }
            },
            {
                "WindowUniBarcode",
                new ToolBoxItem
                {
                    ItemName =  Resource.WindowUniBarcodeText,
                    IconPath = "/DVStudio;component/Images/Toolbox/Barcode.png"
                }
            },
            {
                "WindowQRCode",
                new ToolBoxItem
                {
                    ItemName = Resource.WindowQRCodeText,
                    IconPath = "/DVStudio;component/Images/Toolbox/QRcode.png"
                }
            }
        };

        /// <summary>
        /// Extended charts, alarms, reports, gauges, video and browser items, with 20 entries
        /// including the pointer. Nine of them can be removed by settings: ExtendRtXyChart,
        /// ExtendRtPieChart3D, ExtendCircleGauge, ExtendLineGauge, ExtendHtColumnChart,
        /// ExtendHistoryCurve1, ExtendWebBrowser, ExtendRecordBox and ExtendCustomCurve. The two
        /// video entries share one icon.
        /// </summary>
        private static Dictionary<string, ToolBoxItem> WPFExtendGraphicPairs = new Dictionary<string, ToolBoxItem>()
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
                "ExtendRealTimeCurve2",
                new ToolBoxItem
                {
                     ItemName = Resource.ExtendRealTimeCurveText,
                    IconPath = "/DVStudio;component/Images/Toolbox/AdvrtCurve.png"
                }
            },
            {
                "ExtendHistoryCurve1",
                new ToolBoxItem
                {
                    ItemName = Resource.ExtendHistoryCurveText,
                    IconPath = "/DVStudio;component/Images/Toolbox/HistoryCurve.png"
                }
            },
            {
                "ExtendTrendChart",
                new ToolBoxItem
                {
                    ItemName =  Resource.ExtendTrendCurveText,
                    IconPath = "/DVStudio;component/Images/Toolbox/TrendCurve.png"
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
                    ItemName =Resource.ExtendPieChartText,
                    IconPath = "/DVStudio;component/Images/Toolbox/Piechart.png"
                }
            },
            {
                "ExtendRtPieChart3D",
                new ToolBoxItem
                {
                    ItemName = Resource.ExtendRtPieChart3D,
                    IconPath = "/DVStudio;component/Images/Toolbox/Piechart3D.png"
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
                "ExtendHtColumnChart",
                new ToolBoxItem
                {
                    ItemName = Resource.ExtendHtColumnChart,
                    IconPath = "/DVStudio;component/Images/Toolbox/HtColumnChart.png"
                }
            },
            {
                "ExtendRecordBox",
                new ToolBoxItem
                {
                    ItemName = Resource.ExtendRecordBox,
                    IconPath = "/DVStudio;component/Images/Toolbox/ResizeApi.png"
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
                "ExtendScrollAlarm",
                new ToolBoxItem
                {
                    ItemName =  Resource.ScrollAlarmText,
                    IconPath = "/DVStudio;component/Images/Toolbox/ScrollAlarm.png"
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
                "ExtendAdvancedRecipeBrowser",
                new ToolBoxItem
                {
                    ItemName = Resource.ExtendAdvancedRecipeBrowser,
                    IconPath = "/DVStudio;component/Images/Toolbox/Recipe.png"
                }
            },
            {
                "ExtendLineGauge",
                new ToolBoxItem
                {
                    ItemName =  Resource.ExtendLineGauge,
                    IconPath = "/DVStudio;component/Images/Toolbox/LineGauge.png"
                }
            },
            {
                "ExtendCircleGauge",
                new ToolBoxItem
                {
                    ItemName =  Resource.ExtendCircleGauge,
                    IconPath = "/DVStudio;component/Images/Toolbox/CilcleGauge.png"
                }
            },
            {
                "ExtendVideoBrowser",
                new ToolBoxItem
                {
                    ItemName = Resource.ExtendVideoBrowserText,
                    IconPath = "/DVStudio;component/Images/Toolbox/Video.png"
                }
            },
            {
                "ExtendRtspVideoBrowser",
                new ToolBoxItem
                {
                    ItemName = Resource.ExtendRtspVideoBrowserText,
                    IconPath = "/DVStudio;component/Images/Toolbox/Video.png"
                }
            },
            {
                "ExtendWebBrowser",
                new ToolBoxItem
                {
                    ItemName = Resource.ExtendWebBrowser,
                    IconPath = "/DVStudio;component/Images/Toolbox/WebBrowser.ico"
                }
            }
        };

        /// <summary>
        /// The mobile group has a single pointer entry, so every group except the quick buttons
        /// starts with a pointer item.
        /// </summary>
        private static Dictionary<string, ToolBoxItem> WPFMobileGraphicPairs = new Dictionary<string, ToolBoxItem>()
        {
            {
                "MobilePointer",
                new ToolBoxItem
                {
                    ItemName =  Resource.MobilePointerText,
                    IconPath = "/DVStudio;component/Images/Toolbox/Pointer.png"
                }
            }
        };

        /// <summary>
        /// Quick buttons, with seven entries, none of which a setting removes. The last entry takes
        /// its icon path from a pack URI's AbsolutePath, which leaves only the path part after the
        /// application authority, in the same leading-slash component form as the other entries.
        /// </summary>
        private static Dictionary<string, ToolBoxItem> WPFQuickGraphicPairs = new Dictionary<string, ToolBoxItem>
        {
            {
                "QuickMomentaryButton",
                new ToolBoxItem
                {
                    ItemName = Resource.QuickMomentaryButtonText,
                    IconPath = "/DVStudio;component/Images/Toolbox/MomentaryButton.png"
                }
            },
            {
                "QuickMaintainedButton",
                new ToolBoxItem
                {
                    ItemName = Resource.QuickMaintainedButtonText,
                    IconPath = "/DVStudio;component/Images/Toolbox/MaintainedButton.png"
                }
            },
            {
                "QuickSetONButton",
                new ToolBoxItem
                {
                    ItemName = Resource.QuickSetONButtonText,
                    IconPath = "/DVStudio;component/Images/Toolbox/ONButton.png"
                }
            },
            {
                "QuickSetOFFButton",
                new ToolBoxItem
                {
                    ItemName = Resource.QuickSetOFFButtonText,
                    IconPath = "/DVStudio;component/Images/Toolbox/OFFButton.png"
                }
            },
            {
                "QuickPlusValueButton",
                new ToolBoxItem
                {
                    ItemName = Resource.QuickPlusValueButtonText,
                    IconPath = "/DVStudio;component/Images/Toolbox/PlusButton.png"
                }
            },
            {
                "QuickMinusValueButton",
                new ToolBoxItem
                {
                    ItemName = Resource.QuickMinusValueButtonText,
                    IconPath = "/DVStudio;component/Images/Toolbox/MinusButton.png"
                }
            },
             {
                "QuickPersistentButton",
                new ToolBoxItem
                {
                    ItemName = Resource.PersistentButton,
                    IconPath = new Uri(@"pack://application:,,,/DIAView.Common;component/Resources/Images/WriteBack.png").AbsolutePath
                }
            }
        };
        #endregion
    }
}
