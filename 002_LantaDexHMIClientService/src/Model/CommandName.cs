/*
 * Enumerations for command categories, subscription service kinds and service types. CommandName
 * and ServiceType give every member an explicit integer, so their values do not depend on
 * declaration order. ServiceEnum leaves its members implicit, numbering them 0, 1 and 2 in order.
 */
namespace LantaDex.HMI.ClientService.Model
{
    /// <summary>
    /// Internal to the assembly; its values run from 0 to 21 with no gaps.
    /// </summary>
    enum CommandName
    {
        AlarmCmd = 0,
        VarRecordCmd = 1,
        ScriptCmd = 2,
        HistRecordCmd = 3,
        IOCmd = 4,
        ServerCmd = 5,
        UserCmd = 6,
        RecordCmd = 7,
        ReportCmd = 8,
        RecipeCmd = 9,
        OperationVariableCmd = 10,
        OperationCmd = 11,
        DbAccessCmd = 12,
        VarCmd = 13,
        HDACmd = 14,
        ResCmd = 15,
        GlobleScriptCmd = 16,
        AudioAlarmConfig = 17,
        ESignCmd = 18,
        AlarmHandleCmd = 19,
        StructCmd = 20,
        OperationRecordCmd = 21
    }
    /// <summary>
    /// 服务类型
    /// </summary>
    public enum ServiceEnum
    {
        /// <summary>
        /// 工艺变量
        /// </summary>
        ProcessVariable,
        /// <summary>
        /// 报警信息
        /// </summary>
        Alarm,
        /// <summary>
        /// 配方
        /// </summary>
        Recipe
    }

    /// <summary>
    /// Internal, with values 0 to 20 and no gaps. Similar names carry different numbers in the
    /// other enums, so casting between them does not map like to like. For example, Recipe is 5
    /// here while RecipeCmd is 9, and Alarm is 4 here but 1 in ServiceEnum.
    /// </summary>
    enum ServiceType
    {
        User = 0,
        Var = 1,
        Sys = 2,
        DbAccess = 3,
        Alarm = 4,
        Recipe = 5,
        IO = 6,
        Script = 7,
        History = 8,
        Report = 9,
        HMI = 10,
        HistoryVariable = 11,
        Resource = 12,
        HistGroupsStorage = 13,
        Operation = 14,
        OperationVariable = 15,
        RecipeFile = 16,
        VarRecord = 17,
        ESign=18,
        StructVar=19,
        OperationRecord=20
    }
}
