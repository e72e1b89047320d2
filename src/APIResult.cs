/// <summary>
/// The server's answer envelope; resultObj is the payload as a JSON document in a string.
/// </summary>
public class APIResult
{
	public bool isSuccess;
	public string resultObj;
}
