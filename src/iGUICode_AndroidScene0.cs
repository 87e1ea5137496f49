/*
 * Exposes the most recent instance to run Awake through a static getter, which returns null until
 * one has run.
 */
using UnityEngine;
using iGUI;

public class iGUICode_AndroidScene0 : MonoBehaviour
{
	[HideInInspector]
	public iGUILoadingIndicator loadingIndicator1;
	[HideInInspector]
	public iGUIRoot root;
	
	static iGUICode_AndroidScene0 instance;
	
	void Awake() 
	{ 
		instance = this; 
	}
	
	public static iGUICode_AndroidScene0 getInstance()
	{
		return instance;
	}
}
