/*
 * Converts objects to JSON and back with JavaScriptSerializer, returning null for null or empty
 * input and for any serializer error, which it swallows.
 */
using System;
using System.Web.Script.Serialization; 


namespace LantaDex.HMI.ClientService.Helper
{
    public class SerializeHelper
    {
        #region 序列化Object对象

        public static string SerialzieObj(object objSerialzie)
        {
            if (objSerialzie == null)
            {
                return null;
            }
            string strReturn = null;
            // Errors are caught and dropped, so a null result can mean null input or a failed
            // serialization.
            try
            {
                JavaScriptSerializer serializer = new JavaScriptSerializer();
                strReturn = serializer.Serialize(objSerialzie);
            }

            catch (Exception)
            {

            }
            return strReturn;
        }
        #endregion

        public static object DeSerializeObj(string jsonData)
        {
            if (string.IsNullOrEmpty(jsonData))
            {
                return null;
            }
            object item=null;
            try
            {
                JavaScriptSerializer deserialize = new JavaScriptSerializer();
                // Reading into object gives an untyped result that is not bound to any model
                // class.
                item = deserialize.Deserialize<object>(jsonData);
            }

            catch (Exception)
            {

            }
            return item;
        }
    }
}
