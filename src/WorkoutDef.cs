/*
 * Builds workout definitions from XML. WorkoutDef.ParseXML reads the id attribute and the title
 * child, then hands each days/day element to WorkoutDay.ParseXML. That method reads its id and
 * turns each animation/anim element into an AnimationDef in document order. Both replace earlier
 * content, so parsing the same object twice does not duplicate entries.
 */
using UnityEngine;
using System.Collections.Generic;

using System.Xml.XPath;
using System.Xml;

public class WorkoutDay
{
	public string id;
	public List<AnimationDef> animations = new List<AnimationDef>();
	
	public void ParseXML( XmlNode node )
	{
		// A node without an "id" attribute makes GetNamedItem return null, and reading Value then
		// throws.
		id = node.Attributes.GetNamedItem( "id" ).Value;
		animations.Clear();

		XmlNodeList anims = node.SelectNodes("animation/anim");
		foreach( XmlNode animNode in anims)
		{
			AnimationDef newAnimDef = new AnimationDef();
			newAnimDef.ParseXML( animNode );
			animations.Add( newAnimDef );
		}
	}
}

public class WorkoutDef
{
	public string id;
	public string title;
	public List<WorkoutDay> days = new List<WorkoutDay>();
	
	public void ParseXML( XmlNode node )
	{
		days = new List<WorkoutDay>();

		id = node.Attributes.GetNamedItem( "id" ).Value;
		title = node.SelectSingleNode( "title" ).InnerText;

		XmlNodeList dayList = node.SelectNodes("days/day");
		foreach( XmlNode dayNode in dayList)
		{
			WorkoutDay newDay = new WorkoutDay();
			newDay.ParseXML( dayNode );
			days.Add( newDay );
		}
	}
}
