/// <summary>
/// Holds seven text values, each property reading and writing its own private field with no
/// parsing, checks or defaults, so every property is null until set and time and index keep
/// whatever text they were given, even numeric-looking text.
/// </summary>
public class MapTalkData  {
	
	private string t_mapid;
	private string t_time;
	private string t_index;
	private string t_name;
	private string t_position;
	private string t_icon;
	private string t_content;

	public string mapid
	{
		get {return t_mapid;}
		set {t_mapid = value;}
	}
	public string time
	{
		get {return t_time;}
		set {t_time = value;}
	}
	public string index
	{
		get {return t_index;}
		set {t_index = value;}
	}
	public string name
	{
		get {return t_name;}
		set {t_name = value;}
	}
	public string position
	{
		get {return t_position;}
		set {t_position = value;}
	}
	public string icon
	{
		get {return t_icon;}
		set {t_icon = value;}
	}
	public string content
	{
		get {return t_content;}
		set {t_content = value;}
	}
	
}
