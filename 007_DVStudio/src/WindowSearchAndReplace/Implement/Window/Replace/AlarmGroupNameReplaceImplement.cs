/*
 * Renames, removes or adds an alarm group name inside the filter strings of ScrollAlarm controls,
 * and of the HtAlarmFilter and RelAlarmFilter of HMIAdvancedAlarmWindow controls, on every graphic
 * page of the current project. Each public method first calls GetAllWindowCollection to fill the
 * two path dictionaries. For every page it then does one of two things: for an opened window it
 * edits the live control tree and saves it through the main view model; for any other page it
 * loads the file as XML, edits the FilterName attributes and writes the file back. The text edits
 * are done by ReplaceAlarmGroupFilter and AddAlarmGroupFilter, which act only on names that begin
 * with AlarmNamePrefix. An exception stops the walk over the remaining pages and is only logged,
 * so pages handled before it keep their changes.
 */
using System.Collections.Generic;
using System.Xml;
using DIAView.Common.CrossReferenceModel.Model;
using SCADA.HMI.Windows.HMIWindows;
using LantaDex.HMI.AdvancedAlarmWindow;
using System;
using LantaDex.HMI.Core.Common;
using SCADA.RTDB.Framework;
using SCADA.RTDB.Model.HMI;
using SCADA.RTDB.Framework.Configuration;
using System.IO;
using LantaDex.HMI.AdvancedAlarmWindow.Model;
using System.Windows;
using DVStudio.ViewModel;
using LantaDex.HMI.Core.HMI.Core;
using System.Text.RegularExpressions;

namespace DVStudio.WindowSearchAndReplace.Implement.Window.Replace
{
    /// <summary>
    /// condintion alarm和alarm list控件中alarm group的替换
    /// </summary>
    public class AlarmGroupNameReplaceImplement
    {
        #region 常量
        /// <summary>
        /// alarm group的前缀
        /// </summary>
        public const string AlarmNamePrefix = "Alarm.";

        #endregion

        #region 全局变量

        /// <summary>
        /// 当前工程所有已打开的画面集合
        /// </summary>
        private Dictionary<string, HMIWindow> _allOpenedWindowPathCollection;

        /// <summary>
        /// 当前工程中所有画面集合
        /// </summary>
        private Dictionary<string, string> _allWindowPathCollection;
        #endregion

        #region 全部load替换
        /// <summary>
        /// 替换已加载的画面中
        /// </summary>
        /// <param name="hmiWindow"></param>
        /// <param name="oldName"></param>
        /// <param name="newName"></param>
        /// <returns></returns>
        private bool SearchAndReplace(HMIPanel hmiWindow, string oldName, string newName)
        {
            bool flag = false;

            // 非空验证
            if (string.IsNullOrEmpty(oldName) || hmiWindow == null)
            {
                return flag;
            }

            CrossRefModel model = new CrossRefModel();
            // Children of the panel are inspected, and nested panels are visited recursively.
            foreach (HMIElement element in hmiWindow.Children)
            {
                // A nested panel is processed through the same method, and its result is folded
                // into flag, so a change anywhere below counts as a change for this window.
                HMIPanel nestedPanel = element as HMIPanel;
                if (nestedPanel != null && SearchAndReplace(nestedPanel, oldName, newName))
                {
                    flag = true;
                }

                #region advanced alarm window

                // Controls are matched by their exact runtime type name, so a type derived from
                // HMIAdvancedAlarmWindow under another name does not enter this branch.
                if (element.GetType().Name == "HMIAdvancedAlarmWindow")
                {
                    HMIAdvancedAlarmWindow obj = element as HMIAdvancedAlarmWindow;
                    if (obj.HtAlarmFilter != null)
                    {
                        string filterName = obj.HtAlarmFilter?.FilterName ?? string.Empty;
                        // The filter object is replaced with a new Filter built from the edited
                        // text even when the text is unchanged; ReplaceAlarmGroupFilter returns
                        // its input as is when nothing matches.
                        obj.HtAlarmFilter = new Filter(ReplaceAlarmGroupFilter(filterName, oldName, newName));
                        // The comparison ignores case, so an edit that only changes letter case is
                        // not reported as a change, and the window is not saved for it.
                        if (string.Compare(obj.HtAlarmFilter.FilterName, filterName, true) != 0)
                        {
                            if (!flag)
                            {
                                flag = true;
                            }
                        }
                    }
                    if (obj.RelAlarmFilter != null)
                    {
                        string filterName = obj.RelAlarmFilter?.FilterName ?? string.Empty;
                        obj.RelAlarmFilter = new Filter(ReplaceAlarmGroupFilter(filterName, oldName, newName));
                        if (string.Compare(obj.RelAlarmFilter.FilterName, filterName, true) != 0)
                        {
                            if (!flag)
                            {
                                flag = true;
                            }
                        }
                    }
                }
                #endregion

                #region scroll alarm
                // ScrollAlarm has a single AlarmFilter, handled the same way as the two filters
                // above.
                if (element.GetType().Name == "ScrollAlarm")
                {
                    ScrollAlarm obj = element as ScrollAlarm;
                    if (obj.AlarmFilter != null)
                    {
                        string filterName = obj.AlarmFilter?.FilterName ?? string.Empty;
                        obj.AlarmFilter = new Filter(ReplaceAlarmGroupFilter(filterName, oldName, newName));
                        if (string.Compare(obj.AlarmFilter.FilterName, filterName, true) != 0)
                        {
                            if (!flag)
                            {
                                flag = true;
                            }
                        }
                    }
                }
                #endregion
            }
            // True when at least one filter in this panel or in any nested panel got different
            // text; the public SearchAndReplace saves the opened window only in that case.
            return flag;
        }

