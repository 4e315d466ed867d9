/*
 * Routes recipe change notifications into per-id message queues. A fixed list of change actions,
 * built at construction, maps event names to handlers. InterceptAopGetDataValueItem parses a JSON
 * message, picks the matching action by event name, using the property name when several match,
 * and returns the Message that action produces. UpdateData works out a recipe name from the
 * message path or value and enqueues a copy for every id in the applet's IdNameDic that maps to
 * that name and already has a queue. FindItems creates an id's queue on the first call, so an id
 * only starts receiving messages after it has polled once.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using DIAView.Common.Interface;
using DIAView.Common.Project;
using LantaDex.HMI.ClientService.Interface;
using LantaDex.HMI.ClientService.Model;
using LantaDex.HMI.ClientService.Recipe.RecipeAction;

namespace LantaDex.HMI.ClientService.Recipe
{
    internal class RecipeProcessTask : IMessageTask<ConcurrentQueue<Message>, Message>, IMessageType
    {
        /// <summary>
        /// The same applet is handed to every change action and is read in UpdateData for its
        /// IdNameDic.
        /// </summary>
        private RecipeApplet _recipeChange;
        private List<ISynchronousRecipeChange> _changeActions;

        public RecipeProcessTask(RecipeApplet recipeChange)
        {
            _recipeChange = recipeChange;
            InitChangeActions();
            // Starts empty; queues are added only by FindItems.
            Items = new ConcurrentDictionary<object, ConcurrentQueue<Message>>();
        }

        private void InitChangeActions()
        {
            // List order matters only when several actions share an EventName, because the first
            // one whose PropertyName matches is chosen.
            _changeActions = new List<ISynchronousRecipeChange>();
            //AddRecipe
            _changeActions.Add(new AddRecipeAction(_recipeChange));
            //AddRecipeElement          
            _changeActions.Add(new AddRecipeElementAction(_recipeChange));
            //AddRecipeItem
            _changeActions.Add(new AddRecipeItemAction(_recipeChange));
            //EditRecipe
            _changeActions.Add(new EditRecipeAction(_recipeChange));
            //ImportRecipe
            _changeActions.Add(new ImportRecipeAction(_recipeChange));
            //RemoveRecipe
            _changeActions.Add(new RemoveRecipeAction(_recipeChange));
            //RemoveRecipeElement
            _changeActions.Add(new RemoveRecipeElementAction(_recipeChange));
            //RemoveRecipeItem
            _changeActions.Add(new RemoveRecipeItemAction(_recipeChange));
            //RecipeItemRename
            _changeActions.Add(new RecipeItemRenameAction(_recipeChange));
            //RecipeElementRename
            _changeActions.Add(new RecipeElementRenameAction(_recipeChange));
            //RecipeItemElementEdit
            _changeActions.Add(new RecipeItemElementEditAction(_recipeChange));
        }

        #region IMessageTask<ConcurrentQueue<Message>, Message> 成员
        /// <summary>
        /// 接收消息的事务类型
        /// </summary>
        public ServiceEnum MessageType
        {
            get { return ServiceEnum.Recipe; }
        }

        /// <summary>
        /// 接收消息的集合
        /// </summary>
        public ConcurrentDictionary<object, ConcurrentQueue<Message>> Items { get; set; }

        /// <summary>
        /// 从Items中查找符合条件的消息
        /// </summary>
        public Message FindItems(object id)
        {
            // The first call for an unknown id registers an empty queue and returns null; later
            // UpdateData calls can then enqueue to it.
            if (!Items.ContainsKey(id))
            {
                Items.TryAdd(id, new ConcurrentQueue<Message>());
                return null;
            }
            Message item;
            // Returns null when the queue is empty; each call removes at most one message, so a
            // caller drains the queue by calling repeatedly.
            if (!Items[id].TryDequeue(out item))
            {
                return null;
            }
            return item;
        }

        /// <summary>
        /// 监听AOP帮助类的消息，数据值变化消息，触发数据值变化事件
        /// </summary>
        public Message InterceptAopGetDataValueItem(string json)
        {
            Dictionary<string, string> obj = new Dictionary<string, string>();
            Message.ParsingMessageToDic(json, ref obj);
            // Both keys must be present in the parsed JSON, or the Dictionary indexer throws
            // KeyNotFoundException.
            var value = obj["EventName"];
            var propertyName = obj["PropertyName"];

            if (_changeActions != null && _changeActions.Count > 0)
            {
                var items = _changeActions.FindAll(w => w.EventName == value);
                if (items != null && items.Count > 0)
                {
                    Message tmpValue = null;
                    // A single match runs without checking PropertyName; with several matches,
                    // only the one with the same PropertyName runs, and null is returned if none
                    // has it.
                    if (items.Count == 1)
                    {
                        tmpValue = items[0].RecipeItemAction(json);
                    }
                    else
                    {
                        var tmpItem = items.Find(w => w.PropertyName == propertyName);
                        if (tmpItem != null)
                        {
                            tmpValue = tmpItem.RecipeItemAction(json);
                        }
                    }
                    return tmpValue;
                }
            }
            return null;
        }

        /// <summary>
        /// 监听AOP帮助类的消息，属性值变化消息，触发属性变化事件
        /// </summary>
        public void UpdateData(Message item, SubscibeItem sitem)
        {
            string dataName = string.Empty;
            // Paths are treated as a 7-character prefix followed by the recipe name: "Recipe.Mix"
            // has its last dot at 6 and gives "Mix", and "Recipe.Mix.Speed" has it at 10 and gives
            // Substring(7, 3), which is "Mix".
            if (item.ObjectPath.Length > 7)
            {
                var index = item.ObjectPath.LastIndexOf('.');
                if (index == 6)
                {
                    dataName = item.ObjectPath.Substring(7);
                }
                else
                {
                    dataName = item.ObjectPath.Substring(7, index - 7);
                }
            }
            else
            {
                // For paths of 7 characters or fewer, the name comes from the value instead: a
                // Recipe's Name, or otherwise the string of a TransferObject's Value.
                var recipe = item.Value as Recipe;
                if (recipe != null)
                {
                    dataName = recipe.Name;
                }
                else
                {
                    dataName = (item.Value as TransferObject<object>).Value.ToString();
                }
            }
            // Each id mapped to this name gets its own copy of the message; ids that have never
            // called FindItems have no queue and are skipped.
            foreach (var ss in _recipeChange.IdNameDic)
            {
                if (ss.Value == dataName && (Items.ContainsKey(ss.Key)))
                {
                    // 消息放到ConcurrentQueue<Message> 队列中
                    Items[ss.Key].Enqueue(new Message
                    {
                        Value = item.Value,
                        PropertyName = item.PropertyName,
                        OldValue = item.OldValue,
                        ObjectPath = item.ObjectPath,
                        EventName = item.EventName,
                        ClientId = item.ClientId
                    });
                }
            }
        }

        #endregion
    }
}
