// Stand-in for Unity's engine: the attributes scripts put on their classes and fields (editor hints; only
// SerializeField and RequireComponent have an effect here: Instantiate copies serialized fields, AddComponent
// adds the required components).
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
	public sealed class ExecuteInEditMode : Attribute { }
}

namespace UnityEngine.Serialization
{
	public sealed class FormerlySerializedAsAttribute : Attribute { public FormerlySerializedAsAttribute(string oldName) { } }
}

namespace UnityEngine.Assertions
{
	public static class Assert { }
}

namespace UnityEngine.Networking.Match
{
	public class MatchInfo { }
}
