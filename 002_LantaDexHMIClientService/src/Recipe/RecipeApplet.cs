/*
 * Keeps a client-side copy of the recipe configuration and passes every recipe edit to the project
 * service. Start loads recipes, their elements and their items, builds a tree under RootGroup and
 * a path-keyed map, and registers both with the scripting interface; Stop drops them again. Most
 * reads are served from that local copy, while adds, removes, renames, saves and value writes go
 * through RPCInvoke under the RecipeCmd command name. Change notifications come from subscriptions
 * whose ids map to recipe names and from the per-id message queues of the RecipeProcessTask. Start
 * must run before any lookup, because the recipe map only exists between Start and Stop.
 */
#region

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LantaDex.HMI.ClientService.Helper;
using LantaDex.HMI.ClientService.Loggers;
using LantaDex.HMI.ClientService.Model;
using LantaDex.HMI.ClientService.ProjectServiceReference;
using LantaDex.HMI.ClientService.Resources;
using LantaDex.HMI.ClientService.Service;
using LantaDex.HMI.ClientService.Threads;
using LantaDex.HMI.ClientService.Variable;
using DIAView.Common;
using DIAView.Common.DataMember;
using DIAView.Common.Helpers;
using DIAView.Common.Interface;
using DIAView.Common.Log;
using DIAView.Common.Project;
using DIAView.Common.Report;
using DIAView.Common.Script;
using LantaDex.HMI.ClientService.Interface;
using DataColumn = System.Data.DataColumn;
using OperateResult = DIAView.Common.DataMember.OperateResult;
using Project = LantaDex.HMI.ClientService.Service.Project;

#endregion

namespace LantaDex.HMI.ClientService.Recipe
{
    public class RecipeApplet : IServiceApplet, IRecipeAction
    {
        #region Member Variables

        /// <summary>
        /// Lock object taken only by ReloadRecipe, so reloads run one at a time, but readers and
        /// the other methods do not wait on it.
        /// </summary>
        private readonly object RecipeIdObj = new object();
        /// <summary>
        /// Id of the most recent subscription made by AddRecipeSubscribe; Start resets it to 0.
        /// </summary>
        private int _id;
        /// <summary>
        /// Recipe names seen while loading, without duplicates. Names are only added here and are
        /// cleared only by Start. GetRecipeNameList hands out this same instance.
        /// </summary>
        private readonly List<string> _recipeNames = new List<string>();

        /// <summary>
        /// Subscription id to recipe name. FindRecipeChangeMessages and IsRecipeChanged ignore any
        /// id that is not a key here.
        /// </summary>
        private readonly Dictionary<int, string> _idNameDic = new Dictionary<int, string>();

        /// <summary>
        /// Backing field for RootGroup; null means the next access builds an empty group.
        /// </summary>
        private RecipeGroup _rootGroup;
        /// <summary>
        /// Scheme table per recipe name, fetched with GetRecipeScheme. Cell [0][0] holds the
        /// comma-separated item order and cell [0][1] the element order, which the insert helpers
        /// read.
        /// </summary>
        private ConcurrentDictionary<string, DataTable> _dts = new ConcurrentDictionary<string, DataTable>();
        /// <summary>
        /// Created by the first Start (or the first Start after Stop) and added to the
        /// DataQueueManager; its Items hold change-message queues per subscription id.
        /// </summary>
        private RecipeProcessTask _recipeTask;
        private RecipeCommand _recipeCommand;
        /// <summary>
        /// Recipes keyed by ObjectPath. Lookups in this class prepend "Recipe." to a plain recipe
        /// name to build the key.
        /// </summary>
        private ConcurrentDictionary<string, Recipe> _recipeMaps;
        /// <summary>
        /// Source of variable definitions; recipe elements bound to a known variable take its
        /// DataType.
        /// </summary>
        private VariableApplet _variableApplet;

        #endregion

        #region constructor

        /// <summary>
        /// Only stores the variable applet; no recipe data exists until Start is called.
        /// </summary>
        public RecipeApplet(VariableApplet variableApplet)
        {
            _variableApplet = variableApplet;
        }

        #endregion

        #region Public Properties

        public RecipeGroup RootGroup
        {
            // Lazily creates the group, so after Start or Stop reset the field, the next access
            // yields a fresh empty group.
            get { return _rootGroup ?? (_rootGroup = new RecipeGroup()); }
        }

        public RecipeCommand RecipeCommand
        {
            // Created on first use with this applet as its owner; the setter can swap in another
            // instance.
            get { return _recipeCommand ?? (_recipeCommand = new RecipeCommand(this)); }
            set { _recipeCommand = value; }
        }

        public ConcurrentDictionary<string, Recipe> RecipeMap
        {
            // Null before the first Start and after Stop.
            get { return _recipeMaps; }
        }

        #endregion



        #region Implementation of ServiceApplet

        /// <summary>
        /// Resets all cached state, reloads the configuration, makes sure the change-processing
        /// task exists, then exposes the data to scripts.
        /// </summary>
        public void Start()
        {
            _id = 0;
            _idNameDic.Clear();
            _recipeNames.Clear();
            _rootGroup = null;
            // New instances replace the old ones, so anyone still holding a previous RecipeMap
            // keeps the stale data.
            _recipeMaps = new ConcurrentDictionary<string, Recipe>();
            _dts = new ConcurrentDictionary<string, DataTable>();
            // Loading happens before registration so that RootGroup, created during loading, is
            // the instance handed to scripts.
            InitRecipeGroup();
            Project project = Project.GetInstance();
            // The task is created and queued only when the field is null, so calling Start
            // repeatedly without Stop does not register a second task.
            if (_recipeTask == null)
            {
                _recipeTask = new RecipeProcessTask(this);
                DataQueueManager.GetInstance().Add(_recipeTask);
            }

            // Project.GetInstance() was already dereferenced inside InitRecipeGroup, so this check
            // only guards the registration step.
            if (project != null)
            {
                // Scripts see the recipe tree as a property object named "Recipe" and the command
                // object as methods named "RecipeCmd", both under the "Recipe" category.
                project.UserProgramInterface.RegisterProgramerObject("Recipe", RootGroup, ScriptType.Property, "Recipe", true);
                project.UserProgramInterface.RegisterProgramerObject("RecipeCmd", RecipeCommand, ScriptType.Method, "Recipe", true);
            }
        }

