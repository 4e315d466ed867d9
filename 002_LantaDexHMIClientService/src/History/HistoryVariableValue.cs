/*
 * Holds one recorded variable value with its id and trigger time. It can be built empty, from a
 * live variable stamped with the current local time, or from an explicit id, value and time.
 */
using System;
using LantaDex.HMI.ClientService.Variable;

namespace LantaDex.HMI.ClientService.History
{
    /// <summary>
    /// 历史变量值
    /// </summary>
    public class HistoryVariableValue :HistoryItemBase
    {
        public HistoryVariableValue()
        {
        }

        public HistoryVariableValue(VariableBase variable)
        {
            // A null variable still gets a timestamp, but VariableId stays 0 and Value stays null.
            if (variable!=null)
            {
                VariableId = variable.UniqueIdentifier;
                Value = variable.Value;
            }
            TriggerTime = DateTime.Now;
        }

        public HistoryVariableValue(int variableId, object value, DateTime triggerTime)
        {
            VariableId = variableId;
            Value = value;
            TriggerTime = triggerTime;
        }

        public int Id { get; set; }
        public int VariableId { get; set; }
        public object Value { get;set;}
    }   
}
