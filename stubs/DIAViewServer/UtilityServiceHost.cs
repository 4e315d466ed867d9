// Stand-in for the SCADA server: UtilityService (heartbeat and the server's clock).
using System;
using System.ServiceModel;
using LantaDex.HMI.ClientService.UtilityServiceReference;

namespace DIAViewServer
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class UtilityServiceHost : UtilityService
    {
        public string SendHeartbeat()
        {
            return "OK";
        }

        public DateTime GetServerDateTime()
        {
            return DateTime.Now;
        }
    }
}