        private void InitRecipeGroup()
        {
            // The pattern Recipe\.[\w\.]* asks for every object below Recipe. The service returns
            // them grouped into TransferItems by TypeName.
            var objs = Project.GetInstance().ProjectService.GetObjects(new List<string> { @"Recipe\.[\w\.]*" }, null);
            // When the service returns null, nothing is loaded and the tree stays empty.
            if (objs == null)
            {
                return;
            }

            InitRecipeContent(objs);
        }

        /// <summary>
        /// Runs three passes over the grouped objects: recipes, then elements, then items. The
        /// order is required because the element and item helpers index RootGroup.ChildRecipes and
        /// _dts by recipe name, and both are filled only by the first pass. ReloadRecipe reuses
        /// this method with a narrower object set.
        /// </summary>
        private void InitRecipeContent(TransferItem[] objs)
        {
            // 将 Recipe 配置加载到 RecipeMap中
            TransferItem recipes = objs.ToList().Find(w => w.TypeName == "Recipe");
            if (recipes != null)
            {
                foreach (var recipe in recipes.ObjectInfos)
                {
                    // Each ObjectInfos entry is a JSON string; entries that deserialize to null
                    // are skipped.
                    Recipe recipeObj = DataConvert.DeserializeJsonToObject<Recipe>(recipe);

                    if (recipeObj != null)
                    {
                        RootGroup.ChildRecipes.Add(recipeObj);
                        // TryAdd leaves an existing entry in place, so ReloadRecipe removes the
                        // old recipe first.
                        _recipeMaps.TryAdd(recipeObj.ObjectPath, recipeObj);

                        if (!_recipeNames.Contains(recipeObj.Name))
                        {
                            _recipeNames.Add(recipeObj.Name);
                        }

                        // One round trip per recipe to fetch its scheme table, which decides the
                        // ordering of elements and items later on.
                        object result =
                            Project.GetInstance()
                                .ProjectService.RPCInvoke(CommandName.RecipeCmd.ToString(), "GetRecipeScheme",
                                    new object[] { recipeObj.Name });
                        if (result != null)
                        {
                            // In both branches the newest scheme table is stored under the recipe
                            // name.
                            if (!_dts.ContainsKey(recipeObj.Name))
                            {
                               _dts.TryAdd(recipeObj.Name, (result as DataTableContainer).DataTable);
                            }
                            else
                            {
                                _dts[recipeObj.Name] = (result as DataTableContainer).DataTable;
                            }
                        }
                    }
                }
            }

            // 将 RecipeElement 配置加载到 RecipeMap中
            TransferItem elements = objs.ToList().Find(w => w.TypeName == "RecipeElement");
            if (elements != null)
            {
                foreach (var ele in elements.ObjectInfos)
                {
                    RecipeElement recipeEle = DataConvert.DeserializeJsonToObject<RecipeElement>(ele);
                    // The DataType comes from the bound variable only when VariablePath is set and
                    // present in VariableMaps; otherwise the deserialized value stays.
                    if (!string.IsNullOrEmpty(recipeEle.VariablePath) && _variableApplet.VariableMaps.ContainsKey(recipeEle.VariablePath))
                    {
                        // 给recipe配方元素赋值数据类型,配方元素类型从变量中获取
                        recipeEle.DataType = _variableApplet.VariableMaps[recipeEle.VariablePath].DataType;
                    }
                    AddElementtoGroup(recipeEle);
                }
            }

            // 将 RecipeItem 配置加载到 RecipeMap中
            TransferItem items = objs.ToList().Find(w => w.TypeName == "RecipeItem");
            if (items != null)
            {
                foreach (var it in items.ObjectInfos)
                {
                    RecipeItem recipeItem = DataConvert.DeserializeJsonToObject<RecipeItem>(it);
                    AddItemtoGroup(recipeItem);
                }
            }
        }

        /// <summary>
        /// Finds the owning recipe from the item path. For "Recipe.Mix.Step1", the text up to the
        /// last dot is "Recipe.Mix", and removing "Recipe." leaves "Mix". It then places the item
        /// according to the item order in the scheme table.
        /// </summary>
        private void AddItemtoGroup(RecipeItem item)
        {
            string recipeName = item.ObjectPath.Substring(0, item.ObjectPath.LastIndexOf(".", StringComparison.Ordinal))
                .Replace("Recipe.", "");
            int itemPos = 0;

            // Row 0, column 0 of the scheme is the item order, for example "Step1,Step2,Step3". An
            // empty or DBNull cell leaves the position at 0.
            if (_dts != null && _dts.ContainsKey(recipeName) && _dts[recipeName].Rows[0][0] != DBNull.Value &&
                !string.IsNullOrEmpty(_dts[recipeName].Rows[0][0].ToString()))
            {
                // In the example order, "Step2" gives index 1.
                itemPos = _dts[recipeName].Rows[0][0].ToString().Split(',').ToList().IndexOf(item.Name);
                // Names missing from the order get 0 and are therefore appended.
                if (itemPos < 0)
                {
                    itemPos = 0;
                }
            }

            // Index 0, and any index past the current last slot, appends; any other index inserts.
            // With the order "A,B,C" arriving as A, B, C: A has index 0 and is appended, B has 1 >
            // 0 (Count 1 minus 1) and is appended, C has 2 > 1 and is appended, giving A,B,C.
            if (itemPos == 0 || itemPos > RootGroup.ChildRecipes[recipeName].ChildRecipeItems.Count - 1)
            {
                RootGroup.ChildRecipes[recipeName].ChildRecipeItems.Add(item);
            }
            else
            {
                RootGroup.ChildRecipes[recipeName].ChildRecipeItems.Insert(itemPos, item);
            }
        }

