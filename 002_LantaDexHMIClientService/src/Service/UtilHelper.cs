/*
 * Tells whether an exception is a connection failure that should only be traced: a WCF
 * FaultException, EndpointNotFoundException or SocketException anywhere along the InnerException
 * chain gives true, and null gives false.
 */
using System;
using System.ServiceModel;
using DIAView.Common.Log;

namespace LantaDex.HMI.ClientService.Service
{
    public class UtilHelper
    {
        public static bool IsSuppressException(Exception ex)
        {
            if (ex == null)
                return false;
            if (ex is FaultException || ex is EndpointNotFoundException)
            {
                Logger.Trace(ex.Message);
                return true;
            }
            if (ex is System.Net.Sockets.SocketException)
            {
                Logger.Trace(ex.Message);
                return true;
            }
            return IsSuppressException(ex.InnerException);
        }
    }
}
