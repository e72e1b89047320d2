// Stands for JsonFx.Json.JsonWriter (JsonFx 1.x): writes an object as JSON text through Newtonsoft.Json.
using System.IO;

namespace JsonFx.Json
{
	public class JsonWriter
	{
		public static string Serialize(object value)
		{
			StringWriter output = new StringWriter();
			JsonMapping.CreateSerializer().Serialize(output, value);
			return output.ToString();
		}
	}
}
