// Stand-in for the Unity engine (not rebuilt): HideInInspector – an editor hint (no effect).
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute
	{
	}
}
