// Unity engine stand-in: SystemInfo; the device id is derived from the data folder, so it is stable per install.
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier
		{
			get
			{
				byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(Application.persistentDataPath ?? ""));
				return System.Convert.ToHexString(hash).ToLowerInvariant();
			}
		}
	}
}