        /// <summary>
        /// 替换Alarm group的filter规则字符串
        /// </summary>
        /// <param name="filterString"></param>
        /// <param name="oldName"></param>
        /// <param name="newName"></param>
        /// <returns></returns>
        private string ReplaceAlarmGroupFilter(string filterString, string oldName, string newName)
        {
            // The edit runs only when there is filter text and the old name carries the prefix. A
            // non-empty new name without the prefix also leaves the text as is: renaming Alarm.A
            // to Group1 changes nothing.
            if (!string.IsNullOrEmpty(filterString) && oldName.StartsWith(AlarmNamePrefix) && (string.IsNullOrEmpty(newName) || newName.StartsWith(AlarmNamePrefix)))
            {
                // An empty new name means removal, which both Remove overloads use. Each of the
                // three steps below handles one position of the name, so the separators left
                // behind stay consistent.
                if (string.IsNullOrEmpty(newName))
                {
                    // Removes the name together with its comma when another entry follows it:
                    // removing Alarm.A from "X;Alarm.A,Alarm.B" gives "X;Alarm.B". This is a plain
                    // case-sensitive substring replacement, applied at every occurrence.
                    filterString = filterString.Replace(oldName + ",", newName);
                    // Removes the name together with the comma before it when it is the last of
                    // several entries: removing Alarm.B from "X;Alarm.A,Alarm.B" gives
                    // "X;Alarm.A".
                    Regex regex = new Regex("," + Regex.Escape(oldName) + "$");
                    filterString = regex.Replace(filterString, newName);
                    // Removes the name when it is the only entry after a semicolon and ends the
                    // text: "X;Alarm.A" becomes "X;", the shape to which AddAlarmGroupFilter
                    // appends without a comma.
                    Regex onlyRegex = new Regex("(?<=;)" + Regex.Escape(oldName) + "$");
                    filterString = onlyRegex.Replace(filterString, newName);
                }
                else
                {
                    // For a rename, the name must be preceded by a semicolon or comma and followed
                    // by a comma or the end of the text. A longer name that merely starts with the
                    // old one is therefore kept: renaming Alarm.A to Alarm.C in
                    // "X;Alarm.A,Alarm.AB" gives "X;Alarm.C,Alarm.AB". A name before the first
                    // semicolon is never matched.
                    Regex regex = new Regex("(?<=;|,)" + Regex.Escape(oldName) + "(?=$|,)");
                    filterString = regex.Replace(filterString, newName);
                }

            }

            return filterString;
        }

