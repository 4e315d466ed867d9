using System;
using System.ServiceModel;

namespace LantaDex.HMI.ClientService.UtilityServiceReference
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [ServiceContract(ConfigurationName = "UtilityServiceReference.UtilityService", Namespace = "http://www.LantaDex.com/")]
    public
    interface UtilityService
    {

        [OperationContract(Action = "http://www.LantaDex.com/UtilityService/SendHeartbeat", ReplyAction = "http://www.LantaDex.com/UtilityService/SendHeartbeatResponse")]
        string SendHeartbeat();

        [OperationContract(Action = "http://www.LantaDex.com/UtilityService/GetServerDateTime", ReplyAction = "http://www.LantaDex.com/UtilityService/GetServerDateTimeResponse")]
        System.DateTime GetServerDateTime();
    }
}