        /// <summary>
        /// Same path-to-recipe derivation as AddItemtoGroup, but uses the element order in row 0,
        /// column 1 of the scheme.
        /// </summary>
        private void AddElementtoGroup(RecipeElement element)
        {
            string recipeName =
                element.ObjectPath.Substring(0, element.ObjectPath.LastIndexOf(".", StringComparison.Ordinal))
                    .Replace("Recipe.", "");
            int elementPos = 0;
            // When the cell is empty or DBNull, elementPos stays 0, which appends into an empty
            // collection and inserts at the front of a non-empty one.
            if (_dts != null && _dts.ContainsKey(recipeName) && _dts[recipeName].Rows[0][1] != DBNull.Value &&
                !string.IsNullOrEmpty(_dts[recipeName].Rows[0][1].ToString()))
            {
                elementPos = _dts[recipeName].Rows[0][1].ToString().Split(',').ToList().IndexOf(element.Name);
            }

            // Unlike items, a name missing from the order (-1) appends, while index 0 inserts at
            // the front once the collection holds anything. For an empty collection Count - 1 is
            // -1, so even 0 appends.
            if (elementPos < 0 || elementPos > RootGroup.ChildRecipes[recipeName].ChildRecipeElements.Count - 1)
            {
               RootGroup.ChildRecipes[recipeName].ChildRecipeElements.Add(element);
            }
            else
            {
                RootGroup.ChildRecipes[recipeName].ChildRecipeElements.Insert(elementPos, element);
            }
        }

        /// <summary>
        /// Replaces one recipe with a fresh copy from the service: it fetches the recipe object and
        /// everything below it, removes the old recipe from the tree, the map and the scheme cache,
        /// and loads the new objects through InitRecipeContent.
        /// </summary>
        public void ReloadRecipe(string recipeName)
        {
            
            lock (RecipeIdObj)
            {
                // The first pattern matches the recipe object itself, and the second matches its
                // elements and items, for example "Recipe.Mix" and "Recipe.Mix\.[\.\w]*".
                var result = Project.GetInstance().ProjectService.GetObjects(new List<string>
                {
                    @"Recipe." + recipeName,
                    @"Recipe." + recipeName + @"\.[\.\w]*"
                }, null);
                // Only recipes already in the tree are reloaded; an unknown name, or a null
                // service reply, leaves everything untouched.
                if (result == null || !RootGroup.ChildRecipes.ContainsName(recipeName))
                {
                    return;
                }

                var removedRecipe = RootGroup.ChildRecipes[recipeName];
                if (removedRecipe == null)
                {
                    return;
                }
                // All three caches are cleared before reloading, so that TryAdd in
                // InitRecipeContent inserts the new object and the scheme is fetched again.
                RootGroup.ChildRecipes.Remove(removedRecipe);
                Recipe recipeRemoved = null;
                _recipeMaps.TryRemove(removedRecipe.ObjectPath, out recipeRemoved);
                DataTable dtRemoved;
                _dts.TryRemove(removedRecipe.Name, out dtRemoved);
                // The name stays in _recipeNames, and the Contains check during loading keeps it
                // from being listed twice.
                InitRecipeContent(result);
            }
        }

        /// <summary>
        /// Drops the map, the tree and the task reference. _dts and _idNameDic keep their contents
        /// until the next Start. Map lookups need Start to run again.
        /// </summary>
        public void Stop()
        {
            _recipeMaps = null;
            _rootGroup = null;
            _recipeTask = null;
        }

