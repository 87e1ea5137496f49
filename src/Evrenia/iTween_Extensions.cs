/*
 * Wraps iTween.MoveTo as a GameObject extension, packing the arguments into iTween's hash keys and
 * passing the ease type as its name string.
 */
using UnityEngine;
using iGUI;

namespace Evrenia
{
	public static class iTween_Extensions
	{
		public static void MoveTo(this GameObject go, Vector3 position, float time, float delay, EaseType easeType, GameObject onCompleteTarget, string onComplete, object onCompleteParams)
		{
			iTween.MoveTo(go, iTween.Hash("position", position, "time", time, "delay", delay, "easeType", easeType.ToString(),
		        "oncomplete", onComplete, "oncompletetarget", onCompleteTarget, "oncompleteparams", onCompleteParams));
		}
	}
}
