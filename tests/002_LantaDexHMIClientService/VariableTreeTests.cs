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

        [Fact]
        public void AVariableWithoutAName_IsInsertedIntoTheList_AndRemovedFromIt()
        {
            // Insert, unlike Add, takes a variable whose name is not set yet.
            var variables = new VariableCollection();
            var unnamed = new AnalogVariable();

            variables.Insert(0, unnamed);
            Assert.Same(unnamed, variables[0]);

            variables.Remove(unnamed);
            Assert.Equal(0, variables.Count);
        }
    }
}
