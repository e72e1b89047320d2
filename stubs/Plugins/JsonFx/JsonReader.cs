// Stands for JsonFx.Json.JsonReader (JsonFx 1.x): reads a JSON text into the game's types through Newtonsoft.Json.
using System.IO;
using Newtonsoft.Json;

namespace JsonFx.Json
{
	public class JsonReader
	{
		private readonly string input;

		public JsonReader(string input) : this(input, new JsonReaderSettings())
		{
		}

		public JsonReader(string input, JsonReaderSettings settings)
		{
			this.input = input;
		}

		/// <summary>
		/// Empty text reads as default(T); a value that does not fit its member throws.
		/// </summary>
		public T Deserialize<T>()
		{
			using (JsonTextReader reader = new JsonTextReader(new StringReader(input)))
			{
				return JsonMapping.CreateSerializer().Deserialize<T>(reader);
			}
		}
	}
}
