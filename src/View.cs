/*
 * Base screen holding an iGUI panel and an overridable orientation hook.
 */
using UnityEngine;
using iGUI;

using System.Xml.XPath;

public class View : MonoBehaviour
{
	public iGUIPanel panel;
	
	public virtual void OnOrientationChanged()
	{
	}

}
