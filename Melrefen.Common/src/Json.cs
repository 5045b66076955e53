/*
 * Thin wrappers over Newtonsoft.Json JsonConvert with its default settings, from objects to JSON
 * strings and back.
 */
using Newtonsoft.Json;

namespace Melrefen.Common
{
    public static class Json
    {
        public static string SerializeObject(object value)
        {
            return JsonConvert.SerializeObject(value);
        }

        public static T DeserializeObject<T>(string value)
        {
            return JsonConvert.DeserializeObject<T>(value);
        }
    }
}
