/*
 * Implements IVariableChangeBinding by forwarding each value reported from a report cell to the
 * applet service as a write to that variable.
 */
using LantaDex.HMI.DataSources.Interface;
using LantaDex.ReportComponent.Interfaces;

namespace LantaDex.HMI.Report.Implement
{
    public class VariableCellBinding : IVariableChangeBinding
    {
        private readonly IAppletService _service;

        public VariableCellBinding(IAppletService service)
        {
            _service = service;
        }

        public void NotifyHMIReport(string value, string variablePath)
        {
            // The parameter order differs: NotifyHMIReport receives (value, path), while SetValue
            // takes (path, value).
            _service.SetValue(variablePath, value);
        }
    }
}
