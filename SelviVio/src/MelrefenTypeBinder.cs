using System;
using System.Runtime.Serialization;

namespace SelviVio
{
	/// <summary>
	/// Lets the BinaryFormatter make only the types that travel in the protocol: SelviVio's own, and
	/// the framework's values and generic collections that their fields hold. Any other type in a
	/// received object is refused.
	/// </summary>
	internal class MelrefenTypeBinder : SerializationBinder
	{
		// System.Type fields (DokumentId.RecordType) are written through UnitySerializationHolder.
		private static readonly Type[] rammeverkTyper = { typeof(object), typeof(string), typeof(decimal), typeof(DateTime),
			typeof(Guid), typeof(Version), typeof(Nullable<>), typeof(System.Drawing.Color), Type.GetType("System.UnitySerializationHolder") };

		public override Type BindToType(string assemblyName, string typeName)
		{
			Type type = Type.GetType(typeName + ", " + assemblyName);
			if (type == null || !ErTillatt(type))
				throw new SerializationException("Typen " + typeName + " hører ikke til protokollen");
			return type;
		}

		private static bool ErTillatt(Type type)
		{
			if (type.IsArray)
				return ErTillatt(type.GetElementType());
			if (type.IsGenericType)
			{
				foreach (Type argument in type.GetGenericArguments())
					if (!ErTillatt(argument))
						return false;
				type = type.GetGenericTypeDefinition();
			}
			return type.Assembly == typeof(MelrefenTypeBinder).Assembly || type.IsPrimitive || type.IsEnum
				|| type.Namespace == "System.Collections.Generic" || Array.IndexOf(rammeverkTyper, type) >= 0;
		}
	}
}
