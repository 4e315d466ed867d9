/*
 * Holds process-wide client settings and a set of static helpers that the rest of the client calls
 * directly. The settings are the multi-client window geometry and the local-server and
 * exit-with-client flags. The helpers build WCF HTTP, named-pipe and TCP bindings with raised size
 * quotas, and add known types to a contract operation. They also test whether an address is this
 * machine or on the same subnet as another. The rest convert objects to and from DataTables by
 * reflection and call methods or read and write properties by name from an object[] payload, and
 * InvokeMethod and ModelConvertDataTable log any exception through ProxyLogger and return null.
 */
using LantaDex.HMI.ClientService.Loggers;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.ServiceModel;
using LantaDex.HMI.ClientService.Resources;

namespace LantaDex.HMI.ClientService.Common
{
    /// <summary>
    /// Every member is static, so the geometry values and server flags are shared by the whole
    /// process, and a write from any caller is seen by every reader.
    /// </summary>
    public static class ClientHelper
    {
        /// <summary>
        /// 客户端是否启用多客户端功能
        /// </summary>
        public static bool MultiClientEnable = ConfigurationManager.AppSettings["MultiClient"] == "1";
        /// <summary>
        /// 多客户端的宽度设置,如果大于0,客户端显示的宽度和高度就按这里的设置来，否则按屏幕宽高来显示
        /// </summary>
        public static double Width { get; set; }
        /// <summary>
        /// 多客户端的高度设置,如果大于0,客户端显示的宽度和高度就按这里的设置来，否则按屏幕宽高来显示
        /// </summary>
        public static double Height { get; set; }
        /// <summary>
        /// 多窗体客户端在屏幕中的起始X坐标
        /// </summary>
        public static double Left { get; set; }
        /// <summary>
        /// 多窗体客户端在屏幕中的上边距Y坐标
        /// </summary>
        public static double Top { get; set; }
        /// <summary>
        /// 当前宽度和高度大于0时说明宽度和高度是设置的参数决定的
        /// </summary>
        public static bool IsMultiClient 
        {
            get
            {
                // Both sizes must be positive, so Width 800 with Height 0 still counts as not
                // multi-client and the screen size is used; this is independent of the MultiClient
                // config flag.
                return Width > 0 && Height > 0;
            }
        }
        /// <summary>
        /// 当前客户端的服务器是否所在的客户端，true为本地服务器，false为其它客户端服务器
        /// </summary>
        public static bool IsLocalServer = false;
        /// <summary>
        /// 当前服务是否随客户端一起退出，这是一个共享参数,只有true时收到服务关闭信号后退出，其它情况时为false
        /// </summary>
        public static bool IsServerIsExitWithClient { get; set; }
        /// <summary>
        /// 转换DataTable后如果没有名字赋值一个给它
        /// </summary>
        /// <param name="dataTable"></param>
        /// <returns></returns>
        public static DataTable CheckDtName(DataTable dataTable)
        {
            // The table passed in is renamed in place and the same instance is returned, so
            // callers holding the original see the new name; a null table throws here.
            if (string.IsNullOrEmpty(dataTable.TableName))
            {
                dataTable.TableName = "ClientTable1";
            }
            return dataTable;
        }

        /// <summary>
        /// 配置传输
        /// </summary>
        /// <returns></returns>
        public static BasicHttpBinding CreatBasicHttpBinding(TransferMode mode)
        {
            BasicHttpBinding binding = new BasicHttpBinding();

            // Message and buffer pool limits are raised to int.MaxValue so large replies are not
            // rejected by WCF's small default quotas.
            binding.MaxBufferPoolSize = int.MaxValue;
            binding.MaxReceivedMessageSize = int.MaxValue;
            binding.TransferMode = mode;
            // Raises the wait for incoming messages to one hour from WCF's default of ten minutes.
            binding.ReceiveTimeout = new TimeSpan(1, 0, 0);
            // The reader quotas cap array length, bytes per read, nesting depth and name-table
            // size at 6553500 each, while string content length is left uncapped at int.MaxValue.
            binding.ReaderQuotas.MaxArrayLength = 6553500;
            binding.ReaderQuotas.MaxBytesPerRead = 6553500;
            binding.ReaderQuotas.MaxDepth = 6553500;
            binding.ReaderQuotas.MaxNameTableCharCount = 6553500;
            binding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
            

            return binding;
        }

