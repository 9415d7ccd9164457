using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Norvivia.C4.Tests
{
    public class DictionaryConverterTests : StandInTest
    {
        [Fact]
        public void ArrayValueIsKeptWhole()
        {
            // The connector sets its serializer settings, with the converter, as Json.NET's defaults.
            CreateConnector();

            var values = JsonConvert.DeserializeObject<Dictionary<string, object>>("{\"Ids\":[1,2],\"Name\":\"x\"}");

            Assert.Equal(new[] { 1, 2 }, ((JArray)values["Ids"]).ToObject<int[]>());
            Assert.Equal("x", values["Name"]);
        }
    }
}