        /// <summary>
        /// 添加Alarm group的filter规则字符串
        /// </summary>
        /// <param name="filterString"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        private string AddAlarmGroupFilter(string filterString, string name)
        {
            // Adds only when there is filter text and the name has the prefix. The name is
            // appended without checking whether it is already present, so adding it twice lists it
            // twice.
            if (!string.IsNullOrEmpty(filterString) && name.StartsWith(AlarmNamePrefix))
            {
                string[] categoryArray = filterString.Split(new char[] { ';' });

                // Text without a semicolon is returned unchanged.
                if (categoryArray.Length > 1)
                {
                    // priority值已设置
                    if (categoryArray[1].Trim().Length > 0)
                    {
                        // Only the second segment is inspected, but the name always goes at the
                        // very end of the text: "X;Alarm.A" becomes "X;Alarm.A,Alarm.B", and
                        // "X;Y;Z" becomes "X;Y;Z,Alarm.B".
                        filterString = filterString + "," + name;
                    }
                    else
                    {
                        // Empty second segment: "X;" becomes "X;Alarm.B", and a segment of only
                        // spaces, "X; ", becomes "X; Alarm.B".
                        filterString = filterString + name;
                    }
                }
            }

            return filterString;
        }

        /// <summary>
        /// 移除已加载的画面中的alarm group
        /// </summary>
        /// <param name="hmiWindow"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        private bool Remove(HMIPanel hmiWindow, string name)
        {
            // Works like the in-memory SearchAndReplace but passes an empty new name, so
            // ReplaceAlarmGroupFilter takes its removal branch; the same type-name matching,
            // recursion and case-insensitive change test apply.
            bool flag = false;

            // 非空验证
            if (string.IsNullOrEmpty(name) || hmiWindow == null)
            {
                return flag;
            }

            CrossRefModel model = new CrossRefModel();
            foreach (HMIElement element in hmiWindow.Children)
            {
                HMIPanel nestedPanel = element as HMIPanel;
                if (nestedPanel != null && Remove(nestedPanel, name))
                {
                    flag = true;
                }

                #region advanced alarm window

                if (element.GetType().Name == "HMIAdvancedAlarmWindow")
                {
                    HMIAdvancedAlarmWindow obj = element as HMIAdvancedAlarmWindow;
                    if (obj.HtAlarmFilter != null)
                    {
                        string filterName = obj.HtAlarmFilter?.FilterName ?? string.Empty;
                        obj.HtAlarmFilter = new Filter(ReplaceAlarmGroupFilter(filterName, name, string.Empty));
                        if (string.Compare(obj.HtAlarmFilter.FilterName, filterName, true) != 0)
                        {
                            if (!flag)
                            {
                                flag = true;
                            }
                        }
                    }
                    if (obj.RelAlarmFilter != null)
                    {
                        string filterName = obj.RelAlarmFilter?.FilterName ?? string.Empty;
                        obj.RelAlarmFilter = new Filter(ReplaceAlarmGroupFilter(filterName, name, string.Empty));
                        if (string.Compare(obj.RelAlarmFilter.FilterName, filterName, true) != 0)
                        {
                            if (!flag)
                            {
                                flag = true;
                            }
                        }
                    }

                }
                #endregion
                #region scroll alarm
                if (element.GetType().Name == "ScrollAlarm")
                {
                    ScrollAlarm obj = element as ScrollAlarm;
                    if (obj.AlarmFilter != null)
                    {
                        string filterName = obj.AlarmFilter?.FilterName ?? string.Empty;
                        obj.AlarmFilter = new Filter(ReplaceAlarmGroupFilter(filterName, name, string.Empty));
                        if (string.Compare(obj.AlarmFilter.FilterName, filterName, true) != 0)
                        {
                            if (!flag)
                            {
                                flag = true;
                            }
                        }
                    }

                }

                #endregion
            }
            // The public Remove uses this result to decide whether to save an opened window.
            return flag;
        }

