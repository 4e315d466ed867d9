/*
 * Renames or removes a recipe name in the comma-separated RecipeNameList of
 * HMIAdvancedRecipeBrowser controls on every graphic page of the current project. The public
 * SearchAndReplace and Remove first call GetAllWindowCollection to fill the two path dictionaries.
 * Opened windows are then edited in memory and saved through the main view model; other pages are
 * edited as XML and their files written back. Matching uses regular expressions that treat a name
 * as a whole list entry ending at a comma or at the end of the text. An exception stops the walk
 * and is only logged.
 */
using System.Collections.Generic;
using System.Xml;
using DIAView.Common.CrossReferenceModel.Model;
using SCADA.HMI.Windows.HMIWindows;
using LantaDex.HMI.AdvancedRecipeBrowser;
using System;
using LantaDex.HMI.Core.Common;
using SCADA.RTDB.Framework;
using SCADA.RTDB.Model.HMI;
using SCADA.RTDB.Framework.Configuration;
using System.IO;
using System.Windows;
using DVStudio.ViewModel;
using LantaDex.HMI.Core.HMI.Core;
using System.Text.RegularExpressions;

namespace DVStudio.WindowSearchAndReplace.Implement.Window.Replace
{
    /// <summary>
    /// The two fields are filled by GetAllWindowCollection and read by the loop of each public
    /// operation. The overloads taking a panel or an XmlDocument do not read them.
    /// </summary>
    public class RecipeNameReplaceImplement
    {
        #region 全局变量

        /// <summary>
        /// 当前工程中所有已打开的画面集合
        /// </summary>
        private Dictionary<string, HMIWindow> _allOpenedWindowPathCollection;

        /// <summary>
        /// 当前工程中所有画面集合
        /// </summary>
        private Dictionary<string, string> _allWindowPathCollection;

        #endregion

