/*
 * Describes one song read from the XML child elements file, title, artist and album. Each field is
 * left empty when its element is missing.
 */
using System.Xml;
using UnityEngine;

public class CardioVO
{
    public string filename;
    public string title;
    public string artist;
    public string album;

    public AudioClip audioClip
    {
        get
        {
            // Resources.Load runs on every access and returns null when no AudioClip exists at
            // that path.
            return Resources.Load(filename) as AudioClip;
        }
    }

    public void ParseXML(XmlNode songNode)
    {
        filename = string.Empty;
        title = string.Empty;
        artist = string.Empty;
        album = string.Empty;


        XmlNode node;
        if ((node = songNode.SelectSingleNode("file")) != null)
        {
            filename = node.InnerText;
        }
        if ((node = songNode.SelectSingleNode("title")) != null)
        {
            title = node.InnerText;
        }
        if ((node = songNode.SelectSingleNode("artist")) != null)
        {
            artist = node.InnerText;
        }
        if ((node = songNode.SelectSingleNode("album")) != null)
        {
            album = node.InnerText;
        }
    }

}
