using System;
using System.Runtime.CompilerServices;
using ProxyRuntime;

namespace ProxyRuntime
{
	internal class DelegateProxyResolver
	{
		internal static System.Reflection.Module TargetModule;

		[MethodImpl(MethodImplOptions.NoInlining)]
		static DelegateProxyResolver()
		{
			TargetModule = typeof(DelegateProxyResolver).Assembly.ManifestModule;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void InitializeProxyFields(int typemdt)
		{
			// The argument is offset into a type token, and that type is resolved in this module.
			Type type = DelegateProxyResolver.TargetModule.ResolveType(33554432 + typemdt);
			foreach (System.Reflection.FieldInfo fieldInfo in type.GetFields())
			{
				// Each field's token plus a fixed offset must resolve to a method whose signature
				// matches the delegate type.
				System.Reflection.MethodInfo method = (System.Reflection.MethodInfo)DelegateProxyResolver.TargetModule.ResolveMethod(fieldInfo.MetadataToken + 100663296);
				// Only static fields can be set this way.
				fieldInfo.SetValue(null, (MulticastDelegate)Delegate.CreateDelegate(type, method));
			}
		}

		internal delegate void ProxyDelegate(object o);
	}
}
