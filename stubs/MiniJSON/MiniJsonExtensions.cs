// Stand-in for MiniJSON's MiniJsonExtensions (JSON text helpers): writes a Hashtable as JSON through
// System.Text.Json.
using System.Collections;
using System.Text.Encodings.Web;
using System.Text.Json;

public static class MiniJsonExtensions
{
	static readonly JsonSerializerOptions options = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

	public static string toJson(this Hashtable obj)
	{
		return JsonSerializer.Serialize(obj, options);
	}
}
