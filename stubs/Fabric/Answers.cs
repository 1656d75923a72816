// Stand-in for Fabric Answers (Fabric.Answers.Answers): custom events are accepted and written to the log.
using System.Collections.Generic;
using UnityEngine;

namespace Fabric.Answers
{
	public class Answers
	{
		public static void LogCustom(string eventName, Dictionary<string, object> customAttributes = null)
		{
			Debug.Log("Answers: " + eventName);
		}
	}
}
