/*
 * Contracts that link the client's services. Subscribing a list of object paths returns a uint id,
 * which is later passed back to remove that subscription. The other contracts provide hooks for
 * refreshing alarm counts, turning recipe-change JSON into a Message, and reading variable startup
 * values or writing variable properties.
 */
using System.Collections.Generic;

namespace LantaDex.HMI.ClientService.Interface
{
    public interface ISubscibeItem
    {
        uint Subscrible(List<string> objectPath, bool isCurrent);

        void RemoveSubScirble(uint id);
    }

    public interface IServiceManager
    {
        /// <summary>
        /// 变量管理服务，用于变量数据的订阅与取消订阅
        /// </summary>
        ISubscibeItem SubscibeItem { get; set; }
    }

    public interface ISynchronousAlarmValue
    {
        void UpdateAlarmCount();
    }

    public interface ISynchronousRecipeChange
    {
        string PropertyName { get; }

        string EventName { get; }

        DIAView.Common.Project.Message RecipeItemAction(string json);
    }

    public interface ISynchronousVariable
    {
        object StartupValue(string objectPath);

        void WriteValue(string variablePath, string propertyName, object value);
    }

}
