namespace LantaDex.HMI.ClientService.Helper
{
    /// <summary>
    /// web端字段
    /// </summary>
    public class constparameters
    {
        /// <summary>
        /// 变量值
        /// </summary>
        public const string VariableValueTag = "var.";

        /// <summary>
        /// 报警
        /// </summary>
        public const string AlarmTag = "alarms";

        /// <summary>
        /// 配方
        /// </summary>
        public const string RecipeTag = "recipe";
    }
}
