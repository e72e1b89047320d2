/*
 * Holds one art entry's text values and its MapData array behind get/set properties; maps is null
 * until set, and the getter hands back the stored array itself.
 */
using UnityEngine;

public class ArtData
{
	private string a_id;
	private string a_index;
	private string a_name;
	private string a_bgasset;

	private MapData[] a_maps;

	public ArtData()
	{}

	public string id{get{return a_id;}set{a_id = value;}}
	public string index{get{return a_index;}set{a_index = value;}}
	public string name{get{return a_name;}set{a_name = value;}}
	public string bgasset{get{return a_bgasset;}set{a_bgasset = value;}}
	public MapData[] maps{get{return a_maps;}set{a_maps = value;}}
}
