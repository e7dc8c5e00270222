// Stand-in for JsonFx's JsonFx.Json.JsonWriter: serialisation hands on to Newtonsoft.Json.
using Newtonsoft.Json;

namespace JsonFx.Json {
    public static class JsonWriter {
        // Public fields and properties of plain objects, dictionaries and lists, as JSON text.
        public static string Serialize(object value) {
            return JsonConvert.SerializeObject(value);
        }
    }
}
