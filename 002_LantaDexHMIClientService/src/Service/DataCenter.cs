/*
 * Caches object property values on the client, keyed first by object path and then by property
 * name, and tracks which paths are subscribed through ProjectService. The first subscription
 * creates a server subscription and keeps its id in SubscribeId; later additions reuse that id
 * through ReSubscribe. Reads check the cache first and, when the path or property is missing,
 * fetch the value from ProjectService and store it. GetInstance hands out one shared instance,
 * although the public constructor can create others.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System;
using DIAView.Common.Log;

namespace LantaDex.HMI.ClientService.Service
{
    /// <summary>
    /// 工程缓存数据
    /// </summary>
    public class DataCenter
    {
        #region Singleton

        private static DataCenter _dataCenter;

        /// <summary>
        /// Creates the shared instance on the first call and returns that same instance on later
        /// calls.
        /// </summary>
        public static DataCenter GetInstance()
        {
            return _dataCenter ?? (_dataCenter = new DataCenter());
        }

        #endregion

        #region Private fields

        /// <summary>
        /// Paths already subscribed, compared without regard to case, so "Var.A" and "var.a" count
        /// as the same path.
        /// </summary>
        private HashSet<string> SubscribeList { get; set; }

        #endregion

        #region C'tor

        public DataCenter()
        {
            DataDic = new ConcurrentDictionary<string, Dictionary<string, object>>();
            SubscribeList = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        }

        #endregion

        #region Public properites

        public ConcurrentDictionary<string, Dictionary<string, object>> DataDic { get; set; }

        /// <summary>
        /// Server subscription id. The value 0 means nothing has been subscribed yet, and
        /// AddSubscribe uses it to choose between creating a subscription and extending the
        /// existing one.
        /// </summary>
        public uint SubscribeId{ get; set; }

        #endregion

        #region Public methods

        /// <summary>
        /// Returns a copy taken under the lock, so callers can enumerate it while other threads
        /// keep subscribing.
        /// </summary>
        public List<string> GetSubscribeList()
        {
            lock (this)
            {
                return SubscribeList.ToList();
            }
        }

        /// <summary>
        /// Null, empty or already subscribed paths are ignored. The path is recorded only after the
        /// server call returns, so if that call throws, the path is not added to SubscribeList.
        /// </summary>
        public void AddSubscribe(string path)
        {
            lock (this)
            {
                if (!string.IsNullOrEmpty(path) && !SubscribeList.Contains(path))
                {
                    if (SubscribeId==0)
                    {
                        SubscribeId = ProjectService.GetInstance().AddSubscribe(new[] {path}, true);
                    }
                    else
                    {
                        ProjectService.GetInstance().ReSubscribe(SubscribeId, new List<string> {path},false);
                    }
                    
                    SubscribeList.Add(path);
                }
            }
        }

        /// <summary>
        /// Subscribes only the paths not yet in SubscribeList and returns just those, with
        /// duplicates collapsed regardless of case. For example, with "var.a" already subscribed,
        /// ["VAR.A","var.b","var.B"] sends and returns only ["var.b"]. A null list returns an empty
        /// list.
        /// </summary>
        public List<string> AddSubscribe(List<string> paths)
        {
            lock (this)
            {
                if (paths!=null)
                {
                    var newAdd = new HashSet<string>(paths,StringComparer.OrdinalIgnoreCase);
                    newAdd.ExceptWith(SubscribeList);
                    var addPaths = newAdd.ToList();
                    if (addPaths.Count>0)
                    {
                        if (SubscribeId == 0)
                        {
                            SubscribeId = ProjectService.GetInstance().AddSubscribe(addPaths.ToArray(),true);
                        }
                        else
                        {
                            ProjectService.GetInstance().ReSubscribe(SubscribeId, addPaths,false);
                        }
                        addPaths.ForEach(path =>
                        {
                            SubscribeList.Add(path);
                        });
                    }
                    return addPaths;
                }
            }

            return new List<string>();
        }
 
        /// <summary>
        /// Indexing throws when the path or the property is missing, and the catch then asks
        /// ProjectService and caches whatever it returns, including null. The next read of the same
        /// pair is therefore served from the cache without another call.
        /// </summary>
        public object GetObjectValue(string path, string pname)
        {
            if (string.IsNullOrEmpty(path)||string.IsNullOrEmpty(pname))
            {
                return null;
            }

            try
            {
                return DataDic[path][pname];
            }
            catch
            {
                var result = ProjectService.GetInstance().GetObjectValue(path, pname);
                UpdateObjectValue(path, pname, result);
                return result;
            }
        }
      

        /// <summary>
        /// Stores the value under path and pname. The from argument only appears in the log text
        /// and has no effect on what is stored.
        /// </summary>
        public void UpdateObjectValue(string path, string pname, object value,string from = "HMI")
        {
            using (var stopwatchLogger = new StopwatchLogger("更新对象值", "UpdateObjectValue", "更新对象值开始"))
            {
                if (string.IsNullOrEmpty(path) || string.IsNullOrEmpty(pname))
                {
                    return;
                }

                var logContent = "更新对象值【" + path+"】";
                // New or changed values are logged. Rewriting an existing property with an equal
                // value is not logged.
                // One update at a time, so a path's inner dictionary is made once and written by one
                // thread at a time.
                lock (DataDic)
                {
                    if (DataDic.ContainsKey(path))
                    {
                        if (DataDic[path].ContainsKey(pname))
                        {
                            var oldValue = DataDic[path][pname];
                            if (!Equals(oldValue,value))
                            {
                                stopwatchLogger.Log(string.Format("对象路径1：{0}.{1}, from：{2}, 值：{3}, 旧值：{4}", path, pname, from, value, oldValue), logContent, false);
                            }
                        }
                        else
                        {
                            stopwatchLogger.Log(string.Format("对象路径2：{0}.{1}, from：{2}, 值：{3}", path, pname, from, value), logContent, false);
                        }
                        DataDic[path][pname] = value;
                    }
                    else
                    {
                        // A path seen for the first time gets a new inner dictionary that holds
                        // just this property.
                        DataDic[path] = new Dictionary<string, object>{{pname, value}};
                        stopwatchLogger.Log(string.Format("对象路径3：{0}.{1}, from：{2}, 值：{3}", path, pname, from, value), logContent, false);
                    }
                }
            }
        }

        /// <summary>
        /// True for paths that begin with "var." in any case and whose property is "value", for
        /// example ("VAR.Tank1", "Value"). A null path or pname throws NullReferenceException.
        /// </summary>
        private bool IsVariableValuePath(string path, string pname)
        {
            return path.StartsWith("var.", StringComparison.OrdinalIgnoreCase) &&
                   pname.Equals("value", StringComparison.OrdinalIgnoreCase);
        }

        #endregion
    }
}
