using LantaDex.HMI.ClientService.Variable;
using Xunit;

namespace LantaDex.Tests.HMIClientService
{
    /// <summary>
    /// The client's variable tree: the variables a group holds, in order and by name.
    /// </summary>
    public class VariableTreeTests
    {
        [Fact]
        public void RemovingASecondVariableOfAName_KeepsTheFirstFoundByIt()
        {
            // Insert, unlike Add, takes a name already held; the name keeps finding the first.
            var variables = new VariableCollection();
            var first = new AnalogVariable { Name = "Level" };
            var second = new AnalogVariable { Name = "LEVEL" };
            variables.Add(first);
            variables.Insert(0, second);

            variables.Remove(second);

            Assert.Same(first, variables["Level"]);
        }
    }
}
