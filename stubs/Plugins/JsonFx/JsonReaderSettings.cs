// Stands for JsonFx.Json.JsonReaderSettings (JsonFx 1.x): the reader's options; the game only uses the defaults.
namespace JsonFx.Json
{
	public class JsonReaderSettings
	{
	}
}
