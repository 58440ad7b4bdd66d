// Stand-in for the MiniJSON dictionary extension (MiniJsonExtensions, global namespace) that turns a dictionary into JSON text.
using System.Collections.Generic;

public static class MiniJsonExtensions
{
    public static string dictionaryToJsonMiniJSON(this Dictionary<string, object> obj) { return MiniJSON.Json.Serialize(obj); }
}