        /// <summary>
        /// 添加alarm group 到已加载的画面中
        /// </summary>
        /// <param name="hmiWindow"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        private bool Add(HMIPanel hmiWindow, string name)
        {
            // Appends the group to every alarm filter of the children, nested panels included.
            // Returns true when any filter text changed.
            bool flag = false;

            // 非空验证
            if (string.IsNullOrEmpty(name) || hmiWindow == null)
            {
                return flag;
            }

            CrossRefModel model = new CrossRefModel();
            foreach (HMIElement element in hmiWindow.Children)
            {
                HMIPanel nestedPanel = element as HMIPanel;
                if (nestedPanel != null && Add(nestedPanel, name))
                {
                    flag = true;
                }

                #region advanced alarm window

                if (element.GetType().Name == "HMIAdvancedAlarmWindow")
                {
                    HMIAdvancedAlarmWindow obj = element as HMIAdvancedAlarmWindow;
                    if (obj.HtAlarmFilter != null)
                    {
                        string filterName = obj.HtAlarmFilter?.FilterName ?? string.Empty;
                        // AddAlarmGroupFilter returns the text unchanged when it has no semicolon
                        // or the name lacks the prefix, so such filters do not set flag.
                        obj.HtAlarmFilter = new Filter(AddAlarmGroupFilter(filterName, name));
                        if (string.Compare(obj.HtAlarmFilter.FilterName, filterName, true) != 0)
                        {
                            if (!flag)
                            {
                                flag = true;
                                obj.HtAlarmFilter = obj.HtAlarmFilter;
                            }
                        }
                    }
                    if (obj.RelAlarmFilter != null)
                    {
                        string filterName = obj.RelAlarmFilter?.FilterName ?? string.Empty;
                        obj.RelAlarmFilter = new Filter(AddAlarmGroupFilter(filterName, name));
                        if (string.Compare(obj.RelAlarmFilter.FilterName, filterName, true) != 0)
                        {
                            if (!flag)
                            {
                                flag = true;
                            }
                        }
                    }

                }
                #endregion
                #region scroll alarm
                if (element.GetType().Name == "ScrollAlarm")
                {
                    ScrollAlarm obj = element as ScrollAlarm;
                    if (obj.AlarmFilter != null)
                    {
                        string filterName = obj.AlarmFilter?.FilterName ?? string.Empty;
                        obj.AlarmFilter = new Filter(AddAlarmGroupFilter(filterName, name));
                        if (string.Compare(obj.AlarmFilter.FilterName, filterName, true) != 0)
                        {
                            if (!flag)
                            {
                                flag = true;
                            }
                        }
                    }

                }

                #endregion
            }
            // SearchAndReplace and Remove change only filters that already contain the name,
            // whereas this changes every filter with a semicolon, so most opened windows holding
            // such a filter end up saved.
            return flag;
        }

        #endregion

