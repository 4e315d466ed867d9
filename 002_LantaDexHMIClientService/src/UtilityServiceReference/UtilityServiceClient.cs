namespace LantaDex.HMI.ClientService.UtilityServiceReference {
    using System;
    
    
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class UtilityServiceClient : System.ServiceModel.ClientBase<LantaDex.HMI.ClientService.UtilityServiceReference.UtilityService>, LantaDex.HMI.ClientService.UtilityServiceReference.UtilityService {
        
        public UtilityServiceClient() {
        }
        
        public UtilityServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public UtilityServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public UtilityServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public UtilityServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

		public string  SendHeartbeat()
        {
            return base.Channel.SendHeartbeat();
        }
        
        public System.DateTime GetServerDateTime()
        {
            return base.Channel.GetServerDateTime();
        }
    }
}
