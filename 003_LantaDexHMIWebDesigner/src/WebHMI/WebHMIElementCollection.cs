/*
 * Keeps WebHMIElement objects in insertion order in a list, while a dictionary indexes them by
 * Name. Every adding path (Add, Insert and both index setters) refuses a null item, an empty name
 * or a name already present, which keeps the list and the dictionary in step. Removal drops the
 * name only when the list actually held the item. The non-generic IList entry points first pass
 * values through Cast, which turns a Json.NET JObject carrying a "KEY" type tag into the matching
 * concrete element class, so raw JSON objects can be added. Sort, Find and ForEach work on the
 * list alone.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LantaDex.HMI.WebDesigner.WebHMI
{
    public class WebHMIElementCollection : IList
    {
        /// <summary>
        /// Name lookup is case-insensitive under the invariant culture. "Pump1" and "PUMP1"
        /// therefore count as the same name, and adding the second one is refused as a duplicate.
        /// </summary>
        private readonly Dictionary<string, WebHMIElement> _collectionDictionary;
        /// <summary>
        /// Holds the order and serves enumeration, Count and positional access; each item added
        /// here is also keyed by its Name in the dictionary.
        /// </summary>
        private readonly List<WebHMIElement> _collectionList;
        public WebHMIElementCollection()
        {
            _collectionList = new List<WebHMIElement>();
            _collectionDictionary = new Dictionary<string, WebHMIElement>(StringComparer.InvariantCultureIgnoreCase);
        }
        /// <summary>
        /// Name lookup never throws for an unknown name and returns null instead; a null key,
        /// however, makes the dictionary throw ArgumentNullException.
        /// </summary>
        public WebHMIElement this[string key]
        {
            get
            {
                WebHMIElement element;
                _collectionDictionary.TryGetValue(key, out element);
                // The key was the element's Name at the time it was added; if that Name is now
                // null, the entry is treated as absent.
                if (element != null && element.Name == null)
                {
                    return null;
                }
                return element;
            }
        }
        public IEnumerator<WebHMIElement> GetEnumerator()
        {
            return _collectionList.GetEnumerator();
        }
        /// <summary>
        /// The whole array is cast to WebHMIElement[], so an array of any other element type throws
        /// InvalidCastException before anything is copied.
        /// </summary>
        public void CopyTo(Array array, int index)
        {
            _collectionList.CopyTo((WebHMIElement[])array, index);
        }
        public int Count
        {
            get { return _collectionList.Count; }
        }
        /// <summary>
        /// SyncRoot, IsSynchronized, IsReadOnly and IsFixedSize are never assigned in this class,
        /// so they report null and false.
        /// </summary>
        public object SyncRoot { get; private set;}
        public bool IsSynchronized { get; private set; }

        /// <summary>
        /// Returns the position the item landed at, which is the count before adding; with three
        /// items present, the new one gets index 3.
        /// </summary>
        public int Add(object value)
        {
            return AddHelper(Cast(value));
        }
        /// <summary>
        /// Cast throws on null, so Contains(null), IndexOf(null) and Remove(null) throw
        /// ArgumentNullException rather than returning false, -1 or doing nothing.
        /// </summary>
        public bool Contains(object value)
        {
            return _collectionList.Contains(Cast(value));
        }
        public void Clear()
        {
            _collectionList.Clear();
            _collectionDictionary.Clear();
        }
        public int IndexOf(object value)
        {
            return _collectionList.IndexOf(Cast(value));
        }
        /// <summary>
        /// Unlike the other object overloads, a null value is ignored silently here instead of
        /// throwing.
        /// </summary>
        public void Insert(int index, object value)
        {
            if (value == null)
                return;
            WebHMIElement item = Cast(value);
            // Hands off to the typed overload, which performs the name checks.
            Insert(index, item);
        }
        public void Remove(object value)
        {
            Remove(Cast(value));
        }
        /// <summary>
        /// An index at or past Count is ignored; a negative index reaches the list indexer, which
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        public void RemoveAt(int index)
        {
            if (index >= _collectionList.Count)
                return;
            // Going through Remove(WebHMIElement) drops the name from the dictionary as well as
            // from the list.
            Remove(_collectionList[index]);
        }
        object IList.this[int index]
        {
            get { return _collectionList[index]; }
            set { SetHelper(index, Cast(value)); }
        }
        public bool IsReadOnly { get; private set; }
        public bool IsFixedSize { get; private set; }

        /// <summary>
        /// The dictionary entry is removed only when the list actually contained the item, and it
        /// is removed by the item's current Name.
        /// </summary>
        public void Remove(WebHMIElement item)
        {
            if (_collectionList.Remove(item))
                _collectionDictionary.Remove(item.Name);
        }
        public void Add(WebHMIElement item)
        {
            AddHelper(item);
        }
        public bool Contains(WebHMIElement item)
        {
            return _collectionList.Contains(item);
        }
        public void CopyTo(WebHMIElement[] array, int arrayIndex)
        {
            _collectionList.CopyTo(array, arrayIndex);
        }
        public int IndexOf(WebHMIElement item)
        {
            return _collectionList.IndexOf(item);
        }
        /// <summary>
        /// Validation runs before the list is touched, so a refused item leaves both stores
        /// unchanged. An index outside 0..Count makes the list throw before the dictionary is
        /// updated.
        /// </summary>
        public void Insert(int index, WebHMIElement item)
        {
            if (item == null)
                throw new ArgumentNullException("item");
            if (string.IsNullOrEmpty(item.Name) || _collectionDictionary.ContainsKey(item.Name))
            {
                throw new Exception("name is null or name already exists");
            }
            _collectionList.Insert(index, item);
            AddItemToDictionary(item);
        }
        /// <summary>
        /// The getter throws ArgumentOutOfRangeException for a bad index; the setter replaces the
        /// item through SetHelper with the same name rules.
        /// </summary>
        public WebHMIElement this[int index]
        {
            get { return _collectionList[index]; }
            set { SetHelper(index, value); }
        }
        /// <summary>
        /// A JObject with a "KEY" property is turned back into JSON text with ToString and then
        /// deserialized into the class named by that tag; for example, KEY "LantaDex.WebHMI.Rect"
        /// yields a WebRect. Any other value is cast directly and throws InvalidCastException if it
        /// is not a WebHMIElement.
        /// </summary>
        private WebHMIElement Cast(object value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }
            JObject jobj = value as JObject;
            // A JObject without a "KEY" property skips the switch and falls to the direct cast at
            // the end.
            if (jobj != null && jobj.ContainsKey("KEY"))
            {
                // The tag must match exactly, including case. Each case returns its concrete type
                // as WebHMIElement, so every type listed must derive from it.
                switch (jobj["KEY"].ToString())
                {
                    case "LantaDex.WebHMI.Line":
                        WebLine line2 = JsonConvert.DeserializeObject<WebLine>(value.ToString());
                        return line2;

                    case "LantaDex.WebHMI.Rect":
                        WebRect rect2 = JsonConvert.DeserializeObject<WebRect>(value.ToString());
                        return rect2;

                    case "LantaDex.WebHMI.RoundRectangle":
                        WebRoundRectangle rr2 = JsonConvert.DeserializeObject<WebRoundRectangle>(value.ToString());
                        return rr2;

                    case "LantaDex.WebHMI.Ellipse":
                        WebEllipse ellipse2 = JsonConvert.DeserializeObject<WebEllipse>(value.ToString());
                        return ellipse2;

                    case "LantaDex.WebHMI.PolyLine":
                        WebPolyLine polyline2 = JsonConvert.DeserializeObject<WebPolyLine>(value.ToString());
                        return polyline2;
                    case "LantaDex.WebHMI.Polygon":
                        WebPolygon polygon2 = JsonConvert.DeserializeObject<WebPolygon>(value.ToString());
                        return polygon2;
                    case "LantaDex.WebHMI.BezierCurve":
                        WebBezierCurve bzliercurve2 = JsonConvert.DeserializeObject<WebBezierCurve>(value.ToString());
                        return bzliercurve2;
                    case "LantaDex.WebHMI.ClosedCurve":
                        WebClosedCurve closedcurve2 = JsonConvert.DeserializeObject<WebClosedCurve>(value.ToString());
                        return closedcurve2;
                    case "LantaDex.WebHMI.Arc":
                        WebArc arc2 = JsonConvert.DeserializeObject<WebArc>(value.ToString());
                        return arc2;

                    case "LantaDex.WebHMI.Pie":
                        WebPie pie2 = JsonConvert.DeserializeObject<WebPie>(value.ToString());
                        return pie2;

                    case "LantaDex.WebHMI.Arch":
                        WebArch Arch2 = JsonConvert.DeserializeObject<WebArch>(value.ToString());
                        return Arch2;
                    case "LantaDex.WebHMI.Pipe":
                        WebPipe Pipe2 = JsonConvert.DeserializeObject<WebPipe>(value.ToString());
                        return Pipe2;
                    case "LantaDex.WebHMI.Text":
                        WebText text2 = JsonConvert.DeserializeObject<WebText>(value.ToString());
                        return text2;

                    case "LantaDex.WebHMI.HMIGroup":
                        WebHMIGroup hmigroup2 = JsonConvert.DeserializeObject<WebHMIGroup>(value.ToString());
                        return hmigroup2;

                    case "LantaDex.WebHMI.Button":
                        WebButton button2 = JsonConvert.DeserializeObject<WebButton>(value.ToString());
                        return button2;
                    case "LantaDex.WebHMI.CheckBox":
                        WebCheckBox checkBox2 = JsonConvert.DeserializeObject<WebCheckBox>(value.ToString());
                        return  checkBox2;

                    case "LantaDex.WebHMI.ComboBox":
                        WebComboBox comboBox2 = JsonConvert.DeserializeObject<WebComboBox>(value.ToString());
                        return comboBox2;

                    case "LantaDex.WebHMI.Label":
                        WebLabel label2 = JsonConvert.DeserializeObject<WebLabel>(value.ToString());
                        return label2;

                    case "LantaDex.WebHMI.TextBox":
                        WebTextBox textbox2 = JsonConvert.DeserializeObject<WebTextBox>(value.ToString());
                        return textbox2;

                    case "LantaDex.WebHMI.Password":
                        WebPassword webpassword2 = JsonConvert.DeserializeObject<WebPassword>(value.ToString());
                        return webpassword2;

                    case "LantaDex.WebHMI.DateTimePicker":
                        WebDateTimePicker dateTimePicker2 = JsonConvert.DeserializeObject<WebDateTimePicker>(value.ToString());
                        return dateTimePicker2;

                    case "LantaDex.WebHMI.DatePicker":
                        WebDatePicker datePicker2 = JsonConvert.DeserializeObject<WebDatePicker>(value.ToString());
                        return datePicker2;
                    case "LantaDex.WebHMI.Image":
                        WebImage image2 = JsonConvert.DeserializeObject<WebImage>(value.ToString());
                        return image2;

                    case "LantaDex.WebHMI.NixieTube":
                        WebNixieTube nixietube2 = JsonConvert.DeserializeObject<WebNixieTube>(value.ToString());
                        return nixietube2;

                    case "LantaDex.WebHMI.Iframe":
                        WebIframe iframe2 = JsonConvert.DeserializeObject<WebIframe>(value.ToString());
                        return iframe2;
                    case "LantaDex.WebHMI.PieChart":
                        WebPieChart piechart2 = JsonConvert.DeserializeObject<WebPieChart>(value.ToString());
                        return piechart2;
                    // The tag says CircularGauge, while the class it maps to is named
                    // WebCircleGauge.
                    case "LantaDex.WebHMI.CircularGauge":
                        WebCircleGauge circlegauge = JsonConvert.DeserializeObject<WebCircleGauge>(value.ToString());
                        return circlegauge;
                    case "LantaDex.WebHMI.AlarmWindow":
                        WebAlarmWindow alarmwindow = JsonConvert.DeserializeObject<WebAlarmWindow>(value.ToString());
                        return alarmwindow;
                    case "LantaDex.WebHMI.Report":
                        WebReport webreport = JsonConvert.DeserializeObject<WebReport>(value.ToString());
                        return webreport;
                    case "LantaDex.WebHMI.TrendChart":
                        WebTrendChart webTrend = JsonConvert.DeserializeObject<WebTrendChart>(value.ToString());
                        return webTrend;
                    case "LantaDex.WebHMI.ColumnChart":
                        WebColumnChart webcolumn = JsonConvert.DeserializeObject<WebColumnChart>(value.ToString());
                        return webcolumn;
                    case "LantaDex.WebHMI.XYChart":
                        WebXYChart webxyc = JsonConvert.DeserializeObject<WebXYChart>(value.ToString());
                        return webxyc;
                    case "LantaDex.WebHMI.CustomChart":
                        WebCustomChart custom = JsonConvert.DeserializeObject<WebCustomChart>(value.ToString());
                        return custom; 
                    // An unrecognized tag returns value as WebHMIElement, which is null unless the
                    // object is itself a WebHMIElement. Add, Insert and the setters then throw
                    // ArgumentNullException, while Contains and IndexOf report the item as not
                    // found.
                    default:
                        return value as WebHMIElement;
                }
            }
            return (WebHMIElement)value;
        }
        /// <summary>
        /// The new item may reuse the old item's name but may not take a name held by any other
        /// element. Replacing "A" at index 0 with a new element named "a" passes, because the
        /// case-insensitive lookup finds the old item itself.
        /// </summary>
        private void SetHelper(int index, WebHMIElement item)
        {
            if (item == null)
                throw new ArgumentNullException("item");
            // Reading the old item first means a bad index throws here, before either store
            // changes.
            WebHMIElement old = _collectionList[index];
            WebHMIElement existing;
            if (string.IsNullOrEmpty(item.Name) || (_collectionDictionary.TryGetValue(item.Name, out existing) && existing != old))
            {
                throw new Exception("name is null or name already exists");
            }
            _collectionList[index] = item;
            // The old key is removed before the new one is added, so a same-name replacement does
            // not trip the duplicate-key error in AddItemToDictionary.
            if (old.Name != null)
                _collectionDictionary.Remove(old.Name);
            AddItemToDictionary(item);
        }
        /// <summary>
        /// Shared validation and append step for both Add overloads; it returns the new item's
        /// position.
        /// </summary>
        private int AddHelper(WebHMIElement item)
        {
            if (item == null)
                throw new ArgumentNullException("item");
            if (string.IsNullOrEmpty(item.Name) || _collectionDictionary.ContainsKey(item.Name))
            {
                throw new Exception("name is null or name already exists");
            }
            int result = _collectionList.Count;
            _collectionList.Add(item);
            AddItemToDictionary(item);
            return result;
        }
        /// <summary>
        /// Dictionary.Add throws on a duplicate key, which is why every caller checks the name
        /// first.
        /// </summary>
        private void AddItemToDictionary(WebHMIElement item)
        {
            _collectionDictionary.Add(item.Name, item);
        }
        /// <summary>
        /// Only the list is reordered. Name lookups are unaffected, but indexes obtained earlier
        /// may now point at different items.
        /// </summary>
        public void Sort(Comparison<WebHMIElement> comparison)
        {
            _collectionList.Sort(comparison);
        }
        /// <summary>
        /// Returns the first match in list order, or null when nothing matches.
        /// </summary>
        public WebHMIElement Find(Predicate<WebHMIElement> match)
        {
            return _collectionList.Find(match);
        }
        /// <summary>
        /// The action runs directly over the internal list, in list order.
        /// </summary>
        public void ForEach(Action<WebHMIElement> action)
        {
            _collectionList.ForEach(action);
        }
        /// <summary>
        /// Non-generic enumeration that walks the same list, in the same order, as the generic
        /// GetEnumerator.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return _collectionList.GetEnumerator();
        }
    }
}
