/*
 * Holds one exercise entry read from an XML element. ParseXML first resets every field to its
 * default, then overwrites each field whose attribute is present, and finally builds the frame
 * command list from the element's frame children. Apart from anim and animset, the attributes are
 * independent of one another. AppMain.CheckForUnusedAnims reads animname from these objects to
 * match entries against the body animator's clips.
 */
using System.Collections.Generic;
using System.Xml;
using System;
using UnityEngine;

public class AnimationDef
{
    /// <summary>
    /// Only one of animset and animname is filled by ParseXML; the other stays empty.
    /// </summary>
    public string animset;
    public string title;
    public string animname;
    public string camera;
    public float cameraTime;
    public int time;
    public int count;
    public int numAnims;
    public int body;
    public bool weights;
    /// <summary>
    /// A value of -1 means the chair attribute was absent.
    /// </summary>
    public int chair;
    public bool bottle;
    /// <summary>
    /// Although it is a float, ParseXML reads it with XmlConvert.ToInt32, so only whole numbers
    /// parse; a value such as "2.5" throws.
    /// </summary>
    public float blend_frames;
    public int clipFrames;
    public ModifyType modify;
    public int modify_set;
    public bool end;
    public bool musicLink;
    public bool exercise_done;
    public bool finished;
    public bool beginner;
    public bool intermediate;
    public bool advanced;
    
    /// <summary>
    /// ParseXML assigns this only when frame children exist. It stays null for an element with no
    /// frames, so callers must check for null before iterating.
    /// </summary>
    public List<FrameCommand> frameCommands;
    
    public void ParseXML(XmlNode exerciseNode)
    {
        // Resetting first means that an attribute missing from the element takes its default value
        // rather than one left from an earlier parse.
        animset = string.Empty;
        animname = string.Empty;
        title = string.Empty;
        count = 0;
        time = 0;
        numAnims = 0;
        camera = string.Empty;
        cameraTime = 1;
        body = 0;
        weights = false;
        bottle = false;
        chair = -1;
        blend_frames = 0;
        modify = ModifyType.none;
        modify_set = 1; // 1 is default
        clipFrames = 0;
        end = false;
        musicLink = false;
        exercise_done = false;
        finished = false;
        // All three difficulty flags default to true, so an entry that omits them is marked for
        // every level.
        beginner = true;
        intermediate = true;
        advanced = true;
        
        XmlNode animNode;
        // GetNamedItem returns null for an absent attribute. anim is checked first, so if both
        // anim and animset are present, animset is ignored. If neither is present, the error is
        // logged but parsing continues with both names empty.
        if ((animNode = exerciseNode.Attributes.GetNamedItem("anim")) != null)
        {
            animname = animNode.InnerText;
        }
        else if ((animNode = exerciseNode.Attributes.GetNamedItem("animset")) != null)
        {
            animset = animNode.InnerText;
        }
        else
        {
            Debug.LogError("Missing animation name in XML");
        }

        if ((animNode = exerciseNode.Attributes.GetNamedItem("title")) != null)
        {
            title = animNode.InnerText;
        }
        if ((animNode = exerciseNode.Attributes.GetNamedItem("count")) != null)
        {
            // Convert.ToInt16 throws an OverflowException outside -32768..32767 even though count
            // is an int. Nothing in this method catches exceptions, so a malformed value stops the
            // parse with the later fields at their defaults.
            count = Convert.ToInt16(animNode.InnerText);
        }
        if ((animNode = exerciseNode.Attributes.GetNamedItem("time")) != null)
        {
            time = XmlConvert.ToInt32(animNode.InnerText);
        }
        if ((animNode = exerciseNode.Attributes.GetNamedItem("anims")) != null)
        {
            numAnims = XmlConvert.ToInt32(animNode.InnerText);
        }
        if ((animNode = exerciseNode.Attributes.GetNamedItem("camera")) != null)
        {
            camera = animNode.InnerText;
        }
        if ((animNode = exerciseNode.Attributes.GetNamedItem("camera_time")) != null)
        {
            cameraTime = XmlConvert.ToSingle(animNode.InnerText);
        }
        if ((animNode = exerciseNode.Attributes.GetNamedItem("body")) != null)
        {
            body = XmlConvert.ToInt32(animNode.InnerText);
        }
        if ((animNode = exerciseNode.Attributes.GetNamedItem("weights")) != null)
        {
            // XmlConvert.ToBoolean accepts only "true", "false", "1" or "0", ignoring surrounding
            // whitespace. Forms such as "True" throw.
            weights = XmlConvert.ToBoolean(animNode.InnerText);
        }
        if ((animNode = exerciseNode.Attributes.GetNamedItem("bottle")) != null)
        {
            bottle = XmlConvert.ToBoolean(animNode.InnerText);
        }
        if ((animNode = exerciseNode.Attributes.GetNamedItem("chair")) != null)
        {
            chair = XmlConvert.ToInt32(animNode.InnerText);
        }
        if ((animNode = exerciseNode.Attributes.GetNamedItem("blend_frames")) != null)
        {
            blend_frames = XmlConvert.ToInt32(animNode.InnerText);
        }
        if ((animNode = exerciseNode.Attributes.GetNamedItem("modify")) != null)
        {
            // Enum.Parse is case-sensitive and throws an ArgumentException for an unknown name. It
            // also accepts a numeric string.
            modify = (ModifyType)Enum.Parse(typeof(ModifyType), animNode.InnerText);
        }
        if ((animNode = exerciseNode.Attributes.GetNamedItem("modify_set")) != null)
        {
            modify_set = XmlConvert.ToInt32(animNode.InnerText);
        }
        if ((animNode = exerciseNode.Attributes.GetNamedItem("clip_frames")) != null)
        {
            clipFrames = XmlConvert.ToInt32(animNode.InnerText);
        }
        if ((animNode = exerciseNode.Attributes.GetNamedItem("end")) != null)
        {
            end = XmlConvert.ToBoolean(animNode.InnerText);
        }
        if ((animNode = exerciseNode.Attributes.GetNamedItem("finished")) != null)
        {
            finished = XmlConvert.ToBoolean(animNode.InnerText);
        }
        if ((animNode = exerciseNode.Attributes.GetNamedItem("music_link")) != null)
        {
            musicLink = XmlConvert.ToBoolean(animNode.InnerText);
        }
        if ((animNode = exerciseNode.Attributes.GetNamedItem("exercise_done")) != null)
        {
            exercise_done = XmlConvert.ToBoolean(animNode.InnerText);
        }
        if ((animNode = exerciseNode.Attributes.GetNamedItem("beginner")) != null)
        {
            beginner = XmlConvert.ToBoolean(animNode.InnerText);
        }
        if ((animNode = exerciseNode.Attributes.GetNamedItem("intermediate")) != null)
        {
            intermediate = XmlConvert.ToBoolean(animNode.InnerText);
        }
        if ((animNode = exerciseNode.Attributes.GetNamedItem("advanced")) != null)
        {
            advanced = XmlConvert.ToBoolean(animNode.InnerText);
        }

        
        // "frame" selects only direct children with that name, in document order, so the commands
        // keep the order they have in the XML.
        XmlNodeList frameNodes = exerciseNode.SelectNodes("frame");
        if (frameNodes.Count > 0)
        {
            frameCommands = new List<FrameCommand>();
            foreach (XmlNode frameNode in frameNodes)
            {
                FrameCommand frameCommand = new FrameCommand();
                
                frameCommand.ParseXML(frameNode);
                
                frameCommands.Add(frameCommand);
            }
        }
    }
}