        public static NetNamedPipeBinding CreatNetNamedPipeBinding(TransferMode mode)
        {
            NetNamedPipeBinding tp = new NetNamedPipeBinding();
            tp.MaxBufferPoolSize = int.MaxValue;
            // Unlike the HTTP binding, the pipe binding also raises MaxBufferSize to match
            // MaxReceivedMessageSize.
            tp.MaxBufferSize = int.MaxValue;
            tp.MaxReceivedMessageSize = int.MaxValue;
            tp.TransferMode = mode;
            tp.ReceiveTimeout = new TimeSpan(1, 0, 0);
            tp.ReaderQuotas.MaxArrayLength = 6553500;
            tp.ReaderQuotas.MaxBytesPerRead = 6553500;
            tp.ReaderQuotas.MaxDepth = 6553500;
            tp.ReaderQuotas.MaxNameTableCharCount = 6553500;
            tp.ReaderQuotas.MaxStringContentLength = int.MaxValue;
            return tp;
        }

        public static NetTcpBinding CreatNetTcpBinding(TransferMode mode)
        {
            NetTcpBinding tp = new NetTcpBinding();
            tp.MaxBufferPoolSize = int.MaxValue;
            tp.MaxReceivedMessageSize = int.MaxValue;
            tp.TransferMode = mode;
            tp.ReceiveTimeout = new TimeSpan(1, 0, 0);
            tp.ReaderQuotas.MaxArrayLength = 6553500;
            tp.ReaderQuotas.MaxBytesPerRead = 6553500;
            tp.ReaderQuotas.MaxDepth = 6553500;
            tp.ReaderQuotas.MaxNameTableCharCount = 6553500;
            tp.ReaderQuotas.MaxStringContentLength = int.MaxValue;
            // Messages travel unencrypted and without credentials, and both ends must use the same
            // mode or the connection handshake fails.
            tp.Security.Mode = SecurityMode.None;    //不使用安全机制
            tp.Security.Transport.ClientCredentialType = TcpClientCredentialType.None;
            // Reliable sessions are enabled only for buffered transfer, because WCF does not
            // support them together with streamed transfer.
            if (mode == TransferMode.Buffered)
            {
                tp.ReliableSession.Enabled = true;
                // With a three-second inactivity timeout, a peer that stops answering is detected
                // and the session faulted after about three seconds of silence.
                tp.ReliableSession.InactivityTimeout = TimeSpan.FromSeconds(3d);
            }
            return tp;
        }
        /// <summary>
        /// Adds known types to an operation of the endpoint's contract, so its object-typed replies can
        /// carry them.
        /// </summary>
        public static void AddKnownTypes(System.ServiceModel.Description.ServiceEndpoint endpoint, string operationName, params Type[] types)
        {
            // An unknown operation name is ignored silently rather than raising an error.
            var operation = endpoint.Contract.Operations.Find(operationName);
            if (operation == null)
            {
                return;
            }

            foreach (var type in types)
            {
                // Types already listed are skipped, so repeated calls with the same types leave
                // the list unchanged; changes only matter if made before a channel or host is
                // opened from this endpoint.
                if (!operation.KnownTypes.Contains(type))
                {
                    operation.KnownTypes.Add(type);
                }
            }
        }

        /// <summary>
        /// 检查IP是否为本机的IP
        /// </summary>
        /// <param name="ip"></param>
        /// <returns></returns>
        public static bool IsLocalIp(ref string ip)
        {
            string strHostName = Dns.GetHostName();   //得到本机的主机名
            if (ip.ToLower() == "localhost" || ip == "127.0.0.1" || ip == strHostName)
            {
                ip = "localhost";//本机地址，直接返回true
                return true; 
            }

            IPAddress[] addressList = Dns.GetHostAddresses(strHostName);//解析本机IP地址，返回IpAddress数组
            foreach (IPAddress item in addressList)
            {
                if (item.ToString() == ip)
                {
                    ip = "localhost";
                    return true;
                
                }
            }
            return false;
        }

