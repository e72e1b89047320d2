// Stands for the Prime31 plugins' helper Prime31.Utils: logs an object as JSON.
using JsonFx.Json;
using UnityEngine;

namespace Prime31
{
	public static class Utils
	{
		public static void logObject(object obj)
		{
			Debug.Log(JsonWriter.Serialize(obj));
		}
	}
}
