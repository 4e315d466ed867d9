/*
 * Keeps one shared set of auto-save settings (folder, on/off flag, interval), created lazily under
 * a lock. Every GetInstance call first snapshots the current values into static fields and then
 * points the folder at the open project's directory, so ReCover rolls back to the values from
 * before that call.
 */
using System;
using System.IO;
using System.Linq;
using DVStudio.Resources;
using SCADA.RTDB.Framework;

namespace DVStudio.ViewModel.AutoSave
{
  /// <summary>
  /// 保存自动保存HMI页面文件的参数
  /// </summary>
  public class SetAutoSaveParamViewModel : ViewModelBase
  {
    private static readonly object syncRoot = new Object(); //线程同步锁对象
    private static bool _originalAutoSaved;
    private static string _originalAutoSaveAddress;
    private static int _originalTimeInterval;
    private string _autoSaveAddress;
    private bool _isAutoSaved;
    private int _timeInterval;
    private static SetAutoSaveParamViewModel _setAutoSaveParamViewModel;
    /// <summary>
    /// 使用双checked lock Singleton对象
    /// </summary>
    private SetAutoSaveParamViewModel()
    {
    }

    public static SetAutoSaveParamViewModel GetInstance()
    {
      if (_setAutoSaveParamViewModel == null)
      {
        lock (syncRoot)
        {
          if (_setAutoSaveParamViewModel == null)
          {
            // The default folder sits at the root of the current directory's drive, e.g. a current
            // directory of C:\App\bin gives C:\AutoSaveStudioProject.
            _setAutoSaveParamViewModel = new SetAutoSaveParamViewModel
            {
              AutoSaveAddress = Path.Combine(Directory.GetDirectoryRoot(Directory.GetCurrentDirectory()), "AutoSaveStudioProject"),
              IsAutoSaved = false, 
              TimeInterval = 5
            };
          }
        }
      }

      // These two steps run on every call, outside the lock, and the snapshot is taken before the
      // project folder is applied, so it holds the previous folder.
      _setAutoSaveParamViewModel.GetInitialState();
      _setAutoSaveParamViewModel.SetAutoSaveAddress();
      return _setAutoSaveParamViewModel;
    }

    /// <summary>
    /// 自动保存文件的保存地址文件夹
    /// </summary>
    public string AutoSaveAddress
    {
      get { return _autoSaveAddress; }
      set
      {
        _autoSaveAddress = value;
        RaisePropertyChanged("AutoSaveAddress");
      }
    }

    /// <summary>
    /// 是否保存自动保存文件
    /// </summary>
    public bool IsAutoSaved
    {
      get { return _isAutoSaved; }
      set
      {
        _isAutoSaved = value;
        RaisePropertyChanged("IsAutoSaved");
      }
    }

    /// <summary>
    /// 保存自动保存文件的时间间隔
    /// </summary>
    public int TimeInterval
    {
      get { return _timeInterval; }
      set
      {
        // Clamped to 5..60: setting 3 stores 5, 90 stores 60, 30 stays 30.
        _timeInterval = Math.Min(Math.Max(value, 5), 60);
        RaisePropertyChanged("TimeInterval");
      }
    }

    private void GetInitialState()
    {
      _originalAutoSaved = _setAutoSaveParamViewModel.IsAutoSaved;
      _originalAutoSaveAddress = _setAutoSaveParamViewModel.AutoSaveAddress;
      _originalTimeInterval = _setAutoSaveParamViewModel.TimeInterval;
    }

    /// <summary>
    /// 取消更改 复原到初始状态
    /// </summary>
    public void ReCover()
    {
      // Restores through the property setters, so bound views are notified and the interval passes
      // the clamp again.
      _setAutoSaveParamViewModel.IsAutoSaved = _originalAutoSaved;
      _setAutoSaveParamViewModel.AutoSaveAddress = _originalAutoSaveAddress;
      _setAutoSaveParamViewModel.TimeInterval = _originalTimeInterval;
    }

    private void SetAutoSaveAddress()
    {
      // With no open project the folder keeps its current value.
      var pro = ProjectManager.CreateInstance().CurrentProject;
      if (pro!=null)
      {
        _setAutoSaveParamViewModel.AutoSaveAddress = Path.Combine(pro.GetProjectDirectory(), "AutoSaveStudioProject");
      }
    }
  }
}
