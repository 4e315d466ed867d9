using System;
using System.Collections.Generic;

namespace DVStudio.ViewModel.AutoSave
{
  /// <summary>
  /// The three lists stay null until assigned; nothing here creates them.
  /// </summary>
  public class AutoSaveRecord
  {
    /// <summary>
    /// 最近一次保存项目的时间
    /// </summary>
    public DateTime AutoDateTime { get; set; }

    /// <summary>
    /// 图页
    /// </summary>
    public List<string> GraphicPages { get; set; }

    /// <summary>
    /// 面板
    /// </summary>
    public List<string> FaceplatePages { get; set; }

    /// <summary>
    /// WEB页面
    /// </summary>
    public List<string> WebGraphicPages { get; set; }
  }
}