        #region 未加载画面替换
        /// <summary>
        /// 替换XML
        /// </summary>
        /// <param name="document"></param>
        /// <param name="oldName"></param>
        /// <param name="newName"></param>
        /// <returns></returns>
        private bool SearchAndReplace(XmlDocument document, string oldName, string newName)
        {
            // Works on a window file that is not open. The "//" queries reach matching elements at
            // any depth, as the in-memory version does. Changes are made to the attribute nodes of
            // the document, and the caller decides whether to save it.
            bool flag = false;

            // 非空验证
            if (string.IsNullOrEmpty(oldName) || document == null)
            {
                return flag;
            }

            CrossRefModel model = new CrossRefModel();

            #region advanced alarm window
            // Selects the FilterName attribute of every Filter written as the RelAlarmFilter
            // property element of an advanced alarm window. The wpf prefix comes from
            // GetNamespaceManager.
            XmlNodeList nodeList = document.DocumentElement.SelectNodes("//wpf:HMIAdvancedAlarmWindow.RelAlarmFilter/wpf:Filter/@FilterName", GetNamespaceManager(document.NameTable));
            if (nodeList != null && nodeList.Count > 0)
            {
                foreach (XmlNode node in nodeList)
                {
                    string filterName = node.Value;
                    // Assigning Value edits the attribute in the loaded document only; nothing is
                    // written to disk here.
                    node.Value = ReplaceAlarmGroupFilter(filterName, oldName, newName);
                    if (string.Compare(node.Value, filterName, true) != 0)
                    {
                        if (!flag)
                        {
                            flag = true;
                        }
                    }
                }
            }

            // Same edit for filters written as HtAlarmFilter property elements.
            nodeList = document.DocumentElement.SelectNodes("//wpf:HMIAdvancedAlarmWindow.HtAlarmFilter/wpf:Filter/@FilterName", GetNamespaceManager(document.NameTable));
            if (nodeList != null && nodeList.Count > 0)
            {
                foreach (XmlNode node in nodeList)
                {
                    string filterName = node.Value;
                    node.Value = ReplaceAlarmGroupFilter(filterName, oldName, newName);
                    if (string.Compare(node.Value, filterName, true) != 0)
                    {
                        if (!flag)
                        {
                            flag = true;
                        }
                    }
                }
            }
            #endregion
            #region scroll alarm

            // ScrollAlarm filters. A document with none of the three property elements leaves flag
            // false, and the public SearchAndReplace then does not save it.
            nodeList = document.DocumentElement.SelectNodes("//wpf:ScrollAlarm.AlarmFilter/wpf:Filter/@FilterName", GetNamespaceManager(document.NameTable));
            if (nodeList != null && nodeList.Count > 0)
            {
                foreach (XmlNode node in nodeList)
                {
                    string filterName = node.Value;
                    node.Value = ReplaceAlarmGroupFilter(filterName, oldName, newName);
                    if (string.Compare(node.Value, filterName, true) != 0)
                    {
                        if (!flag)
                        {
                            flag = true;
                        }
                    }
                }

            }

            #endregion

            return flag;
        }

