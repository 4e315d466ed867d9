/*
 * Rewrites the script text of animation, event or expression-table entries inside a web window's
 * JSON control tree, and records each rewritten entry in a list the caller passes in. The public
 * Replace starts a recursive walk with an empty path. Each level appends the control's name to a
 * dotted path and descends only into the child named by the next segment of the model's
 * ParentAbsolutePath. When the path equals that target, the parent model's display type (web
 * window or control) and the model's own display type decide which JSON array is edited. Edits go
 * into deep clones or freshly parsed tokens that are then written back into the control's
 * properties, so the caller's token is changed in place. AddNewWebReplacedData keeps one record
 * per path, property type and identity, and overwrites the data of a repeat.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DIAView.Common.CrossReferenceModel.Model;
using DVStudio.WindowSearchAndReplace.Helper;
using DVStudio.WindowSearchAndReplace.Interface.WebWindow.Replace;
using Newtonsoft.Json.Linq;
using LantaDex.HMI.Core.Common;
namespace DVStudio.WindowSearchAndReplace.Implement.WebWindow.Replace
{
    public class WebAnimationAndEventReplaceImplement : IWebWindowVariableReplaceBase
    {
        /// <summary>
        /// Supplies the attribute names and type labels that every lookup and comparison in this
        /// class uses. It is created once per instance in the constructor.
        /// </summary>
        private WebControlProperty controlProperties;
        public WebAnimationAndEventReplaceImplement()
        {
            controlProperties = new WebControlProperty();
        }

        /// <summary>
        /// Returns true when the walk finishes and false when any exception is raised along it; the
        /// exception is logged. Edits already made to jToken and replacedData before a throw stay
        /// in place, because the walk mutates them directly. The recursive call's return value is
        /// not needed here for the same reason.
        /// </summary>
        public bool Replace(CrossRefModel crossRefModel, JToken jToken, ref List<WebReplacedData> replacedData)
        {
            try
            {
                Replace(crossRefModel, string.Empty, jToken, ref replacedData);
                return true;
            }
            catch(Exception ex)
            {
                CoreLogger.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Handles one level of the control tree. namePath is the dotted path of names above this
        /// token and is empty at the root. The method returns the same jToken it was given, after
        /// any edits, so the parent level can store it in its cloned children array.
        /// </summary>
        private JToken Replace(CrossRefModel crossRefModel, string namePath, JToken jToken, ref List<WebReplacedData> replacedData)
        {
            var windowUrl = crossRefModel.ModelInfo.ParentAbsolutePath;
            var name = SearchAndReplaceHelper.GetJSAttributeValue(jToken, controlProperties.name);
            var children = SearchAndReplaceHelper.GetJSAttributeValue(jToken, controlProperties.children);
            // A token without a name adds no segment to the path, so its children are matched at
            // the same depth as the token itself.
            if (!string.IsNullOrEmpty(name))
            {
                if (string.IsNullOrEmpty(namePath))
                {
                    namePath = name;
                }
                else
                {
                    namePath = namePath + "." + name;
                }
            }
            // The segment counts decide between descending and editing. For a target
            // "Main.Panel1.Button2" (3 segments), namePath "Main" (1 segment) descends, and
            // namePath "Main.Panel1.Button2" edits here. An empty namePath still splits into one
            // segment, so an unnamed root counts as depth 1. A path of equal depth that differs,
            // or a deeper path, falls through and jToken is returned unchanged.
            if (windowUrl.Split('.').Length > namePath.Split('.').Length)
            {
                if (!string.IsNullOrEmpty(children))
                {
                    JToken controlToken = SearchAndReplaceHelper.DeserializeJSON(children);
                    // Edits go into this clone while the loop enumerates the original, so
                    // replacing an element does not disturb the enumeration.
                    JToken newControlToken = controlToken.DeepClone();
                    if (controlToken.Type == JTokenType.Array)
                    {
                        // The segment right after the current depth names the child to follow.
                        // With namePath "Main" (1 segment) and target "Main.Panel1.Button2",
                        // nextName is "Panel1".
                        string nextName = windowUrl.Split('.')[namePath.Split('.').Length];
                        int index = 0;
                        foreach (JToken childJToken in controlToken)
                        {
                            string childName = SearchAndReplaceHelper.GetJSAttributeValue(childJToken, controlProperties.name);
                            // Only the first child with that name is followed; the other children
                            // keep their cloned content.
                            if (!string.IsNullOrEmpty(childName) && string.Equals(childName, nextName))
                            {
                                var newJToken = Replace(crossRefModel, namePath, childJToken, ref replacedData);
                                newControlToken[index] = newJToken;
                                break;
                            }
                            index++;
                        }
                        // The clone is written back even when no child matched; in that case it
                        // holds the same content as before.
                        jToken[controlProperties.children] = newControlToken;
                    }
                    else if (controlToken.Type == JTokenType.Object)
                    {

                    }
                }
            }else if ((windowUrl.Split('.').Length == namePath.Split('.').Length) && string.Equals(windowUrl, namePath))
            {
                // At the target control, the parent model's display type tells whether the
                // reference sits at window level or on a control. Any other parent type, or a
                // model type not handled below, returns jToken unchanged.
                if (crossRefModel.Parent.ModelInfo.TypeInfo.DisplayType== controlProperties.webWindow)
                {
                    // Window-level animation reference: DisplayName must equal the function name
                    // of one item inside an animation entry's items array.
                    if (crossRefModel.ModelInfo.TypeInfo.DisplayType == controlProperties.items &&
                        crossRefModel.ModelInfo.TypeInfo.CrossRefType == CrossRefType.Animation)
                    {
                        var animations = SearchAndReplaceHelper.GetJSAttributeValue(jToken, controlProperties.animations);
                        if (!string.IsNullOrEmpty(animations))
                        {
                            JToken animationsToken = SearchAndReplaceHelper.DeserializeJSON(animations);
                            JToken newAnimationsToken = animationsToken.DeepClone();
                            int index = 0;
                            foreach (JToken jToken1 in animationsToken)
                            {
                                // items is parsed again for each entry. The text after the last
                                // '@' in the model's name is read as the item index, so a name
                                // like "x@2" selects the third item. A non-numeric suffix makes
                                // Convert.ToInt32 throw, and the public Replace then returns
                                // false.
                                var items = SearchAndReplaceHelper.GetJSAttributeValue(jToken1, controlProperties.items);
                                // The entry is the one whose item at the model's index has the
                                // model's function name.
                                if (!string.IsNullOrEmpty(items) &&
                                    string.Equals(SearchAndReplaceHelper.GetJSAttributeValue(SearchAndReplaceHelper.DeserializeJSON(items)
                                        .ElementAtOrDefault(Convert.ToInt32(crossRefModel.Name.Split('@').LastOrDefault())), controlProperties.functionName),
                                        crossRefModel.ModelInfo.TypeInfo.DisplayName))
                                {
                                    var currentIndex = Convert.ToInt32(crossRefModel.Name.Split('@').LastOrDefault());
                                    // The items array is parsed afresh, so tokens is a separate
                                    // copy that is edited and then stored into the clone.
                                    JToken tokens = SearchAndReplaceHelper.DeserializeJSON(items);
                                    JToken itemToken = tokens[currentIndex];
                                    string currentScript = SearchAndReplaceHelper.GetJSAttributeValue(itemToken, controlProperties.jsScript);
                                    string currentVbscript = SearchAndReplaceHelper.GetJSAttributeValue(itemToken, controlProperties.vbScript);
                                    // The new text goes into the VB field as it is. The JS field
                                    // gets whatever VbsToJs derives from the old JS script, the
                                    // old VB script and the new text.
                                    var chineseScript = SearchAndReplaceHelper.VbsToJs(currentScript, currentVbscript, crossRefModel.ModelInfo.Text);

                                    SearchAndReplaceHelper.SetJSAttributeValue(ref itemToken, controlProperties.vbScript, crossRefModel.ModelInfo.Text);
                                    SearchAndReplaceHelper.SetJSAttributeValue(ref itemToken, controlProperties.jsScript, chineseScript);

                                    tokens[currentIndex] = itemToken;
                                    // This is stored into the clone's entry, so the original
                                    // animations array stays unchanged until the write-back after
                                    // the loop.
                                    newAnimationsToken[index][controlProperties.items] = tokens;
                                    // Identify is the entry's type. Two edits at the same path on
                                    // entries of the same type therefore share one record, and the
                                    // later data replaces the earlier.
                                    WebReplacedData newGraphicsData = new WebReplacedData()
                                    {
                                        Data = newAnimationsToken[index],
                                        Identify = SearchAndReplaceHelper.GetJSAttributeValue(newAnimationsToken[index], controlProperties.type),
                                        Path = crossRefModel.ModelInfo.ParentAbsolutePath,
                                        PropertyType = controlProperties.animations
                                    };
                                    AddNewWebReplacedData(newGraphicsData, ref replacedData);
                                    // Only the first entry whose item matches is changed,
                                    // whatever its type.
                                    break;
                                }
                                index++;
                            }
                            // Replaces the control's animations value with the clone, whether or
                            // not an entry matched.
                            jToken[controlProperties.animations] = newAnimationsToken;
                        }
                        return jToken;
                    }
                    // Mirrors the animation branch on the events array, with the same '@' index
                    // rule, the same first-match break and one record per path, events and entry
                    // type.
                    if (crossRefModel.ModelInfo.TypeInfo.DisplayType == controlProperties.items &&
                        crossRefModel.ModelInfo.TypeInfo.CrossRefType == CrossRefType.Event)
                    {
                        var events = SearchAndReplaceHelper.GetJSAttributeValue(jToken, controlProperties.events);
                        if (!string.IsNullOrEmpty(events))
                        {
                            JToken eventsToken = SearchAndReplaceHelper.DeserializeJSON(events);
                            JToken newEventsToken = eventsToken.DeepClone();
                            int index = 0;
                            foreach (JToken jToken1 in eventsToken)
                            {
                                var items = SearchAndReplaceHelper.GetJSAttributeValue(jToken1, controlProperties.items);
                                // The entry is the one whose item at the model's index has the
                                // model's function name.
                                if (!string.IsNullOrEmpty(items) &&
                                    string.Equals(SearchAndReplaceHelper.GetJSAttributeValue(SearchAndReplaceHelper.DeserializeJSON(items)
                                        .ElementAtOrDefault(Convert.ToInt32(crossRefModel.Name.Split('@').LastOrDefault())), controlProperties.functionName),
                                        crossRefModel.ModelInfo.TypeInfo.DisplayName))
                                {
                                    // This is the same index that the match test above already
                                    // converted, so a bad suffix has failed before this line is
                                    // reached.
                                    var currentIndex = Convert.ToInt32(crossRefModel.Name.Split('@').LastOrDefault());
                                    JToken tokens = SearchAndReplaceHelper.DeserializeJSON(items);
                                    JToken itemToken = tokens[currentIndex];
                                    string currentScript = SearchAndReplaceHelper.GetJSAttributeValue(itemToken, controlProperties.jsScript);
                                    string currentVbscript = SearchAndReplaceHelper.GetJSAttributeValue(itemToken, controlProperties.vbScript);
                                    var chineseScript = SearchAndReplaceHelper.VbsToJs(currentScript, currentVbscript, crossRefModel.ModelInfo.Text);

                                    SearchAndReplaceHelper.SetJSAttributeValue(ref itemToken, controlProperties.vbScript, crossRefModel.ModelInfo.Text);
                                    SearchAndReplaceHelper.SetJSAttributeValue(ref itemToken, controlProperties.jsScript, chineseScript);

                                    tokens[currentIndex] = itemToken;
                                    newEventsToken[index][controlProperties.items] = tokens;
                                    WebReplacedData newGraphicsData = new WebReplacedData()
                                    {
                                        Data = newEventsToken[index],
                                        Identify = SearchAndReplaceHelper.GetJSAttributeValue(newEventsToken[index], controlProperties.type),
                                        Path = crossRefModel.ModelInfo.ParentAbsolutePath,
                                        PropertyType = controlProperties.events
                                    };
                                    AddNewWebReplacedData(newGraphicsData, ref replacedData);
                                    break;
                                }
                                index++;
                            }
                            // Replaces the control's events value with the clone, whether or not
                            // an entry matched.
                            jToken[controlProperties.events] = newEventsToken;
                        }
                        return jToken;
                    }
                }
                else if (crossRefModel.Parent.ModelInfo.TypeInfo.DisplayType==controlProperties.control)
                {
                    // Control-level animation: entries are matched by their type against
                    // DisplayName, and the expression fields are rewritten rather than the script
                    // fields.
                    if (crossRefModel.ModelInfo.TypeInfo.DisplayType==controlProperties.animations)
                    {
                        var animations = SearchAndReplaceHelper.GetJSAttributeValue(jToken, controlProperties.animations);
                        if (!string.IsNullOrEmpty(animations))
                        {
                            JToken animationsToken = SearchAndReplaceHelper.DeserializeJSON(animations);
                            JToken newAnimationsToken = animationsToken.DeepClone();
                            // Only an array is edited. Any other JSON shape leaves the control's
                            // animations as they were, with no write-back.
                            if (animationsToken.Type== JTokenType.Array)
                            {
                                int index = 0;
                                foreach (JToken jToken1 in animationsToken)
                                {
                                    var type = SearchAndReplaceHelper.GetJSAttributeValue(jToken1, controlProperties.type);
                                    if (string.Equals(type, crossRefModel.ModelInfo.TypeInfo.DisplayName))
                                    {
                                        string currentScript = SearchAndReplaceHelper.GetJSAttributeValue(jToken1, controlProperties.jsExpression);
                                        var currentVbscript = SearchAndReplaceHelper.GetJSAttributeValue(jToken1, controlProperties.vbExpression);

                                        var chineseScript = SearchAndReplaceHelper.VbsToJs(currentScript, currentVbscript, crossRefModel.ModelInfo.Text);
                                        // The edit goes into a clone of the entry, which then
                                        // replaces the entry's slot in the cloned array.
                                        JToken newJToken = jToken1.DeepClone();
                                        SearchAndReplaceHelper.SetJSAttributeValue(ref newJToken, controlProperties.vbExpression, crossRefModel.ModelInfo.Text);
                                        SearchAndReplaceHelper.SetJSAttributeValue(ref newJToken, controlProperties.jsExpression, chineseScript);
                                        newAnimationsToken[index] = newJToken;
                                        // Identify and PropertyType come from the model, not from
                                        // the JSON. A repeated edit for the same path and type
                                        // therefore overwrites the earlier record.
                                        WebReplacedData newGraphicsData = new WebReplacedData()
                                        {
                                            Data = newJToken,
                                            Identify = crossRefModel.ModelInfo.TypeInfo.DisplayName,
                                            Path = crossRefModel.ModelInfo.ParentAbsolutePath,
                                            PropertyType = crossRefModel.ModelInfo.TypeInfo.DisplayType
                                        };
                                        AddNewWebReplacedData(newGraphicsData, ref replacedData);
                                        // Only the first entry of that type is rewritten.
                                        break;
                                    }
                                    index++;
                                }
                                jToken[controlProperties.animations] = newAnimationsToken;
                            }
                        }
                        return jToken;
                    }
                    // Works like the control animation branch, but on the events array and the
                    // script fields instead of the expression fields.
                    if (crossRefModel.ModelInfo.TypeInfo.DisplayType == controlProperties.events)
                    {
                        var events = SearchAndReplaceHelper.GetJSAttributeValue(jToken, controlProperties.events);
                        if (!string.IsNullOrEmpty(events))
                        {
                            JToken eventsToken = SearchAndReplaceHelper.DeserializeJSON(events);
                            JToken newEventsToken = eventsToken.DeepClone();
                            if (eventsToken.Type == JTokenType.Array)
                            {
                                int index = 0;
                                foreach (JToken jToken1 in eventsToken)
                                {
                                    var type = SearchAndReplaceHelper.GetJSAttributeValue(jToken1, controlProperties.type);
                                    if (string.Equals(type, crossRefModel.ModelInfo.TypeInfo.DisplayName))
                                    {
                                        var currentScript = SearchAndReplaceHelper.GetJSAttributeValue(jToken1, controlProperties.jsScript);
                                        var currentVbscript = SearchAndReplaceHelper.GetJSAttributeValue(jToken1, controlProperties.vbScript);
                                        var chineseScript = SearchAndReplaceHelper.VbsToJs(currentScript, currentVbscript, crossRefModel.ModelInfo.Text);
                                        JToken newJToken = jToken1.DeepClone();
                                        SearchAndReplaceHelper.SetJSAttributeValue(ref newJToken, controlProperties.vbScript, crossRefModel.ModelInfo.Text);
                                        SearchAndReplaceHelper.SetJSAttributeValue(ref newJToken, controlProperties.jsScript, chineseScript);
                                        newEventsToken[index] = newJToken;

                                        WebReplacedData newGraphicsData = new WebReplacedData()
                                        {
                                            Data = newJToken,
                                            Identify = crossRefModel.ModelInfo.TypeInfo.DisplayName,
                                            Path = crossRefModel.ModelInfo.ParentAbsolutePath,
                                            PropertyType = crossRefModel.ModelInfo.TypeInfo.DisplayType
                                        };
                                        AddNewWebReplacedData(newGraphicsData, ref replacedData);
                                        break;
                                    }
                                    index++;
                                }
                                jToken[controlProperties.events] = newEventsToken;
                            }
                        }
                        return jToken;
                    }

                    // The model's name carries two keys. For a name "A@B", entries of type "A" are
                    // looked up in the control property "B". Each child model is one row of the
                    // entry's expression table; the text after the last '@' in the child's name
                    // gives the row index.
                    if (crossRefModel.ModelInfo.TypeInfo.DisplayType == controlProperties.expressionTable)
                    {
                        string[] names = crossRefModel.Name.Split('@');
                        var animations = SearchAndReplaceHelper.GetJSAttributeValue(jToken, names.LastOrDefault());
                        if (!string.IsNullOrEmpty(animations))
                        {
                            JToken animationsToken = SearchAndReplaceHelper.DeserializeJSON(animations);
                            // No clone is made here. Edits go straight into the parsed array,
                            // which is written back as a whole after the loop.
                            if (animationsToken.Type == JTokenType.Array)
                            {
                                int index = 0;
                                foreach (JToken jToken1 in animationsToken)
                                {
                                    var type = SearchAndReplaceHelper.GetJSAttributeValue(jToken1, controlProperties.type);
                                    var value = SearchAndReplaceHelper.GetJSAttributeValue(jToken1, controlProperties.expressionTable);
                                    // Unlike the branches above there is no break, so every entry
                                    // with the matching type and a non-empty table is rewritten.
                                    if (!string.IsNullOrEmpty(value) && string.Equals(type, names.FirstOrDefault()))
                                    {

                                        JToken expressionToken = SearchAndReplaceHelper.DeserializeJSON(value);
                                        if (expressionToken.Type == JTokenType.Array)
                                        {
                                            foreach (var signalModel in crossRefModel.Children)
                                            {
                                                // Rows are addressed by index, not searched. An
                                                // index past the end of the table makes the indexer
                                                // throw, and the public Replace then returns false.
                                                int currentIndex = Convert.ToInt32(signalModel.Name.Split('@').LastOrDefault());
                                                // The child's DisplayType names the field in the row
                                                // that holds the expression as JSON text. The row is
                                                // skipped when that field is empty.
                                                var signalToken = SearchAndReplaceHelper.GetJSAttributeValue(expressionToken[currentIndex], signalModel.ModelInfo.TypeInfo.DisplayType);
                                                if (!string.IsNullOrEmpty(signalToken))
                                                {
                                                    JToken newToken = SearchAndReplaceHelper.DeserializeJSON(signalToken);
                                                    var script= SearchAndReplaceHelper.GetJSAttributeValue(newToken, "JSExpression");
                                                    var script1= SearchAndReplaceHelper.GetJSAttributeValue(newToken, controlProperties.vbExpression);
                                                    string chineseScript= SearchAndReplaceHelper.VbsToJs(script, script1, signalModel.ModelInfo.Text);
                                                    JToken newJToken = newToken;
                                                    SearchAndReplaceHelper.SetJSAttributeValue(ref newJToken, controlProperties.vbExpression, signalModel.ModelInfo.Text);
                                                    SearchAndReplaceHelper.SetJSAttributeValue(ref newJToken, "JSExpression", chineseScript);
                                                    // The edited object is serialized back, so the row
                                                    // field keeps holding JSON text, as it did when it
                                                    // was read.
                                                    expressionToken[currentIndex][signalModel.ModelInfo.TypeInfo.DisplayType] = SearchAndReplaceHelper.SerializeJSON(newJToken);
                                                }
                                            }
                                            // One record is added per matching entry, after all
                                            // its rows are processed. Identify is the part of the
                                            // model's name before the first '@', and PropertyType
                                            // is the part after the last '@'.
                                            WebReplacedData newGraphicsData = new WebReplacedData()
                                            {
                                                Data = animationsToken[index],
                                                Identify = names.FirstOrDefault(),
                                                Path = crossRefModel.ModelInfo.ParentAbsolutePath,
                                                PropertyType = names.LastOrDefault()
                                            };
                                            AddNewWebReplacedData(newGraphicsData, ref replacedData);
                                        }
                                        // Runs even when the table is not an array, storing the
                                        // parsed token back under the same key.
                                        animationsToken[index][controlProperties.expressionTable] = expressionToken;
                                    }
                                    index++;
                                }
                                jToken[names.LastOrDefault()] = animationsToken;
                            }
                        }
                        return jToken;
                    }
                }
            }
            return jToken;
        }

        /// <summary>
        /// Merges a record into replacedData, keyed on path, property type and identity. If a
        /// record with the same key exists, its Data is overwritten in place; otherwise the new
        /// record is appended. For example, two edits to one control's events of the same type
        /// leave a single record holding the later data.
        /// </summary>
        private void AddNewWebReplacedData(WebReplacedData newWebReplacedData, ref List<WebReplacedData> replacedData)
        {
            int index = 0;
            bool isExist = false;
            foreach (var element in replacedData)
            {
                // Matching uses exact equality, so an existing "Main.Panel10" does not match a
                // new "Main.Panel1".
                if(string.Equals(element.Path, newWebReplacedData.Path) &&
                    string.Equals(element.PropertyType, newWebReplacedData.PropertyType) &&
                    string.Equals(element.Identify, newWebReplacedData.Identify))
                {
                    isExist = true;
                    break;
                }
                index++;
            }
            if (isExist)
            {
                // Only the first record with that key is updated.
                replacedData[index].Data = newWebReplacedData.Data;
            }
            else
            {
                replacedData.Add(newWebReplacedData);
            }
        }
    }
}
