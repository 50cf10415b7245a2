// Stand-in for the TinyJson single-file parser: hands on to System.Text.Json.
using System.Text.Json;

namespace TinyJson
{
    public static class JSONParser
    {
        public static T FromJson<T>(this string json)
        {
            return JsonSerializer.Deserialize<T>(json);
        }
    }
}
