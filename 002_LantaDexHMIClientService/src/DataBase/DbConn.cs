namespace LantaDex.HMI.ClientService.DataBase
{
	/// <summary>
	/// 描述数据库连接的定义
	/// </summary>
	public class DbConn
	{
		
	    /// <summary>
	    /// Data Source属性
	    /// </summary>
	    public string DataSource {get;set;}
	    /// <summary>
	    /// Integrated Security属性
	    /// </summary>
	    public bool IntegratedSecurity{get;set;}
	    /// <summary>
	    /// User Id属性
	    /// </summary>
	    public string User{get;set;}
	    /// <summary>
	    /// Password属性
	    /// </summary>
	    public string Password{get;set;}
	    /// <summary>
	    /// Connect Timeout属性
	    /// </summary>
	    public int ConnectTimeout{get;set;}
	    /// <summary>
	    /// Initial Catalog属性
	    /// </summary>
	    public string Database{get;set;}
	    /// <summary>
	    /// ProviderName属性
	    /// </summary>
	    public string ProviderName{get;set;}
        /// <summary>
        /// 数据库类型
        /// </summary>
        public DbType DatabaseType { get; set; }

        /// <summary>
        /// 端口
        /// </summary>
        public int Port { get; set; }

        /// <summary>
        /// 表空间
        /// </summary>
        public string TableSpace { get; set; }

        /// <summary>
        /// 附加表(主要针对oracle)，多个以GB2312中的逗号为分隔符
        /// </summary>
        public string AttachedTable { get; set; }

	}
}
