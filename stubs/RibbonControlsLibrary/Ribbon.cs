// Stand-in for RibbonControlsLibrary (namespace Microsoft.Windows.Controls.Ribbon): each class is the
// class of the same name in .NET's own System.Windows.Controls.Ribbon, which does the work.
namespace Microsoft.Windows.Controls.Ribbon
{
    /// <summary>The ribbon.</summary>
    public class Ribbon : System.Windows.Controls.Ribbon.Ribbon { }

    /// <summary>The application menu of a ribbon.</summary>
    public class RibbonApplicationMenu : System.Windows.Controls.Ribbon.RibbonApplicationMenu { }

    /// <summary>An item of the application menu.</summary>
    public class RibbonApplicationMenuItem : System.Windows.Controls.Ribbon.RibbonApplicationMenuItem { }

    /// <summary>A tab of a ribbon.</summary>
    public class RibbonTab : System.Windows.Controls.Ribbon.RibbonTab { }

    /// <summary>A group of a ribbon tab.</summary>
    public class RibbonGroup : System.Windows.Controls.Ribbon.RibbonGroup { }

    /// <summary>A ribbon button.</summary>
    public class RibbonButton : System.Windows.Controls.Ribbon.RibbonButton { }

    /// <summary>A ribbon toggle button.</summary>
    public class RibbonToggleButton : System.Windows.Controls.Ribbon.RibbonToggleButton { }

    /// <summary>A ribbon radio button.</summary>
    public class RibbonRadioButton : System.Windows.Controls.Ribbon.RibbonRadioButton { }

    /// <summary>A ribbon menu button.</summary>
    public class RibbonMenuButton : System.Windows.Controls.Ribbon.RibbonMenuButton { }

    /// <summary>A ribbon split button.</summary>
    public class RibbonSplitButton : System.Windows.Controls.Ribbon.RibbonSplitButton { }

    /// <summary>A ribbon menu item.</summary>
    public class RibbonMenuItem : System.Windows.Controls.Ribbon.RibbonMenuItem { }

    /// <summary>A group of ribbon controls.</summary>
    public class RibbonControlGroup : System.Windows.Controls.Ribbon.RibbonControlGroup { }

    /// <summary>A ribbon gallery.</summary>
    public class RibbonGallery : System.Windows.Controls.Ribbon.RibbonGallery { }

    /// <summary>A ribbon control host.</summary>
    public class RibbonControl : System.Windows.Controls.Ribbon.RibbonControl { }

    /// <summary>A ribbon combo box.</summary>
    public class RibbonComboBox : System.Windows.Controls.Ribbon.RibbonComboBox { }
}