        /// <summary>
        /// 移除XML - alarm group
        /// </summary>
        /// <param name="document"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        private bool Remove(XmlDocument document, string name)
        {
            // Runs the same three queries as the XML SearchAndReplace, with an empty new name. The
            // public Remove ignores the result and saves the file in any case.
            bool flag = false;

            // 非空验证
            if (string.IsNullOrEmpty(name) || document == null)
            {
                return flag;
            }


            #region advanced alarm window
            XmlNodeList nodeList = document.DocumentElement.SelectNodes("//wpf:HMIAdvancedAlarmWindow.RelAlarmFilter/wpf:Filter/@FilterName", GetNamespaceManager(document.NameTable));
            if (nodeList != null && nodeList.Count > 0)
            {
                foreach (XmlNode node in nodeList)
                {
                    string filterName = node.Value;
                    node.Value = ReplaceAlarmGroupFilter(filterName, name, string.Empty);
                    if (string.Compare(node.Value, filterName, true) != 0)
                    {
                        if (!flag)
                        {
                            flag = true;
                        }
                    }
                }
            }

            nodeList = document.DocumentElement.SelectNodes("//wpf:HMIAdvancedAlarmWindow.HtAlarmFilter/wpf:Filter/@FilterName", GetNamespaceManager(document.NameTable));
            if (nodeList != null && nodeList.Count > 0)
            {
                foreach (XmlNode node in nodeList)
                {
                    string filterName = node.Value;
                    node.Value = ReplaceAlarmGroupFilter(filterName, name, string.Empty);
                    if (string.Compare(node.Value, filterName, true) != 0)
                    {
                        if (!flag)
                        {
                            flag = true;
                        }
                    }
                }
            }
            #endregion
            #region scroll alarm

            nodeList = document.DocumentElement.SelectNodes("//wpf:ScrollAlarm.AlarmFilter/wpf:Filter/@FilterName", GetNamespaceManager(document.NameTable));
            if (nodeList != null && nodeList.Count > 0)
            {
                foreach (XmlNode node in nodeList)
                {
                    string filterName = node.Value;
                    node.Value = ReplaceAlarmGroupFilter(filterName, name, string.Empty);
                    if (string.Compare(node.Value, filterName, true) != 0)
                    {
                        if (!flag)
                        {
                            flag = true;
                        }
                    }
                }

            }

            #endregion

            return flag;
        }
        /// <summary>
        /// 添加XML - alarm group
        /// </summary>
        /// <param name="document"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        private bool Add(XmlDocument document, string name)
        {
            // Appends the name to each matched FilterName through AddAlarmGroupFilter; the public
            // Add saves the file whatever this returns.
            bool flag = false;

            // 非空验证
            if (string.IsNullOrEmpty(name) || document == null)
            {
                return flag;
            }


            #region advanced alarm window
            XmlNodeList nodeList = document.DocumentElement.SelectNodes("//wpf:HMIAdvancedAlarmWindow.RelAlarmFilter/wpf:Filter/@FilterName", GetNamespaceManager(document.NameTable));
            if (nodeList != null && nodeList.Count > 0)
            {
                foreach (XmlNode node in nodeList)
                {
                    string filterName = node.Value;
                    node.Value = this.AddAlarmGroupFilter(filterName, name);
                    if (string.Compare(node.Value, filterName, true) != 0)
                    {
                        if (!flag)
                        {
                            flag = true;
                        }
                    }
                }
            }

            nodeList = document.DocumentElement.SelectNodes("//wpf:HMIAdvancedAlarmWindow.HtAlarmFilter/wpf:Filter/@FilterName", GetNamespaceManager(document.NameTable));
            if (nodeList != null && nodeList.Count > 0)
            {
                foreach (XmlNode node in nodeList)
                {
                    string filterName = node.Value;
                    node.Value = this.AddAlarmGroupFilter(filterName, name);
                    if (string.Compare(node.Value, filterName, true) != 0)
                    {
                        if (!flag)
                        {
                            flag = true;
                        }
                    }
                }
            }
            #endregion
            #region scroll alarm

            nodeList = document.DocumentElement.SelectNodes("//wpf:ScrollAlarm.AlarmFilter/wpf:Filter/@FilterName", GetNamespaceManager(document.NameTable));
            if (nodeList != null && nodeList.Count > 0)
            {
                foreach (XmlNode node in nodeList)
                {
                    string filterName = node.Value;
                    node.Value = this.AddAlarmGroupFilter(filterName, name);
                    if (string.Compare(node.Value, filterName, true) != 0)
                    {
                        if (!flag)
                        {
                            flag = true;
                        }
                    }
                }

            }

            #endregion

            return flag;
        }
        #endregion

        #region 公共操作

        /// <summary>
        /// 获取项目中所有的画面路线集合
        /// 这里不需要对画面进行过滤
        /// </summary>
        private void GetAllWindowCollection()
        {
            // Both collections are rebuilt on every call, so each public operation sees the
            // windows open at that moment.
            _allWindowPathCollection = new Dictionary<string, string>();
            // The main window's data context must be a MainViewModel; otherwise the as-cast yields
            // null and the call throws, which the caller's catch logs.
            _allOpenedWindowPathCollection = (Application.Current.MainWindow.DataContext as MainViewModel).GetOpenedWindow();

            // The project's pages come from the configuration of the server applet registered
            // under the key "HMI".
            HMIApplet hmi = ProjectManager.CreateInstance().CurrentProject.ServerApplets["HMI"] as HMIApplet;
            HMIPageCollection pages = hmi.HmiAppletConfiguration.HMIAppletConfigurationElement.GraphicPages;

            string hmiPath = ((GlobalConfiguration)hmi.AppletConfiguration).ProjectDirectory;
            foreach (HMIPage page in pages)
            {
                // Dictionary.Add throws if two pages give the same full path, which ends the whole
                // operation in the caller's catch.
                string fullPath = Path.Combine(hmiPath, page.Path);
                _allWindowPathCollection.Add(fullPath, page.Path);
            }
        }

