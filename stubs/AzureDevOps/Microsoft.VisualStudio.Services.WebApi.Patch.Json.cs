// Stand-in for the Microsoft.VisualStudio.Services.WebApi.Patch.Json namespace: a JSON patch
// document, written as the REST API takes it ([{"op":"add","path":...,"value":...}]).
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace Microsoft.VisualStudio.Services.WebApi.Patch.Json
{
    public class JsonPatchDocument : List<JsonPatchOperation>
    {
    }

    public class JsonPatchOperation
    {
        [JsonProperty("op")]
        [JsonConverter(typeof(StringEnumConverter), typeof(CamelCaseNamingStrategy))]
        public Operation Operation { get; set; }

        [JsonProperty("path")]
        public string Path { get; set; }

        [JsonProperty("value")]
        public object Value { get; set; }
    }
}
