/*
 * Holds the bindable state for choosing between an auto-saved and a manually saved project copy:
 * two check flags and two info strings, each setter storing its value and then raising a change
 * notification under the property's own name.
 */
namespace DVStudio.ViewModel.AutoSave
{
  public class RecoverAutoSaveFileViewModel : ViewModelBase
  {
    private bool _isAutoFileChecked;
    private bool _isOriginalFileChecked;
    private string _autoSaveInfo;
    private string _manualSaveInfo;


    /// <summary>
    /// 自动保存的工程文件
    /// </summary>
    public bool IsAutoFileChecked
    {
      get { return _isAutoFileChecked; }
      // The notification is raised on every set, even when the value is unchanged, and nothing
      // here keeps the two check flags exclusive.
      set
      {
        _isAutoFileChecked = value;
        RaisePropertyChanged("IsAutoFileChecked");
      }

    }

    /// <summary>
    /// 手动保存的工程文件
    /// </summary>
    public bool IsOriginalFileChecked
    {
      get { return _isOriginalFileChecked; }
      set
      {
        _isOriginalFileChecked = value;
        RaisePropertyChanged("IsOriginalFileChecked");
      }
    }

    /// <summary>
    /// 自动保存的工程目录和文件信息
    /// </summary>
    public string AutoSaveInfo
    {
      get { return _autoSaveInfo; }
      set
      {
        _autoSaveInfo = value;
        RaisePropertyChanged("AutoSaveInfo");
      }
    }

    /// <summary>
    /// 手动保存的工程目录和文件信息
    /// </summary>
    public string ManualSaveInfo
    {
      get { return _manualSaveInfo; }
      set
      {
        _manualSaveInfo = value;
        RaisePropertyChanged("ManualSaveInfo");
      }
    }
  }
}
