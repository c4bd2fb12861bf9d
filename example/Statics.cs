using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

/// <summary>
/// A fresh start of the app: the scripts' static fields go back to the values they had when the program
/// started (Unity reloads them with the app; the start can be restarted within one process).
/// </summary>
public static class Statics
{
	static List<(FieldInfo field, object value)> sSnapshot;

	/// <summary>Takes the snapshot on the first call, restores it on every later one.</summary>
	public static void Restore()
	{
		Type[] aTypes = typeof(GameManager).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters).ToArray();
		if (sSnapshot == null)
		{
			foreach (Type aType in aTypes) RuntimeHelpers.RunClassConstructor(aType.TypeHandle);
			sSnapshot = aTypes
				.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				.Where(f => !f.IsLiteral && !f.IsInitOnly)
				.Select(f => (f, Copy(f.GetValue(null))))
				.ToList();
			return;
		}
		foreach (var (aField, aValue) in sSnapshot) aField.SetValue(null, Copy(aValue));
		ResetGenericSingletons(aTypes);
	}

	static object Copy(object iValue)
	{
		if (iValue is Array aArray) return aArray.Clone();
		if (iValue is System.Collections.ICollection && iValue.GetType().GetConstructor(new[] { iValue.GetType() }) is ConstructorInfo aCopy) return aCopy.Invoke(new[] { iValue });
		return iValue;
	}

	/// <summary>EL_Singleton&lt;T&gt; keeps one instance field per T.</summary>
	static void ResetGenericSingletons(Type[] iTypes)
	{
		foreach (Type aType in iTypes)
		{
			for (Type t = aType.BaseType; t != null; t = t.BaseType)
			{
				if (!t.IsGenericType) continue;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly))
				{
					if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, null);
				}
			}
		}
	}
}
