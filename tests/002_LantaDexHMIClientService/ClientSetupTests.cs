using System.Collections.Generic;
using System.Data;
using LantaDex.HMI.ClientService.Common;
using Xunit;

namespace LantaDex.Tests.HMIClientService
{
    /// <summary>
    /// How the client reaches the server, and the tables it hands to the HMI.
    /// </summary>
    public class ClientSetupTests
    {
        [Theory]
        [InlineData(ServiceClientBindingType.Http, "http://127.0.0.1:8001/ProjectService")]
        [InlineData(ServiceClientBindingType.Tcp, "net.tcp://127.0.0.1:8000/ProjectService")]
        [InlineData(ServiceClientBindingType.Pipe, "net.pipe://127.0.0.1/ProjectService")]
        public void ServiceClient_AddressFollowsTheBinding(ServiceClientBindingType binding, string address)
        {
            // Http serves on the port after the one configured; a pipe has no port.
            var client = ServiceClientHelper.GetInstance().CreateServiceClient(binding, ClientType.ProjectService, "127.0.0.1:8000", "client-1");

            Assert.Equal(address, (string)client.Endpoint.Address.Uri.ToString());
        }

        [Fact]
        public void ToDataTable_GivesAColumnPerPropertyAndARowPerItem()
        {
            var table = ClientHelper.ToDataTable(new List<Row> { new Row { Name = "A", Level = 1 }, new Row { Name = "B" } });

            Assert.Equal(new[] { "Name", "Level" }, new[] { table.Columns[0].ColumnName, table.Columns[1].ColumnName });
            Assert.Equal(typeof(int), table.Columns["Level"].DataType);
            Assert.Equal(1, table.Rows[0]["Level"]);
            Assert.Equal(System.DBNull.Value, table.Rows[1]["Level"]);
        }

        [Fact]
        public void ModelConvertDataTable_TakesANullableAndANullProperty()
        {
            var table = ClientHelper.ModelConvertDataTable(new Row { Level = 2 });

            Assert.Equal(typeof(int), table.Columns["Level"].DataType);
            Assert.Equal(2, table.Rows[0]["Level"]);
            Assert.Equal(System.DBNull.Value, table.Rows[0]["Name"]);
        }

        public class Row
        {
            public string Name { get; set; }

            public int? Level { get; set; }
        }
    }
}