        /// <summary>
        ///  检查指定的连接IP和客户端IP是否在同一子网内
        /// </summary>
        /// <param name="serveIP"></param>
        /// <param name="subNet"></param>
        /// <param name="clientIP"></param>
        /// <returns></returns>
        public static bool CheckWhetherInSameNetwork(string serveIP, string subNet, string clientIP)
        {
            long subIt = ConvertIPToUint(subNet);
            long serveINT = ConvertIPToUint(serveIP);
            long clientINT = ConvertIPToUint(clientIP);
            long serverCompare = serveINT & subIt;//子网掩码和服务器地址与运算
            long clientCompartr = clientINT & subIt;//子网掩码和客户端地址与运算

            if (serverCompare == clientCompartr)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 转换IP地址为UINT型
        /// </summary>
        /// <param name="ipAddress"></param>
        /// <returns></returns>
        public static long ConvertIPToUint(string ipAddress)
        {
            byte[] ipbytes = IPAddress.Parse(ipAddress).GetAddressBytes();
            return ((uint)((ipbytes[3] << 24) + (ipbytes[2] << 16) + (ipbytes[1] <<  8) + ipbytes[0]));
        }
        /// <summary>
        /// 获取当前有效的连接IP地址
        /// </summary>
        /// <returns></returns>
        public static string GetLocalIPAddress()
        {
            // Returns the first IPv4 address in resolver order and throws if the host has only
            // IPv6 or no addresses.
            IPHostEntry ipHostEntry = Dns.GetHostEntry(Dns.GetHostName());//通过主机名获取IP
            foreach (var loIp in ipHostEntry.AddressList)
            {
                if (loIp.AddressFamily == AddressFamily.InterNetwork)
                {
                    return loIp.ToString();
                }
            }
            throw new Exception("Local IP Address Not Found!");
        }

        /// <summary>
        /// 地址或端口不通时提示
        /// </summary>
        public static string ConErrorMessage
        {
            get
            {
                // Joins four resource strings, one per line, into a single message for unreachable
                // address or port errors.
                return Resource.RomateServer + Environment.NewLine
                + Resource.InternetComnunication + Environment.NewLine
                + Resource.ProxySetting + Environment.NewLine
                + Resource.IporPortError;
            }
        }

        /// <summary>
        /// 使用反射的方式直接转换对象为DataTable
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="items"></param>
        /// <returns></returns>
        public static DataTable ToDataTable<T>(List<T> items)
        {
            // The table takes its name from T, so a List<object> yields a table named "Object".
            var tb = new DataTable(typeof(T).Name);

            Type impliedType = typeof(T);
            // When T is object, the columns come from the runtime type of the first item. For an
            // empty list or a null first item the table gets no columns, and items of a different
            // runtime type later make GetValue throw.
            if (impliedType == typeof(object))
            {
                impliedType = items.Count > 0 && items[0] != null ? items[0].GetType() : impliedType;
            }
            PropertyInfo[] props = impliedType.GetProperties(BindingFlags.Public | BindingFlags.Instance);

            foreach (PropertyInfo prop in props)
            {
                // Nullable property types become their underlying type, because a DataColumn
                // cannot be typed as Nullable<T>.
                Type t = GetCoreType(prop.PropertyType);
                tb.Columns.Add(prop.Name, t);
            }

            foreach (T item in items)
            {
                // Values are filled in the same property order used to add the columns, so each
                // value lands in its own column.
                var values = new object[props.Length];

                for (var i = 0; i < props.Length; i++)
                {
                    values[i] = props[i].GetValue(item, null);
                }

                tb.Rows.Add(values);
            }

            return tb;
        }

         /// <summary>
        /// 判断类型是否是Nullable类型
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        public static bool IsNullable(Type t)
        {
            // True for any reference type and for Nullable<T>, so string and int? give true and
            // int gives false.
            return !t.IsValueType || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Nullable<>));
        }

