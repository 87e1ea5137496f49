/*
 * Holds one frame's command parsed from an XML node: the id and command attributes are required,
 * while camera, camera_time and vo are optional. A vo attribute loads an AudioClip from Resources
 * under VO/, and if none is found it logs an error and leaves the field null.
 */
using System;
using System.Xml;
using UnityEngine;

public class FrameCommand {
	
	// static data
	public int frame;
	public string command;
	public string camera;
	public float camera_time;
	public AudioClip audioClip;
	
	public FrameCommand() {		
	}
	
	public void ParseXML (XmlNode node) {
		frame = Convert.ToInt32(node.Attributes.GetNamedItem("id").Value);
		command = node.Attributes.GetNamedItem("command").Value;
		
		XmlNode namedNode;
		if ((namedNode = node.Attributes.GetNamedItem("camera")) != null)
			camera = namedNode.InnerText;
		if ((namedNode = node.Attributes.GetNamedItem("camera_time")) != null)
			camera_time = XmlConvert.ToSingle(namedNode.InnerText);
		if ((namedNode = node.Attributes.GetNamedItem("vo")) != null) {
			audioClip = Resources.Load("VO/" + namedNode.InnerText) as AudioClip;
			if (audioClip == null) {
				Debug.LogError("Unable to load audio clip: " + namedNode.InnerText);
			}
		}
	}
}
