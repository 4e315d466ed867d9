// Stand-in for the SCADA server: the running project held in memory. It is read from a small
// project description (project.json) and answers from what it holds: objects by path, property
// values, value subscriptions and the alarms its analog and digital alarms raise.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using DIAView.Common.DataMember;
using DIAView.Common.Interface;
using DIAView.Common.Project;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DIAViewServer
{
    /// <summary>
    /// The project of the stand-in server.
    /// </summary>
    public class ServerProject
    {
        /// <summary>
        /// The alarm types this stand-in raises (its own numbering, sent as AlarmItem.AlarmType).
        /// </summary>
        public const int AlarmTypeHigh = 1, AlarmTypeHighHigh = 2, AlarmTypeLow = 4, AlarmTypeLowLow = 8, AlarmTypeOn = 16, AlarmTypeOff = 32;

        private readonly object _sync = new object();
        private readonly JObject _description;
        private readonly List<ServerObject> _objects = new List<ServerObject>();
        private readonly Dictionary<string, ServerObject> _byPath = new Dictionary<string, ServerObject>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<uint, Subscription> _subscriptions = new Dictionary<uint, Subscription>();
        private readonly List<JObject> _activeAlarms = new List<JObject>();
        private readonly DateTime _startTime = DateTime.Now;
        private uint _lastSubscriptionId;

        public ServerProject(string descriptionFile, string filesDirectory)
        {
            _description = JObject.Parse(File.ReadAllText(descriptionFile));
            FilesDirectory = filesDirectory;
            var id = 0;
            foreach (JObject variable in _description["Variables"] ?? new JArray())
            {
                Add("Var." + variable["Name"], (string)variable["TypeName"], variable, ++id);
            }

            foreach (JObject group in _description["AlarmGroups"] ?? new JArray())
            {
                Add("Alarm." + group["Name"], "AlarmGroup", new JObject { ["Name"] = group["Name"] }, ++id);
                foreach (JObject alarm in group["Alarms"] ?? new JArray())
                {
                    Add("Alarm." + group["Name"] + "." + alarm["Name"], (string)alarm["TypeName"], alarm, ++id);
                }
            }

            foreach (JObject userType in _description["UserTypes"] ?? new JArray())
            {
                Add("User.Types." + userType["Name"], "UserTypeInfo", userType, ++id);
            }

            foreach (JObject user in _description["Users"] ?? new JArray())
            {
                var copy = (JObject)user.DeepClone();
                copy.Remove("Password");
                Add("User." + user["Name"], "User", copy, ++id);
            }

            foreach (JObject recipe in _description["Recipes"] ?? new JArray())
            {
                var path = "Recipe." + recipe["Name"];
                Add(path, "Recipe", new JObject { ["Name"] = recipe["Name"], ["Description"] = recipe["Description"] }, ++id);
                foreach (JObject element in recipe["Elements"] ?? new JArray())
                {
                    Add(path + "." + element["Name"], "RecipeElement", element, ++id);
                }

                foreach (JObject item in recipe["Items"] ?? new JArray())
                {
                    Add(path + "." + item["Name"], "RecipeItem", item, ++id);
                }
            }
        }

        /// <summary>
        /// The folder of the project's files (images, HMI settings) the file service serves.
        /// </summary>
        public string FilesDirectory { get; private set; }

        /// <summary>
        /// The password a client must send to connect.
        /// </summary>
        public bool CheckPassword(string password)
        {
            return string.Equals((string)_description["Password"], password, StringComparison.Ordinal);
        }

        #region Objects and values

        /// <summary>
        /// The objects whose path matches one of the patterns (regular expressions over the whole path,
        /// case ignored), by type; "Alarms" gives the active alarms as one JSON list.
        /// </summary>
        public TransferItemData[] GetObjects(IEnumerable<string> patterns)
        {
            lock (_sync)
            {
                var result = new List<TransferItemData>();
                foreach (var pattern in patterns ?? Enumerable.Empty<string>())
                {
                    if (string.Equals(pattern, "Alarms", StringComparison.OrdinalIgnoreCase))
                    {
                        Group(result, "AlarmItem").Add(new JArray(_activeAlarms).ToString(Formatting.None));
                        continue;
                    }

                    var regex = new Regex("^(" + pattern + ")$", RegexOptions.IgnoreCase);
                    foreach (var item in _objects.Where(o => regex.IsMatch(o.Path)))
                    {
                        var infos = Group(result, item.TypeName);
                        var json = item.Properties.ToString(Formatting.None);
                        if (!infos.Contains(json))
                        {
                            infos.Add(json);
                        }
                    }
                }

                return result.ToArray();
            }
        }

        public object GetValue(string path, string propertyName)
        {
            lock (_sync)
            {
                ServerObject item;
                if (path == null || !_byPath.TryGetValue(path, out item))
                {
                    return null;
                }

                var token = item.Properties[propertyName ?? string.Empty];
                return token == null || token.Type == JTokenType.Null ? null : ((JValue)token).Value;
            }
        }

        /// <summary>
        /// Sets a property (a variable's Value is converted to the variable's type); the subscriptions
        /// of the object hear of it and the alarms of a variable are checked. False for an unknown object.
        /// </summary>
        public bool SetValue(string path, string propertyName, object value)
        {
            lock (_sync)
            {
                ServerObject item;
                if (path == null || propertyName == null || !_byPath.TryGetValue(path, out item))
                {
                    return false;
                }

                if (propertyName == "Value")
                {
                    value = ToVariableType(item.TypeName, value);
                }

                item.Properties[propertyName] = value == null ? JValue.CreateNull() : JToken.FromObject(value);
                foreach (var subscription in _subscriptions.Values.Where(s => s.Paths.Contains(item.Path)))
                {
                    subscription.Changed(item.Path, propertyName, value);
                }

                if (propertyName == "Value" && item.Path.StartsWith("Var.", StringComparison.OrdinalIgnoreCase))
                {
                    CheckAlarms(item.Path, value);
                }

                return true;
            }
        }

        /// <summary>
        /// Applies the messages of a batch write (JSON of <see cref="Message"/> carrying a <see cref="TransferObject{T}"/>).
        /// </summary>
        public void SetValues(IEnumerable<string> messages)
        {
            foreach (var text in messages ?? Enumerable.Empty<string>())
            {
                var message = Message.ParsingMessage<ITransferObject>(text);
                if (message != null)
                {
                    SetValue(message.ObjectPath, message.PropertyName, ((TransferObject<object>)message.Value)?.Value);
                }
            }
        }

        private static object ToVariableType(string typeName, object value)
        {
            switch (typeName)
            {
                case "AnalogVariable":
                    return Convert.ToDouble(value, System.Globalization.CultureInfo.InvariantCulture);
                case "DigitalVariable":
                    return value is string ? bool.Parse((string)value) : Convert.ToBoolean(value);
                case "TextVariable":
                    return Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
                default:
                    return value;
            }
        }

        #endregion

        #region Subscriptions

        public uint AddSubscribe(IEnumerable<string> paths, bool isCurrent)
        {
            lock (_sync)
            {
                var subscription = new Subscription(++_lastSubscriptionId, isCurrent);
                _subscriptions.Add(subscription.Id, subscription);
                AddPaths(subscription, paths);
                return subscription.Id;
            }
        }

        public bool ReSubscribe(uint id, IEnumerable<string> paths, bool totalClearOld)
        {
            lock (_sync)
            {
                Subscription subscription;
                if (!_subscriptions.TryGetValue(id, out subscription))
                {
                    return false;
                }

                if (totalClearOld)
                {
                    subscription.Paths.Clear();
                }

                AddPaths(subscription, paths);
                return true;
            }
        }

        public void RemoveSubscribe(uint id)
        {
            lock (_sync)
            {
                _subscriptions.Remove(id);
            }
        }

        /// <summary>
        /// What changed for the subscription since the last call (its first call: the current values); null
        /// for an unknown id.
        /// </summary>
        public string[] GetSubscribeValues(uint id)
        {
            lock (_sync)
            {
                Subscription subscription;
                return _subscriptions.TryGetValue(id, out subscription) ? subscription.Drain() : null;
            }
        }

        private void AddPaths(Subscription subscription, IEnumerable<string> paths)
        {
            foreach (var path in paths ?? Enumerable.Empty<string>())
            {
                subscription.Paths.Add(path);
                ServerObject item;
                if (_byPath.TryGetValue(path, out item) && item.Properties["Value"] != null)
                {
                    subscription.Changed(item.Path, "Value", ((JValue)item.Properties["Value"]).Value);
                }
            }
        }

        #endregion

        #region Alarms

        /// <summary>
        /// The numbers of acknowledged and unacknowledged active alarms, as the client reads them
        /// ([acked, unacked]), of an alarm group and the groups under it, or all for an empty group path.
        /// </summary>
        public string[] GetAlarmCount(string groupPath)
        {
            lock (_sync)
            {
                var alarms = _activeAlarms.Where(a => string.IsNullOrEmpty(groupPath) ||
                                                      ((string)a["AlarmGroupPath"] + ".").StartsWith(groupPath + ".", StringComparison.OrdinalIgnoreCase)).ToList();
                var acked = alarms.Count(IsAcknowledged);
                return new[] { acked.ToString(), (alarms.Count - acked).ToString() };
            }
        }

        /// <summary>
        /// Acknowledges the active alarm of that path and type: a recovered one leaves the list, another
        /// stays with its time of acknowledgement. False when there is no such alarm.
        /// </summary>
        public bool Acknowledge(string alarmPath, int alarmType)
        {
            lock (_sync)
            {
                var alarm = _activeAlarms.FirstOrDefault(a => string.Equals((string)a["AlarmPath"], alarmPath, StringComparison.OrdinalIgnoreCase) &&
                                                              (int)a["AlarmType"] == alarmType);
                if (alarm == null)
                {
                    return false;
                }

                alarm["AckTime"] = DateTime.Now;
                Publish(alarm, IsRecovered(alarm) ? "Remove" : "Replace");
                if (IsRecovered(alarm))
                {
                    _activeAlarms.Remove(alarm);
                }

                return true;
            }
        }

        private void CheckAlarms(string variablePath, object value)
        {
            foreach (var alarm in _objects.Where(o => o.Path.StartsWith("Alarm.", StringComparison.OrdinalIgnoreCase) &&
                                                      string.Equals((string)o.Properties["VariablePath"], variablePath, StringComparison.OrdinalIgnoreCase)))
            {
                foreach (var condition in Conditions(alarm, value))
                {
                    var active = _activeAlarms.FirstOrDefault(a => string.Equals((string)a["AlarmPath"], alarm.Path, StringComparison.OrdinalIgnoreCase) &&
                                                                   (int)a["AlarmType"] == condition.Type && !IsRecovered(a));
                    if (condition.IsActive && active == null)
                    {
                        var item = NewAlarm(alarm, condition, value);
                        _activeAlarms.Add(item);
                        Publish(item, "Add");
                    }
                    else if (!condition.IsActive && active != null)
                    {
                        active["RecoverTime"] = DateTime.Now;
                        active["RecoverValue"] = JToken.FromObject(value);
                        Publish(active, IsAcknowledged(active) ? "Remove" : "Replace");
                        if (IsAcknowledged(active))
                        {
                            _activeAlarms.Remove(active);
                        }
                    }
                }
            }
        }

        private static IEnumerable<AlarmCondition> Conditions(ServerObject alarm, object value)
        {
            var properties = alarm.Properties;
            if (alarm.TypeName == "DigitalAlarm")
            {
                var on = Convert.ToBoolean(value);
                if (properties["OnAlarmContent"] != null)
                {
                    yield return new AlarmCondition(AlarmTypeOn, on, (string)properties["OnAlarmContent"], true);
                }

                if (properties["OffAlarmContent"] != null)
                {
                    yield return new AlarmCondition(AlarmTypeOff, !on, (string)properties["OffAlarmContent"], false);
                }

                yield break;
            }

            var number = Convert.ToDouble(value);
            foreach (var limit in new[]
            {
                new { Name = "HighHigh", Type = AlarmTypeHighHigh, Above = true },
                new { Name = "High", Type = AlarmTypeHigh, Above = true },
                new { Name = "Low", Type = AlarmTypeLow, Above = false },
                new { Name = "LowLow", Type = AlarmTypeLowLow, Above = false }
            })
            {
                var limitToken = properties[limit.Name + "Value"];
                if (limitToken == null)
                {
                    continue;
                }

                var limitValue = (double)limitToken;
                yield return new AlarmCondition(limit.Type, limit.Above ? number > limitValue : number < limitValue,
                    (string)properties[limit.Name + "Content"], limitValue);
            }
        }

        private JObject NewAlarm(ServerObject alarm, AlarmCondition condition, object value)
        {
            return new JObject
            {
                ["AlarmId"] = alarm.Properties["UniqueIdentifier"],
                ["AlarmSource"] = alarm.Properties["VariablePath"],
                ["AlarmContent"] = condition.Content ?? (string)alarm.Properties["Description"],
                ["AlarmGroupPath"] = alarm.Path.Substring(0, alarm.Path.LastIndexOf('.')),
                ["AlarmLevel"] = alarm.Properties["Level"],
                ["TriggerTime"] = DateTime.Now,
                ["AlarmPath"] = alarm.Path,
                ["VariablePath"] = alarm.Properties["VariablePath"],
                ["AlarmValue"] = JToken.FromObject(value),
                ["LimitValue"] = JToken.FromObject(condition.Limit),
                ["AlarmType"] = condition.Type
            };
        }

        private static bool IsRecovered(JObject alarm)
        {
            return alarm["RecoverTime"] != null;
        }

        private static bool IsAcknowledged(JObject alarm)
        {
            return alarm["AckTime"] != null;
        }

        private void Publish(JObject alarm, string eventName)
        {
            var message = new JObject
            {
                ["ObjectPath"] = "Alarms",
                ["PropertyName"] = "AlarmItem",
                ["EventName"] = eventName,
                ["TimeStamp"] = DateTime.Now,
                ["Value"] = alarm.DeepClone()
            }.ToString(Formatting.None);
            foreach (var subscription in _subscriptions.Values.Where(s => s.Paths.Contains("Alarms")))
            {
                subscription.Queue(message);
            }
        }

        #endregion

        #region Recipes and users

        /// <summary>
        /// Writes the values of a recipe item to the variables of the recipe's elements.
        /// </summary>
        public bool LoadRecipeItem(string recipeName, string itemName)
        {
            var recipe = (_description["Recipes"] ?? new JArray()).OfType<JObject>().FirstOrDefault(r => (string)r["Name"] == recipeName);
            var item = recipe == null ? null : (recipe["Items"] ?? new JArray()).OfType<JObject>().FirstOrDefault(i => (string)i["Name"] == itemName);
            if (item == null)
            {
                return false;
            }

            foreach (JObject element in recipe["Elements"] ?? new JArray())
            {
                var value = item["RecipeValues"]?[(string)element["Name"]] as JValue;
                if (value != null)
                {
                    SetValue((string)element["VariablePath"], "Value", value.Value);
                }
            }

            return true;
        }

        /// <summary>
        /// The user of that name has that password.
        /// </summary>
        public bool CheckUser(string name, string password)
        {
            return (_description["Users"] ?? new JArray()).OfType<JObject>()
                .Any(u => (string)u["Name"] == name && (string)u["Password"] == password);
        }

        #endregion

        /// <summary>
        /// The tree of a root ("Var" or "Alarm"): its objects as leaves, its groups as child pages.
        /// </summary>
        public PropertyTree GetTree(string root)
        {
            lock (_sync)
            {
                var tree = new PropertyTree { Name = root, Path = root };
                foreach (var item in _objects.Where(o => o.Path.StartsWith(root + ".", StringComparison.OrdinalIgnoreCase)))
                {
                    var rest = item.Path.Substring(root.Length + 1);
                    if (item.TypeName == "AlarmGroup")
                    {
                        tree.ChildPage.Add(new PropertyTree { Name = rest, Path = item.Path });
                    }
                    else if (!rest.Contains("."))
                    {
                        tree.Children.Add(rest);
                    }
                    else
                    {
                        var group = tree.ChildPage.FirstOrDefault(p => p.Name == rest.Substring(0, rest.IndexOf('.')));
                        group?.Children.Add(rest.Substring(rest.IndexOf('.') + 1));
                    }
                }

                return tree;
            }
        }

        /// <summary>
        /// The project's settings as the client reads them (ServerCmd.GetProjectInfo).
        /// </summary>
        public string GetProjectInfo()
        {
            return new JObject
            {
                ["Project"] = new JObject
                {
                    ["ProjectDirectory"] = FilesDirectory,
                    ["ProjectFile"] = Path.Combine(FilesDirectory, _description["ProjectName"] + ".dvproj"),
                    ["ProjectStartTime"] = _startTime,
                    ["Version"] = "1.0",
                    ["IsSynServerTime"] = false,
                    ["IsRunInbackground"] = true,
                    ["HmiConnRetry"] = 3,
                    ["HmiReconnectDelay"] = 1,
                    ["HmiReconnectDuration"] = 0
                },
                ["HMI"] = new JObject
                {
                    ["GraphicPages"] = new JObject(),
                    ["StartPages"] = new JObject()
                }
            }.ToString(Formatting.None);
        }

        /// <summary>
        /// The names of the report templates (.stl) in the files' ReportTemplates folder.
        /// </summary>
        public string[] GetReportTemplateNames()
        {
            var folder = Path.Combine(FilesDirectory, "ReportTemplates");
            return Directory.Exists(folder) ? Directory.GetFiles(folder, "*.stl").Select(Path.GetFileNameWithoutExtension).OrderBy(n => n).ToArray() : new string[0];
        }

        /// <summary>
        /// The face sign-in settings of the project description (FaceRecognition), as JSON.
        /// </summary>
        public string GetFaceRecognitionConfig()
        {
            return (_description["FaceRecognition"] ?? new JObject()).ToString(Formatting.None);
        }

        private void Add(string path, string typeName, JObject description, int uniqueIdentifier)
        {
            // ObjectPath comes first: the client's objects store each property under their path.
            var properties = new JObject { ["ObjectPath"] = path, ["UniqueIdentifier"] = uniqueIdentifier };
            foreach (var property in description.Properties().Where(p => p.Name != "TypeName"))
            {
                properties[property.Name] = property.Value.DeepClone();
            }

            var item = new ServerObject { Path = path, TypeName = typeName, Properties = properties };
            _objects.Add(item);
            _byPath[path] = item;
        }

        private static List<string> Group(List<TransferItemData> items, string typeName)
        {
            var item = items.FirstOrDefault(i => i.TypeName == typeName);
            if (item == null)
            {
                item = new TransferItemData { TypeName = typeName };
                items.Add(item);
            }

            return item.ObjectInfos;
        }

        private class ServerObject
        {
            public string Path;
            public string TypeName;
            public JObject Properties;
        }

        private class AlarmCondition
        {
            public AlarmCondition(int type, bool isActive, string content, object limit)
            {
                Type = type;
                IsActive = isActive;
                Content = content;
                Limit = limit;
            }

            public int Type { get; private set; }
            public bool IsActive { get; private set; }
            public string Content { get; private set; }
            public object Limit { get; private set; }
        }
    }

    /// <summary>
    /// The objects of one type that a GetObjects call found, as JSON texts.
    /// </summary>
    public class TransferItemData
    {
        public TransferItemData()
        {
            ObjectInfos = new List<string>();
        }

        public string TypeName { get; set; }

        public List<string> ObjectInfos { get; private set; }
    }

    /// <summary>
    /// A subscription: its paths, and the messages not yet read (for current values, the latest per
    /// property).
    /// </summary>
    public class Subscription
    {
        private readonly List<string> _pending = new List<string>();
        private readonly Dictionary<string, int> _pendingIndex = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);

        public Subscription(uint id, bool isCurrent)
        {
            Id = id;
            IsCurrent = isCurrent;
            Paths = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        }

        public uint Id { get; private set; }

        public bool IsCurrent { get; private set; }

        public HashSet<string> Paths { get; private set; }

        public void Changed(string path, string propertyName, object value)
        {
            var message = new Message(path, propertyName, new TransferObject<object> { Value = value }).ToString();
            var key = path + "|" + propertyName;
            int index;
            if (IsCurrent && _pendingIndex.TryGetValue(key, out index))
            {
                _pending[index] = message;
                return;
            }

            _pendingIndex[key] = _pending.Count;
            _pending.Add(message);
        }

        public void Queue(string message)
        {
            _pending.Add(message);
        }

        public string[] Drain()
        {
            var messages = _pending.ToArray();
            _pending.Clear();
            _pendingIndex.Clear();
            return messages;
        }
    }
}