        /// <summary>
        /// 返回该类型,如果是Nullable类型则返回字段类型
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        public static Type GetCoreType(Type t)
        {
            // int? yields int, while string, int and a null argument come back unchanged.
            if (t != null && IsNullable(t))
            {
                if (!t.IsValueType)
                {
                    return t;
                }
                else
                {
                    return Nullable.GetUnderlyingType(t);
                }
            }
            else
            {
                return t;
            }
        }

         /// <summary>
          /// 使用反射调用对象方法
         /// </summary>
         /// <param name="target">执行方法的对象</param>
         /// <param name="paramsobj">一个object[],第一个为方法名，第二个为参数集合</param>
         /// <returns></returns>
        public static object InvokeMethod(object target, object paramsobj)
        {
            object result = null;
            try
            {
                // The payload is expected as object[] { methodName, argumentArray }, and any other
                // shape, including an empty array, returns null without a call.
                if (paramsobj != null && paramsobj is object[])
                {
                    var value = (paramsobj as object[]).ToList();
                    if (value.Count > 1)
                    {
                        // A null method name returns null before any reflection is done.
                        if (value[0] == null)
                        {
                            return result;
                        }
                        var type = target.GetType();
                        string methodName = value[0].ToString();
                        object[] args = new object[0];
                        List<Type> typeList = new List<Type>();
                        MethodInfo[] methodArgs = type.GetMethods();
                        // With an argument array present, every public method is scanned, and only
                        // one with the same name and the same parameter count is a candidate.
                        if (value[1] != null)
                        {
                            if (value[1] is object[])
                            {
                                args = value[1] as object[];
                            }

                            foreach (var item in methodArgs)
                            {
                                if (item.Name == methodName)
                                {
                                    var methodParameters = item.GetParameters();
                                    if (methodParameters.Length == args.Length)
                                    {
                                        object[] newArgs = value[1] as object[];
                                        foreach (var od in newArgs)
                                        {
                                            if (od != null)
                                            {
                                                typeList.Add(od.GetType());
                                            }
                                            else
                                            {
                                                typeList.Add(null);
                                            }
                                        }

                                        //用于判断参数是否合法
                                        bool isCanNotIvk = false;
                                        //循环方法的参数判断是否类型相同
                                        for (int i = 0; i < methodParameters.Length; i++)
                                        {
                                            // Runtime types must equal the parameter types
                                            // exactly, with no conversion or base-type match, so
                                            // passing int 5 to a long parameter rejects the
                                            // overload and null is returned. A null argument
                                            // matches any parameter.
                                            if (typeList[i] != null && methodParameters[i].ParameterType != typeList[i])
                                            {
                                                isCanNotIvk = true;
                                            }
                                        }

                                        if (!isCanNotIvk)
                                        {
                                            // The first candidate that passes is invoked and the
                                            // search stops, so the overload chosen depends on
                                            // GetMethods order.
                                            result = item.FastInvoke(target, newArgs);
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            var method_Name = value[0].ToString();
                            // A null argument array means a parameterless call by name. An unknown
                            // or overloaded name makes GetMethod fail, and that error is logged
                            // and null returned.
                            result = target.GetType().GetMethod(method_Name).Invoke(target, null);
                        }
                    }
                    else if (value.Count == 1)
                    {
                        var method_Name = value[0].ToString();
                        result = target.GetType().GetMethod(method_Name).Invoke(target, null);
                    }
                }
            }
            catch (Exception ex)
            {
                ProxyLogger.Error(ex.Message + "\r\n" + ex.StackTrace); 
            }
            return result;
        }

        /// <summary>
        /// 使用反射动态设置对象属性
        /// </summary>
        /// <param name="target"></param>
        /// <param name="paramsObj">一个object[]存放两个参数，属性名和值</param>
        /// <returns></returns>
        public static bool InvokeSetPropertyValue(object target, object paramsobj)
        {
            // Succeeds only for a two-element object[] naming an existing public property.
            if (paramsobj != null && paramsobj is object[])
            {
                var value = (paramsobj as object[]).ToList();
                if (value.Count == 2)
                {
                    // A null name element throws here, and nothing in this method catches it.
                    var property_Name = value[0].ToString();
                    if (!string.IsNullOrEmpty(property_Name))
                    {
                        var property = target.GetType().GetProperty(property_Name);
                        if (property != null)
                        {
                            var proValue = value[1];
                            // A null value is never assigned and returns false, so a property
                            // cannot be cleared to null through this method.
                            if (proValue != null)
                            {
                                property.FastSetValue(target, proValue);
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }
         /// <summary>
         /// 使用反射动态获取对象属性值
         /// </summary>
         /// <param name="target"></param>
         /// <param name="propertyName">属性名</param>
         /// <returns></returns>
        public static object InvokeGetPropertyValue(object target, string propertyName)
        {
            // Null is returned both for an empty or missing property name and for a property whose
            // value is null, so callers cannot tell the two apart; a null target throws.
            if (!string.IsNullOrEmpty(propertyName))
            {
                var property = target.GetType().GetProperty(propertyName);
                if (property != null)
                {
                    return property.FastGetValue(target);
                }
            }
            return null; 
        }

        /// <summary>
        /// 转换对象为DataTable
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static DataTable ModelConvertDataTable(object model)
        {
            try
            {
                // A null model returns null, and any exception during conversion is logged and
                // also returns null.
                if (model != null)
                {
                    Type temp = model.GetType();
                    PropertyInfo[] oProps = temp.GetProperties(BindingFlags.Public | BindingFlags.Instance);
                    DataTable result = new DataTable(model.GetType().Name);
                    foreach (PropertyInfo pi in oProps)
                    {
                        result.Columns.Add(new DataColumn(pi.Name, GetCoreType(pi.PropertyType)));
                    }

                    // An object with no public instance properties gives a table with no columns
                    // and no rows.
                    if (result.Columns.Count > 0)
                    {
                        DataRow newRow = result.NewRow();
                        for (int i = 0; i < result.Columns.Count; i++)
                        {
                            // Each column was created from oProps, so the lookup by name finds its
                            // property.
                            PropertyInfo pf = oProps.FirstOrDefault(v => v.Name == result.Columns[i].ColumnName);
                            if (pf != null)
                            {
                                // Null property values are stored as DBNull.Value, the DataRow
                                // marker for a missing value.
                                newRow[result.Columns[i].ColumnName] = pf.FastGetValue(model) ?? DBNull.Value;
                            }
                        }

                        result.Rows.Add(newRow);
                    }
                    return result;
                }
            }
            catch (Exception e)
            {
                ProxyLogger.Error(e.Message + "\r\n" + e.StackTrace); 
            }
            return null;
        }
    }

    /// <summary>
    /// DataTable与对象转换
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class ModelConvertHelper<T> where T : new()
    {
        /// <summary>
        /// DataTable转换为对象
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static IList<T> ConvertToModel(DataTable dt)
        {
            // 定义集合
            IList<T> ts = new List<T>();
            string tempName = "";
            // An empty table yields an empty list, and a null table throws.
            foreach (DataRow dr in dt.Rows)
            {
                T t = new T();
                // 获得此模型的公共属性
                PropertyInfo[] propertys = t.GetType().GetProperties();
                foreach (PropertyInfo pi in propertys)
                {
                    tempName = pi.Name;
                    // 检查DataTable是否包含此列
                    if (dt.Columns.Contains(tempName))
                    {
                        // Read-only properties are skipped even when a column of the same name
                        // exists.
                        if (pi.CanWrite)
                        {
                            object value = dr[tempName];
                            // DBNull cells leave the property at the value set by the T
                            // constructor. A column whose type differs from the property type,
                            // such as an int column for a long property, makes SetValue throw out
                            // of this method.
                            if (value != DBNull.Value)
                                pi.SetValue(t, value, null);
                        }
                    }
                }
                ts.Add(t);
            }
            return ts;
        }
    }
}
