// Replacement for the TinyJson library's writer: hands on to System.Text.Json, fields included.
using System.Text.Json;

namespace TinyJson
{
    public static class JSONWriter
    {
        public static string ToJson(object item) { return JsonSerializer.Serialize(item, item.GetType(), new JsonSerializerOptions { IncludeFields = true }); }
    }
}
