/*
 * Holds one song entry read from an XML element.
 */
using UnityEngine;
using System.Xml;

public class SongDef {
	public string	id;
	public string	filename;
	public string	title;
	public string	artist;
	public string	album;
	
	// ------------------------------------------------------------------------------------------
	public void ParseXML(XmlNode songNode) {
		// The id attribute is read directly. The other fields start empty and are filled only from
		// child elements that exist, so a song without an album keeps an empty album.
		id = songNode.Attributes.GetNamedItem("id").Value;
		filename = string.Empty;
		title = string.Empty;
		artist = string.Empty;
		album = string.Empty;
		
		XmlNode node;
		if ((node = songNode.SelectSingleNode("file")) != null)	filename = node.InnerText;
		if ((node = songNode.SelectSingleNode("title")) != null)	title = node.InnerText;
		if ((node = songNode.SelectSingleNode("artist")) != null)	artist = node.InnerText;
		if ((node = songNode.SelectSingleNode("album")) != null)	album = node.InnerText;
	}
}