        /// <summary>
        /// 替换已加载的画面中
        /// </summary>
        /// <param name="hmiWindow"></param>
        /// <param name="oldName"></param>
        /// <param name="newName"></param>
        /// <returns></returns>
        public bool SearchAndReplace(HMIPanel hmiWindow, string oldName, string newName)
        {
            bool flag = false;

            // 非空验证
            if (string.IsNullOrEmpty(oldName) || hmiWindow == null)
            {
                return flag;
            }

            CrossRefModel model = new CrossRefModel();
            // Only the window's direct children are examined; elements inside nested panels are
            // not visited here.
            foreach (HMIElement element in hmiWindow.Children)
            {
                #region advanced recipe browser

                if (element.GetType().Name == "HMIAdvancedRecipeBrowser")
                {
                    HMIAdvancedRecipeBrowser obj = element as HMIAdvancedRecipeBrowser;

                    string recipeNameList = obj.RecipeNameList;
                    if (!string.IsNullOrEmpty(recipeNameList))
                    {
                        // The old name must start at a word boundary or at the start of the text,
                        // and end at a comma or the end. Renaming R2 to R9 in "R1,R2,R3" gives
                        // "R1,R9,R3", while "R22" and "XR2" are left alone: the first has no comma
                        // or end after R2, the second no boundary before it.
                        Regex regex = new Regex(@"(?<=\b|^)" + Regex.Escape(oldName) + @"(?=$|,)");
                        // Dollar signs in the new name are doubled so the replacement inserts them
                        // literally instead of reading them as group references. newName must not
                        // be null, since Replace is called on it.
                        obj.RecipeNameList = regex.Replace(obj.RecipeNameList, newName.Replace("$", "$$"));
                        // The comparison ignores case, so a rename that only changes letter case
                        // is not counted, and the window is not saved for it.
                        if (string.Compare(obj.RecipeNameList, recipeNameList, true) != 0)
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
            return flag;
        }

        /// <summary>
        /// 移除已加载的画面中
        /// </summary>
        /// <param name="hmiWindow"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public bool Remove(HMIPanel hmiWindow, string name)
        {
            bool flag = false;

            // 非空验证
            if (string.IsNullOrEmpty(name) || hmiWindow == null)
            {
                return flag;
            }

            CrossRefModel model = new CrossRefModel();
            foreach (HMIElement element in hmiWindow.Children)
            {
                #region advanced recipe browser

                if (element.GetType().Name == "HMIAdvancedRecipeBrowser")
                {
                    HMIAdvancedRecipeBrowser obj = element as HMIAdvancedRecipeBrowser;
                    // Unlike the rename pattern, this one consumes the following comma (the preceding
                    // one for the last entry), so the entry goes together with its separator.
                    // Example: removing R2 from "R1,R2,R3" gives "R1,R3", removing R3 "R1,R2".
                    Regex regex = new Regex(@"," + Regex.Escape(name) + @"$|(\b|^)" + Regex.Escape(name) + @"($|,)");

                    // 不能等于空
                    string recipeNameList = obj.RecipeNameList;
                    if (!string.IsNullOrEmpty(recipeNameList))
                    {
                        // Every match is removed, so a name listed twice disappears entirely:
                        // removing R2 from "R2,R1,R2" gives "R1".
                        obj.RecipeNameList = regex.Replace(obj.RecipeNameList, "");
                        if (string.Compare(obj.RecipeNameList, recipeNameList, true) != 0)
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
            // The public Remove saves the opened window only when this is true.
            return flag;
        }

        /// <summary>
        /// 替换XML
        /// </summary>
        /// <param name="document"></param>
        /// <param name="oldName"></param>
        /// <param name="newName"></param>
        /// <returns></returns>
        public bool SearchAndReplace(XmlDocument document, string oldName, string newName)
        {
            bool flag = false;

            // 非空验证
            if (string.IsNullOrEmpty(oldName) || document == null)
            {
                return flag;
            }

            CrossRefModel model = new CrossRefModel();

            #region advanced recipe browser
            // Selects the RecipeNameList attribute of every HMIAdvancedRecipeBrowser element at
            // any depth of the page, using the wpf prefix bound by GetNamespaceManager.
            XmlNodeList nodeList = document.DocumentElement.SelectNodes("//wpf:HMIAdvancedRecipeBrowser/@RecipeNameList", GetNamespaceManager(document.NameTable));
            if (nodeList != null && nodeList.Count > 0)
            {
                foreach (XmlNode node in nodeList)
                {
                    string recipeList = node.Value;
                    // Same pattern and $-escaping as the panel overload, so the list text of a
                    // page that is not open is edited the same way as that of an opened window.
                    Regex regex = new Regex(@"(?<=\b|^)" + Regex.Escape(oldName) + @"(?=$|,)");
                    node.Value = regex.Replace(node.Value, newName.Replace("$", "$$"));
                    if (string.Compare(node.Value, recipeList, true) != 0)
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
        /// 移除XML
        /// </summary>
        /// <param name="document"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public bool Remove(XmlDocument document, string name)
        {
            bool flag = false;

            // 非空验证
            if (string.IsNullOrEmpty(name) || document == null)
            {
                return flag;
            }

            CrossRefModel model = new CrossRefModel();

            #region advanced recipe browser
            XmlNodeList nodeList = document.DocumentElement.SelectNodes("//wpf:HMIAdvancedRecipeBrowser/@RecipeNameList", GetNamespaceManager(document.NameTable));
            if (nodeList != null && nodeList.Count > 0)
            {
                foreach (XmlNode node in nodeList)
                {
                    string recipeList = node.Value;
                    // Same removal pattern as the panel overload. The attribute is changed in the
                    // loaded document only.
                    Regex regex = new Regex(@"," + Regex.Escape(name) + @"$|(\b|^)" + Regex.Escape(name) + @"($|,)");
                    node.Value = regex.Replace(recipeList, "");
                    if (string.Compare(node.Value, recipeList, true) != 0)
                    {
                        if (!flag)
                        {
                            flag = true;
                        }
                    }
                }
            }
            #endregion

            // The public Remove ignores this value.
            return flag;
        }
        #region 公共操作

        /// <summary>
        /// 获取项目中所有的画面路线集合
        /// 这里不需要对画面进行过滤
        /// </summary>
        private void GetAllWindowCollection()
        {
            // Rebuilt on every call. If two pages give the same full path, Dictionary.Add throws,
            // which ends the operation in the caller's catch.
            _allWindowPathCollection = new Dictionary<string, string>();
            _allOpenedWindowPathCollection = (Application.Current.MainWindow.DataContext as MainViewModel).GetOpenedWindow();
            HMIApplet hmi = ProjectManager.CreateInstance().CurrentProject.ServerApplets["HMI"] as HMIApplet;
            HMIPageCollection pages = hmi.HmiAppletConfiguration.HMIAppletConfigurationElement.GraphicPages;

            string hmiPath = ((GlobalConfiguration)hmi.AppletConfiguration).ProjectDirectory;
            foreach (HMIPage page in pages)
            {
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
                GetAllWindowCollection();
                foreach (KeyValuePair<string, string> kvp in _allWindowPathCollection)
                {
                    // 是否已打开的画面
                    if (_allOpenedWindowPathCollection.ContainsKey(kvp.Key))
                    {
                        // Saved through the view model only when the list text changed.
                        if (this.SearchAndReplace((HMIPanel)_allOpenedWindowPathCollection[kvp.Key], oldName, newName))
                        {
                            (Application.Current.MainWindow.DataContext as MainViewModel).SaveHMIDesignControl(_allOpenedWindowPathCollection[kvp.Key]);
                        }
                    }
                    else
                    {
                        XmlDocument document = new XmlDocument();
                        document.Load(kvp.Key);
                        // The file is rewritten only when some attribute changed.
                        if (this.SearchAndReplace(document, oldName, newName))
                        {
                            document.Save(kvp.Key);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the message is logged; pages after the failing one are not processed.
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
                        // The result is not checked, so every page that is not open is rewritten
                        // even when no list changed.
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
        /// 获取XmlNamespaceManager实例,用来做XPath搜索
        /// </summary>
        /// <param name="nt"></param>
        /// <returns></returns>
        private static XmlNamespaceManager GetNamespaceManager(XmlNameTable nt)
        {
            XmlNamespaceManager mgr = new XmlNamespaceManager(nt);
            // Binds the prefix wpf to the WPF presentation namespace, which the XPath query needs
            // in order to name elements in that namespace.
            mgr.AddNamespace("wpf", "http://schemas.microsoft.com/winfx/2006/xaml/presentation");
            return mgr;
        }
        #endregion
    }
}