        /// <summary>
        /// Only asks the server to create the recipe and does not touch the local tree. A null
        /// reply gives false, and a reply that is not a bool fails the cast, which is caught,
        /// logged and returned as false.
        /// </summary>
        public bool AddRecipe(string recipeName, string description)
        {
            try
            {
                object result =
                    Project.GetInstance()
                        .ProjectService.RPCInvoke(CommandName.RecipeCmd.ToString(), "AddRecipe",
                            new object[] { recipeName, description });
                return result != null && (bool)result;
            }
            catch (Exception ex)
            {
                ProxyLogger.Error(ex.Message + "\r\n" + ex.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Only sends the request; the local tree changes when the server's push arrives.
        /// </summary>
        public bool RemoveRecipe(string recipeName)
        {
            // Client 端的配方移除通过 Server 端推送来通知的
            try
            {
                object result =
                    Project.GetInstance()
                        .ProjectService.RPCInvoke(CommandName.RecipeCmd.ToString(), "RemoveRecipe",
                            new object[] { recipeName });
                return result != null && (bool)result;
            }
            catch (Exception ex)
            {
                ProxyLogger.Error(ex.Message + "\r\n" + ex.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Reads a value from the local copy. It returns null when the recipe or the item is
        /// missing; the element name indexes RecipeValues directly.
        /// </summary>
        public object GetRecipeItemValue(string recipeName, string recipeItemName, string recipeElementName)
        {
            Recipe recipeStored = GetRecipe(@"Recipe." + recipeName);
            if (recipeStored == null)
            {
                return null;
            }

            if (!recipeStored.ChildRecipeItems.ContainsName(recipeItemName))
            {
                return null;
            }

            return recipeStored.ChildRecipeItems[recipeItemName].RecipeValues[recipeElementName];
        }

        /// <summary>
        /// Returns the live internal list, so callers see later additions and can change it.
        /// </summary>
        public List<string> GetRecipeNameList()
        {
            return _recipeNames;
        }

        /// <summary>
        /// Returns null, not an empty list, when the recipe is unknown or has no items; otherwise
        /// item names in tree order.
        /// </summary>
        public List<string> GetRecipeItemList(string recipeName)
        {
            Recipe recipeStored = GetRecipe(@"Recipe." + recipeName);
            if (recipeStored == null || recipeStored.ChildRecipeItems == null ||
                recipeStored.ChildRecipeItems.Count == 0)
            {
                return null;
            }

            var items = new List<string>();

            recipeStored.ChildRecipeItems.ForEach(w => items.Add(w.Name));

            return items;
        }

        /// <summary>
        /// Same contract as GetRecipeItemList, but for element names.
        /// </summary>
        public List<string> GetRecipeElementList(string recipeName)
        {
            Recipe recipeStored = GetRecipe(@"Recipe." + recipeName);
            if (recipeStored == null || recipeStored.ChildRecipeElements == null ||
                recipeStored.ChildRecipeElements.Count == 0)
            {
                return null;
            }

            var items = new List<string>();

            recipeStored.ChildRecipeElements.ForEach(w => items.Add(w.Name));

            return items;
        }

        /// <summary>
        /// Returns the server's answer as text, or an empty string when the reply is null or the
        /// call throws.
        /// </summary>
        public string GetCurrentRecipeItem(string recipename)
        {
            try
            {
                object result =
                    Project.GetInstance()
                        .ProjectService.RPCInvoke(CommandName.RecipeCmd.ToString(), "GetCurrentRecipeItem",
                            new object[] { recipename });
                return result == null ? "" : result.ToString();
            }
            catch (Exception ex)
            {
                ProxyLogger.Error(ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// The key must be the full object path; the other methods here pass "Recipe." + name.
        /// </summary>
        public Recipe GetRecipe(string recipeName)
        {
            Recipe recipe;
            return _recipeMaps.TryGetValue(recipeName, out recipe) ? recipe : null;
        }

        /// <summary>
        /// Sends the request only; the local items get no value for the new element here.
        /// </summary>
        public bool AddRecipeElement(string recipeName, string recipeElementName, string description)
        {
            try
            {
                object result =
                    Project.GetInstance()
                        .ProjectService.RPCInvoke(CommandName.RecipeCmd.ToString(), "AddRecipeElement",
                            new object[] { recipeName, recipeElementName, description });
                return result != null && (bool)result;
            }
            catch (Exception ex)
            {
                ProxyLogger.Error(ex.Message + "\r\n" + ex.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Adds the new element's default values to the local items first, then asks the server.
        /// Values are matched to items by position and go in only when the number of defaults
        /// equals the number of items; for example, three items and three defaults give item i the
        /// value defaultValues[i]. The RecipeValues key used is the description argument.
        /// </summary>
        public bool AddRecipeElement(string recipeName, object[] defaultValues, string description, string varpath)
        {
            try
            {
                RecipeItemCollection recipeItemCollection = GetRecipe(@"Recipe." + recipeName).ChildRecipeItems;

                if (defaultValues != null)
                {
                    if (recipeItemCollection.Count == defaultValues.Length)
                    {
                        for (int i = 0; i < recipeItemCollection.Count; i++)
                        {
                            if (!recipeItemCollection[i].RecipeValues.ContainsKey(description))
                            {
                                recipeItemCollection[i].RecipeValues.Add(description, defaultValues[i]);
                            }
                        }
                    }
                }

                // The server receives the untouched defaultValues array along with the other
                // arguments.
                object result =
                    Project.GetInstance()
                        .ProjectService.RPCInvoke(CommandName.RecipeCmd.ToString(), "AddRecipeElement",
                            new object[] { recipeName, defaultValues, description, varpath });

                // Only a null reply removes the values added above; a false reply leaves them in
                // place.
                if (result == null)
                {
                    for (int i = 0; i < recipeItemCollection.Count; i++)
                    {
                        if (recipeItemCollection[i].RecipeValues.ContainsKey(description))
                        {
                            recipeItemCollection[i].RecipeValues.Remove(description);
                        }
                    }
                }

                return result != null && (bool)result;
            }
            catch (Exception ex)
            {
                ProxyLogger.Error(ex.Message + "\r\n" + ex.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Like the array overload, but the defaults arrive as JSON keyed by item name and are
        /// converted to the element type. For example, {"Step1":"1.5"} with type "AnalogVariable"
        /// gives Step1 the double 1.5; items missing from the JSON get no value.
        /// </summary>
        public bool AddRecipeElement(string recipeName, string defaultValuesStr, string description, string varpath,
            string recipeElementType)
        {
            try
            {
                RecipeItemCollection recipeItemCollection = GetRecipe(@"Recipe." + recipeName).ChildRecipeItems;

                var defaultValGroup = JsonHelper.JsonDeserialize<RecipeValuesDictionary>(defaultValuesStr);
                if (defaultValGroup != null)
                {
                    foreach (RecipeItem recipeItem in recipeItemCollection)
                    {
                        if (!recipeItem.RecipeValues.ContainsKey(description) &&
                            defaultValGroup.ContainsKey(recipeItem.Name))
                        {
                            recipeItem.RecipeValues.Add(description,
                                ConverToRecipeValue(recipeElementType, defaultValGroup[recipeItem.Name]));
                        }
                    }
                }

                object result =
                    Project.GetInstance()
                        .ProjectService.RPCInvoke(CommandName.RecipeCmd.ToString(), "AddRecipeElement",
                            new object[] { recipeName, defaultValuesStr, description, varpath, recipeElementType });

                // As in the other overload, a null server reply undoes the local additions under
                // the description key.
                if (result == null)
                {
                    for (int i = 0; i < recipeItemCollection.Count; i++)
                    {
                        if (recipeItemCollection[i].RecipeValues.ContainsKey(description))
                        {
                            recipeItemCollection[i].RecipeValues.Remove(description);
                        }
                    }
                }

                return result != null && (bool)result;
            }
            catch (Exception ex)
            {
                ProxyLogger.Error(ex.Message + "\r\n" + ex.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Forwards to the server only; the local tree is not changed here.
        /// </summary>
        public bool AddRecipeItem(string recipeName, string recipeItemName, string description)
        {
            try
            {
                object result =
                    Project.GetInstance()
                        .ProjectService.RPCInvoke(CommandName.RecipeCmd.ToString(), "AddRecipeItem",
                            new object[] { recipeName, recipeItemName, description });
                return result != null && (bool)result;
            }
            catch (Exception ex)
            {
                ProxyLogger.Error(ex.Message + "\r\n" + ex.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Forwards the defaults array to the server as is; no local values are written.
        /// </summary>
        public bool AddRecipeItem(string recipeName, object[] defaultValues, string description)
        {
            try
            {
                object result =
                    Project.GetInstance()
                        .ProjectService.RPCInvoke(CommandName.RecipeCmd.ToString(), "AddRecipeItem",
                            new object[] { recipeName, defaultValues, description });
                return result != null && (bool)result;
            }
            catch (Exception ex)
            {
                ProxyLogger.Error(ex.Message + "\r\n" + ex.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Exposes the live subscription dictionary, not a copy.
        /// </summary>
        public Dictionary<int, string> IdNameDic
        {
            get { return _idNameDic; }
        }

        /// <summary>
        /// Subscribes to changes of one recipe and records which recipe the returned id belongs to.
        /// The patterns cover the recipe's own subtree and the "Recipe" root object. The id from
        /// the pub/sub service is cast to int, stored in _id and returned, or -1 when anything
        /// throws.
        /// </summary>
        public int AddRecipeSubscribe(string recipeName)
        {
            try
            {
                // The using block times the subscription through StopwatchLogger and logs the id
                // and recipe name before disposal.
                using (var log = new StopwatchLogger("配方订阅", "Subscribe", "配方订阅开始"))
                {
                    //订阅id号
                    _id =
                        (int)
                            SubPubScribeService.GetInstance()
                                .Subscrible(new List<string> { @"Recipe." + recipeName + @"[\.\w]*", "Recipe" },
                                    false);
                    // The indexer overwrites, so an id returned again is simply rebound to the new
                    // recipe name.
                    _idNameDic[_id] = recipeName;
                    log.Log(string.Format("订阅id: {0}, 配方名：{1}", _id, recipeName), "配方订阅", false);
                }
                return _id;
            }
            catch (Exception ex)
            {
                ProxyLogger.Error(ex.Message + "\r\n" + ex.StackTrace);
                return -1;
            }
        }

        /// <summary>
        /// Compares names case-insensitively through ToUpper. It returns false and logs a warning
        /// when the element name is already taken, and true when it is free.
        /// </summary>
        public bool CheckRecipeElementName(string recipeElementName, string recipeName)
        {
            var isExist = GetRecipe(@"Recipe." + recipeName).ChildRecipeElements.Cast<RecipeElement>()
                .Any(element => recipeElementName.ToUpper() == element.Name.ToUpper());

            if (isExist)
            {
                ProxyLogger.Warn(Resource.Msg_InputNameIsExist);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same check for item names; for example "step1" collides with an existing "Step1".
        /// </summary>
        public bool CheckRecipeItemName(string recipeItemName, string recipeName)
        {
            var isExist = GetRecipe(@"Recipe." + recipeName).ChildRecipeItems.Cast<RecipeItem>()
                .Any(item => recipeItemName.ToUpper() == item.Name.ToUpper());

            if (isExist)
            {
                ProxyLogger.Warn(Resource.Msg_RecipeItemNameIsExist);
                return false;
            }

            return true;
        }



        /// <summary>
        /// Exports the full recipe table built by GetCompleteRecipeDataTable. It needs more than
        /// six columns, meaning at least one item column after the six fixed ones, otherwise it
        /// returns false.
        /// </summary>
        public bool ExportRecipeToExcel(string recipeName, string filePath, string excelVersion)
        {
            //从本地RecipeMap获取数据变更表，添加相关配方项及属性
            DataTable dataRecipe = GetCompleteRecipeDataTable(recipeName);

            if (dataRecipe != null && dataRecipe.Columns.Count > 6)
            {
                // The first six columns get localized headers, so the file shows resource text
                // rather than the internal column names.
                dataRecipe.Columns[0].ColumnName = Resource.Name;
                dataRecipe.Columns[1].ColumnName = Resource.RecipeType;
                dataRecipe.Columns[2].ColumnName = Resource.RecipeVariable;
                dataRecipe.Columns[3].ColumnName = Resource.MinValue;
                dataRecipe.Columns[4].ColumnName = Resource.MaxValue;
                dataRecipe.Columns[5].ColumnName = Resource.Description;

                // Any version string other than "excel97to2003" (compared case-insensitively)
                // selects the 2007-and-later format.
                ExcelVersion version = excelVersion.ToLower() == "excel97to2003" ? ExcelVersion.Excel97To2003 : ExcelVersion.Excel2007Later;
                var excelHelper = new ShreadSheetMainFuncs();
                excelHelper.ExportDirectDataTableForOthers(dataRecipe, filePath, version, false);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Builds a grid with one row per element and one column per item after a leading
        /// element-name column. With items S1, S2 and element T, the row is T, S1[T], S2[T]. An
        /// unknown recipe gives an empty table and any exception gives null.
        /// </summary>
        public DataTable GetChangeRecipe(string recipeName)
        {
            try
            {
                Recipe recipe = GetRecipe(@"Recipe." + recipeName);

                var dtRecipe = new DataTable();

                if (recipe == null)
                {
                    return dtRecipe;
                }

                int j = 1;

                var c0 = new DataColumn { ColumnName = Resource.RecipeElementName };
                dtRecipe.Columns.Add(c0);

                foreach (RecipeItem recipeItem in recipe.ChildRecipeItems)
                {
                    var column = new DataColumn { ColumnName = recipeItem.Name };
                    dtRecipe.Columns.Add(column);
                }

                foreach (RecipeElement recipeElement in recipe.ChildRecipeElements)
                {
                    DataRow newRow = dtRecipe.NewRow();
                    newRow[0] = recipeElement.Name;
                    foreach (RecipeItem recipeItem in recipe.ChildRecipeItems)
                    {
                        newRow[j] = recipeItem.RecipeValues[recipeElement.Name];
                        j++;
                    }
                    dtRecipe.Rows.Add(newRow);
                    // j returns to 1 so that the next element's values again start in the first
                    // item column.
                    j = 1;
                }

                return dtRecipe;
            }
            catch (Exception e)
            {
                ProxyLogger.Error(e.Message);
            }

            return null;
        }

        /// <summary>
        /// Builds the export layout: six fixed element columns, then one column per item, one row
        /// per element. With two items the table has eight columns and the element's values go into
        /// columns 6 and 7. It returns null for an unknown recipe.
        /// </summary>
        public DataTable GetCompleteRecipeDataTable(string recipeName)
        {
            Recipe recipe = GetRecipe(@"Recipe." + recipeName);
            if (recipe == null)
            {
                return null;
            }
            var dt = new DataTable();
            dt.Columns.Add(new DataColumn { ColumnName = "Name" });
            dt.Columns.Add(new DataColumn { ColumnName = "RecipeType" });
            dt.Columns.Add(new DataColumn { ColumnName = "RecipeVariable" });
            dt.Columns.Add(new DataColumn { ColumnName = "MinValue" });
            dt.Columns.Add(new DataColumn { ColumnName = "MaxValue" });
            dt.Columns.Add(new DataColumn { ColumnName = "Description" });
            if (recipe == null)
            {
                return dt;
            }

            foreach (RecipeItem recipeItem in recipe.ChildRecipeItems)
            {
                var column = new DataColumn { ColumnName = recipeItem.Name };
                dt.Columns.Add(column);
            }

            int i = 0, j = 6;

            foreach (RecipeElement recipeElement in recipe.ChildRecipeElements)
            {
                DataRow newRow = dt.NewRow();
                newRow[0] = recipeElement.Name;
                newRow[1] = recipeElement.RecipeElementType;
                newRow[2] = recipeElement.VariablePath;
                newRow[3] = recipeElement.MinValue;
                newRow[4] = recipeElement.MaxValue;
                newRow[5] = recipeElement.Description;
                foreach (RecipeItem recipeItem in recipe.ChildRecipeItems)
                {
                    newRow[j] = recipeItem.RecipeValues[recipeElement.Name];
                    j++;
                }

                dt.Rows.Add(newRow);
                i++;
                // Resetting j to 6 puts every row's item values back at the first item column.
                j = 6;
            }

            return dt;
        }

        /// <summary>
        /// Builds the transposed layout: one row per item, with a leading item-name column followed
        /// by one column per element. Returns null for an empty name, an unknown recipe or any
        /// exception.
        /// </summary>
        public DataTable GetRecipeDataTable(string recipeName)
        {
            try
            {
                if (string.IsNullOrEmpty(recipeName))
                {
                    return null;
                }

                Recipe recipe = GetRecipe(@"Recipe." + recipeName);

                if (recipe == null)
                {
                    return null;
                }

                var dtRecipe = new DataTable();

                if (recipe == null)
                {
                    return dtRecipe;
                }

                var c0 = new DataColumn { ColumnName = Resource.RecipeItemName2 };
                dtRecipe.Columns.Add(c0);
                foreach (RecipeElement childRecipeElement in recipe.ChildRecipeElements)
                {
                    var column = new DataColumn { ColumnName = childRecipeElement.Name };
                    dtRecipe.Columns.Add(column);
                }
                foreach (RecipeItem childRecipeItem in recipe.ChildRecipeItems)
                {
                    DataRow newRow = dtRecipe.NewRow();
                    newRow[0] = childRecipeItem.Name;

                    int j = 1;
                    for (int i = 1; i < dtRecipe.Columns.Count; i++)
                    {
                        // Each column header is an element name, so it serves as the key into the
                        // item's RecipeValues.
                        newRow[j++] = childRecipeItem.RecipeValues[dtRecipe.Columns[i].ToString()];
                    }

                    dtRecipe.Rows.Add(newRow);
                }
                return dtRecipe;
            }
            catch (Exception e)
            {
                ProxyLogger.Error(e.Message);
            }

            return null;
        }

        /// <summary>
        /// Has no try block, so service exceptions reach the caller. A null reply gives null;
        /// otherwise the reply is unwrapped from its DataTableContainer.
        /// </summary>
        public DataTable GetRecipeItemInfo(string selectItemName, string recipeName)
        {
            var result =
                Project.GetInstance()
                    .ProjectService.RPCInvoke(CommandName.RecipeCmd.ToString(), "GetRecipeItemInfo",
                        new object[] { selectItemName, recipeName });

            if (result != null)
            {
                return (result as DataTableContainer).DataTable;
            }

            return null;
        }

        /// <summary>
        /// The table is wrapped in a DataTableContainer so that it travels through RPCInvoke; the
        /// server does the import.
        /// </summary>
        public bool ImportFromDataTable(DataTable dt, string recipeName)
        {
            try
            {
                object result =
                    Project.GetInstance()
                        .ProjectService.RPCInvoke(CommandName.RecipeCmd.ToString(), "ImportFromDataTable",
                            new object[] { new DataTableContainer() { DataTable = dt }, recipeName });
                return result != null && (bool)result;
            }
            catch (Exception ex)
            {
                ProxyLogger.Error(ex.Message + "\r\n" + ex.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Reads the workbook through ShreadSheetMainFuncs and imports only the first table. It
        /// returns false when no table or no rows are found, otherwise the result of
        /// ImportFromDataTable.
        /// </summary>
        public bool ImportRecipeFromExcel(string filePath, string recipeName, string excelVersion)
        {
            var excelHelper = new ShreadSheetMainFuncs();
            DataSet ds = excelHelper.ImportExcelToDataSet(filePath, 0, 1, -1, true);

            if (ds == null || ds.Tables.Count == 0)
            {
                return false;
            }

            DataTable data = ds.Tables[0];

            if (data != null && data.Rows.Count > 0)
            {
                return ImportFromDataTable(data, recipeName);
            }
            return false;
        }

        /// <summary>
        /// Returns the queued change messages for a subscription that are newer than timeStamp and
        /// came from another client. The client Guid comparison ignores case. It returns null when
        /// the task is missing, the id is not registered or no queue exists, and leaves the queue
        /// as it is.
        /// </summary>
        public List<Message> FindRecipeChangeMessages(int id, DateTime timeStamp)
        {
            if (_recipeTask == null || !_idNameDic.ContainsKey(id))
            {
                return null;
            }
            string clientId = Project.GetInstance().Guid;
            var queueInfo = _recipeTask.Items.ContainsKey(id) ? _recipeTask.Items[id] : null;
            if (queueInfo == null)
            {
                return null;
            }
            return
                queueInfo.Where(
                    p =>
                        p != null && p.TimeStamp > timeStamp &&
                        !p.ClientId.Equals(clientId, StringComparison.OrdinalIgnoreCase)).ToList();
        }

        /// <summary>
        /// Reports whether the task holds changes for the subscription, then drains that
        /// subscription's queue. FindItems runs before the drain, so the answer reflects the
        /// messages that were queued; a second call returns false until new messages arrive. The
        /// drain also empties what FindRecipeChangeMessages would see.
        /// </summary>
        public bool IsRecipeChanged(int id)
        {
            if (_recipeTask == null || !_idNameDic.ContainsKey(id))
            {
                return false;
            }

            Message recipeChanges = _recipeTask.FindItems(id);

            var queueInfo = _recipeTask.Items.ContainsKey(id) ? _recipeTask.Items[id] : null;
            Message removedDataChanged;
            while (queueInfo != null && queueInfo.TryDequeue(out removedDataChanged))
            {
            }

            if (recipeChanges != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sends the request without waiting on a result; failures are only logged.
        /// </summary>
        public void LoadRecipeItem(string recipeName, string recipeItemName)
        {
            try
            {
                Project.GetInstance()
                    .ProjectService.RPCInvoke(CommandName.RecipeCmd.ToString(), "LoadRecipeItem",
                        new object[] { recipeName, recipeItemName });
            }
            catch (Exception ex)
            {
                ProxyLogger.Error(ex.Message + "\r\n" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Server-side removal; the local tree is not changed here, and the result follows the same
        /// null/bool rule as the other commands.
        /// </summary>
        public bool RemoveRecipeElement(string recipeName, string elementname)
        {
            try
            {
                object result =
                    Project.GetInstance()
                        .ProjectService.RPCInvoke(CommandName.RecipeCmd.ToString(), "RemoveRecipeElement",
                            new object[] { recipeName, elementname });
                return result != null && (bool)result;
            }
            catch (Exception ex)
            {
                ProxyLogger.Error(ex.Message + "\r\n" + ex.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Server-side removal of an item; the local tree is not changed here.
        /// </summary>
        public bool RemoveRecipeItem(string recipeName, string itemname)
        {
            try
            {
                object result =
                    Project.GetInstance()
                        .ProjectService.RPCInvoke(CommandName.RecipeCmd.ToString(), "RemoveRecipeItem",
                            new object[] { recipeName, itemname });
                return result != null && (bool)result;
            }
            catch (Exception ex)
            {
                ProxyLogger.Error(ex.Message + "\r\n" + ex.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Only ids recorded by AddRecipeSubscribe are removed. The local entry goes first, so if
        /// the service call throws, the id is already gone locally and the method returns false.
        /// </summary>
        public bool RemoveRecipeSubscribe(int id)
        {
            try
            {
                if (_idNameDic.ContainsKey(id))
                {
                    _idNameDic.Remove(id);
                    SubPubScribeService.GetInstance().RemoveSubScirble((uint)id);
                    return true;
                }
            }
            catch (Exception ex)
            {
                ProxyLogger.Error(ex.Message + "\r\n" + ex.StackTrace);
            }

            return false;
        }

        /// <summary>
        /// The call passes null as the argument array, since SaveRecipe takes no parameters.
        /// </summary>
        public void SaveRecipe()
        {
            try
            {
                Project.GetInstance().ProjectService.RPCInvoke(CommandName.RecipeCmd.ToString(), "SaveRecipe", null);
            }
            catch (Exception ex)
            {
                ProxyLogger.Error(ex.Message + "\r\n" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Sends the request only; failures are logged and the caller gets no result.
        /// </summary>
        public void SaveToRecipeItem(string recipeName, string recipeItemName)
        {
            try
            {
                Project.GetInstance()
                    .ProjectService.RPCInvoke(CommandName.RecipeCmd.ToString(), "SaveToRecipeItem",
                        new object[] { recipeName, recipeItemName });
            }
            catch (Exception ex)
            {
                ProxyLogger.Error(ex.Message + "\r\n" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Writes on the server first and changes the local copy only when the server returns true.
        /// The local value keeps the type of the current value: when it is a double, the value text
        /// is parsed, so an existing 2.0 with "3.5" becomes 3.5, while "abc" leaves 2.0 in place
        /// and the method still returns true. Bools are handled the same way; any other type takes
        /// the value as given.
        /// </summary>
        public bool SetRecipeItemValue(string recipename, string itemname, string elementname, object value)
        {
            try
            {
                object result =
                    Project.GetInstance()
                        .ProjectService.RPCInvoke(CommandName.RecipeCmd.ToString(), "SetRecipeItemValue",
                            new object[] { recipename, itemname, elementname, value });
                bool setSucceed = result != null && (bool)result;
                if (setSucceed)
                {
                    Recipe recipeStored = GetRecipe(@"Recipe." + recipename);
                    if (recipeStored != null)
                    {
                        RecipeItem recipeItem = recipeStored.ChildRecipeItems[itemname];
                        if (recipeItem != null)
                        {
                            object o = recipeItem[elementname];
                            // When the element has no current value, the local copy is not
                            // updated.
                            if (o != null)
                            {
                                if (o is double)
                                {
                                    double doubleValue;
                                    if (Double.TryParse(value.ToString(), out doubleValue))
                                        recipeItem[elementname] = doubleValue;
                                }
                                    else if (o is bool)
                                {
                                    bool boolValue;
                                    if (Boolean.TryParse(value.ToString(), out boolValue))
                                        recipeItem[elementname] = boolValue;
                                }
                                else
                                {
                                    recipeItem[elementname] = value;
                                }
                            }
                        }
                    }
                }
                return setSucceed;
            }
            catch (Exception ex)
            {
                ProxyLogger.Error(ex.Message + "\r\n" + ex.StackTrace);
                return false;
            }
        }

        #endregion

        #region 扩展接口
        /// <summary>
        /// 修改配方项配方元素
        /// </summary>
        /// <param name="modifyInfo"></param>
        /// <returns></returns>
        public OperateResult UpdateRecipeItemInfo(RecipeItemElementModifyInfo modifyInfo)
        {
            // Sends the modification as JSON and copies Succeed and Message from the service's
            // OperateResult into the local OperateResult type. A null reply, or one of another
            // type, returns the default result; an exception puts its message into the result.
            OperateResult result = new OperateResult();
            try
            {
                string modifyInfoJson = JsonHelper.JsonSerialize(modifyInfo);
                object measureDataEx = Project.GetInstance().ProjectService.RPCInvoke(CommandName.RecipeCmd.ToString(), "UpdateRecipeItemElementConfig", new object[] { modifyInfoJson });
                if (measureDataEx != null)
                {
                    var jsonResult = measureDataEx as ProjectServiceReference.OperateResult;
                    if (jsonResult != null)
                    {
                        result.Succeed = jsonResult.Succeed;
                        result.Message = jsonResult.Message;
                    }
                }
            }
            catch (Exception ex)
            {
                result.Message = ex.Message;
                ProxyLogger.Error(ex.Message + "\r\n" + ex.StackTrace);
            }
            return result;
        }
        /// <summary>
        /// 添加配方项并且设置配方项元素的值
        /// </summary>
        /// <param name="addRecipeItemInfo"></param>
        /// <returns></returns>
        public OperateResult AddRecipeItemAndSetElementValue(AddRecipeItemInfo addRecipeItemInfo)
        {
            // Same request and result handling as UpdateRecipeItemInfo, with the add-item info
            // serialized to JSON.
            OperateResult result = new OperateResult();
            try
            {
                string addRecipeItemInfoJson = JsonHelper.JsonSerialize(addRecipeItemInfo);
                object measureDataEx = Project.GetInstance().ProjectService.RPCInvoke(CommandName.RecipeCmd.ToString(), "AddRecipeItemAndSetElementValue", new object[] { addRecipeItemInfoJson });
                if (measureDataEx != null)
                {
                    var jsonResult = measureDataEx as ProjectServiceReference.OperateResult;
                    if (jsonResult != null)
                    {
                        result.Succeed = jsonResult.Succeed;
                        result.Message = jsonResult.Message;
                    }
                }
            }
            catch (Exception ex)
            {
                result.Message = ex.Message;
                ProxyLogger.Error(ex.Message + "\r\n" + ex.StackTrace);
            }
            return result;
        }

        /// <summary>
        /// 更改配方项名称
        /// </summary>
        /// <param name="recipeName"></param>
        /// <param name="recipeItemName"></param>
        /// <param name="recipeItemNameNew"></param>
        /// <returns></returns>
        public OperateResult ChangeRecipeItemName(string recipeName, string recipeItemName, string recipeItemNameNew)
        {
            // Renames an item on the server only; the reply is handled as in UpdateRecipeItemInfo.
            OperateResult result = new OperateResult();
            try
            {
                object measureDataEx = Project.GetInstance().ProjectService.RPCInvoke(CommandName.RecipeCmd.ToString(), "ChangeRecipeItemName", new object[] { recipeName, recipeItemName, recipeItemNameNew });
                if (measureDataEx != null)
                {
                    var jsonResult = measureDataEx as ProjectServiceReference.OperateResult;
                    if (jsonResult != null)
                    {
                        result.Succeed = jsonResult.Succeed;
                        result.Message = jsonResult.Message;
                    }
                }
            }
            catch (Exception ex)
            {
                result.Message = ex.Message;
                ProxyLogger.Error(ex.Message + "\r\n" + ex.StackTrace);
            }
            return result;
        }

        /// <summary>
        /// 改变配方元素名称
        /// </summary>
        /// <param name="recipeName"></param>
        /// <param name="elementName"></param>
        /// <param name="elementNameNew"></param>
        /// <returns></returns>
        public OperateResult ChangeRecipeElementName(string recipeName, string elementName, string elementNameNew)
        {
            // Renames an element on the server only, with the same reply handling.
            OperateResult result = new OperateResult();
            try
            {
                object measureDataEx = Project.GetInstance().ProjectService.RPCInvoke(CommandName.RecipeCmd.ToString(), "ChangeRecipeElementName", new object[] { recipeName, elementName, elementNameNew });
                if (measureDataEx != null)
                {
                    var jsonResult = measureDataEx as ProjectServiceReference.OperateResult;
                    if (jsonResult != null)
                    {
                        result.Succeed = jsonResult.Succeed;
                        result.Message = jsonResult.Message;
                    }
                }
            }
            catch (Exception ex)
            {
                result.Message = ex.Message;
                ProxyLogger.Error(ex.Message + "\r\n" + ex.StackTrace);
            }
            return result;
        }
        #endregion

        #region common
        /// <summary>
        /// Maps a type name to its canonical form, ignoring case. A null input reaches the default
        /// branch because of the null-conditional call.
        /// </summary>
        private string GetRecipeElementType(string recipeElmentType)
        {
            switch (recipeElmentType?.ToLower())
            {
                case "analogvariable":
                    return "AnalogVariable";
                case "digitalvariable":
                    return "DigitalVariable";
                case "textvariable":
                    return "digitalvariable";
                default:
                    return "AnalogVariable";
            }
        }

        /// <summary>
        /// Converts a default value to the element type. The type names are matched with exact
        /// case, and a null value becomes an empty string first.
        /// </summary>
        private object ConverToRecipeValue(string recipeElementType, object value)
        {
            string strValue = string.Empty;
            if (value != null)
            {
                strValue = value.ToString();
            }

            switch (recipeElementType)
            {
                case "DigitalVariable":
                    bool bVal;
                    // A failed parse leaves bVal false, so "yes" or "" becomes false.
                    bool.TryParse(strValue, out bVal);
                    return bVal;
                case "AnalogVariable":
                    double dVal = 0;
                    if (double.TryParse(strValue, out dVal))
                    {
                        return dVal;
                    }
                    // A failed parse returns the boxed int 0, not a double.
                    return 0;
                default:
                    // Any other type name keeps the value as text.
                    return strValue;
            }
        }

        #endregion
    }
}