        /// <summary>
        /// 替换名称
        /// </summary>
        public void SearchAndReplace(string oldName, string newName)
        {
            try
            {
                // Must run before the loop, which reads both fields it fills.
                GetAllWindowCollection();
                foreach (KeyValuePair<string, string> kvp in _allWindowPathCollection)
                {
                    // 是否已打开的画面
                    if (_allOpenedWindowPathCollection.ContainsKey(kvp.Key))
                    {
                        // An opened window is edited in memory and saved through the view model
                        // only when some filter text changed.
                        if (this.SearchAndReplace((HMIPanel)_allOpenedWindowPathCollection[kvp.Key], oldName, newName))
                        {
                            (Application.Current.MainWindow.DataContext as MainViewModel).SaveHMIDesignControl(_allOpenedWindowPathCollection[kvp.Key]);
                        }
                    }
                    else
                    {
                        // A page that is not open is loaded from its file, edited as XML and
                        // written back only when something changed.
                        XmlDocument document = new XmlDocument();
                        document.Load(kvp.Key);
                        if (this.SearchAndReplace(document, oldName, newName))
                        {
                            document.Save(kvp.Key);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the message is logged. Pages already processed keep their edits, and the
                // remaining pages are skipped.
                CoreLogger.Error(ex.Message);
            }

        }

        /// <summary>
        /// 移除
        /// </summary>
        public void Remove(string name)
        {
            try
            {
                GetAllWindowCollection();
                foreach (KeyValuePair<string, string> kvp in _allWindowPathCollection)
                {
                    // 是否已打开的画面
                    if (_allOpenedWindowPathCollection.ContainsKey(kvp.Key))
                    {
                        if (this.Remove((HMIPanel)_allOpenedWindowPathCollection[kvp.Key], name))
                        {
                            (Application.Current.MainWindow.DataContext as MainViewModel).SaveHMIDesignControl(_allOpenedWindowPathCollection[kvp.Key]);
                        }
                    }
                    else
                    {
                        XmlDocument document = new XmlDocument();
                        document.Load(kvp.Key);
                        // The return value is not checked, so the file is rewritten even when no
                        // filter changed.
                        this.Remove(document, name);
                        document.Save(kvp.Key);
                    }
                }
            }
            catch (Exception ex)
            {
                CoreLogger.Error(ex.Message);
            }

        }


        /// <summary>
        /// 添加
        /// </summary>
        public void Add(string name)
        {
            try
            {
                GetAllWindowCollection();
                foreach (KeyValuePair<string, string> kvp in _allWindowPathCollection)
                {
                    // 是否已打开的画面
                    if (_allOpenedWindowPathCollection.ContainsKey(kvp.Key))
                    {
                        if (this.Add((HMIPanel)_allOpenedWindowPathCollection[kvp.Key], name))
                        {
                            (Application.Current.MainWindow.DataContext as MainViewModel).SaveHMIDesignControl(_allOpenedWindowPathCollection[kvp.Key]);
                        }
                    }
                    else
                    {
                        XmlDocument document = new XmlDocument();
                        document.Load(kvp.Key);
                        // As in Remove, the file is rewritten whatever Add returned.
                        this.Add(document, name);
                        document.Save(kvp.Key);
                    }
                }
            }
            catch (Exception ex)
            {
                CoreLogger.Error(ex.Message);
            }

        }

        /// <summary>
        /// 获取XmlNamespaceManager实例,用来做XPath搜索
        /// </summary>
        /// <param name="nt"></param>
        /// <returns></returns>
        private static XmlNamespaceManager GetNamespaceManager(XmlNameTable nt)
        {
            XmlNamespaceManager mgr = new XmlNamespaceManager(nt);
            // Binds the prefix wpf to the WPF presentation namespace so the XPath queries can name
            // elements in it. XPath 1.0 has no default namespace, so a prefix is needed even where
            // the file declares that namespace without one.
            mgr.AddNamespace("wpf", "http://schemas.microsoft.com/winfx/2006/xaml/presentation");
            return mgr;
        }
        #endregion
    }
}
