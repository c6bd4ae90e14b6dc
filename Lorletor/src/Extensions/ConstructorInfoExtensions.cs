/*
 * Turns a constructor's parameter list into C# source text. Each parameter's type name and each
 * parameter's name are read into separate lists, paired by index into declarations, and the
 * declarations are joined with ", " into one signature. The type names can be short or fully
 * qualified; every overload without the flag passes false, so short names are the default.
 */
using System.Collections.Generic;
using System.Reflection;
using JetBrains.Annotations;

namespace Lorletor.Extensions
{
	public static class ConstructorInfoExtensions
	{
		public static string GetParametersSignatureInCSharpSyntax([NotNull] this ConstructorInfo constructor)
		{
			return GetParametersSignatureInCSharpSyntax(constructor, false);
		}

		public static string GetParametersSignatureInCSharpSyntax([NotNull] this ConstructorInfo constructor, bool useFullyQualifiedTypeNames)
		{
			// With two parameters, the two declarations come out with ", " between them.
			return constructor.GetParameterDeclarationsInCSharpSyntax(useFullyQualifiedTypeNames).Join(", ");
		}

		[Pure, NotNull]
		public static IList<string> GetParameterDeclarationsInCSharpSyntax([NotNull] this ConstructorInfo constructor)
		{
			return GetParameterDeclarationsInCSharpSyntax(constructor, false);
		}

		[Pure, NotNull]
		public static IList<string> GetParameterDeclarationsInCSharpSyntax([NotNull] this ConstructorInfo constructor, bool useFullyQualifiedTypeNames)
		{
			// Both lists are built from GetParameters in declaration order, so index i names the
			// same parameter in each list.
			IList<string> parameterTypes = constructor.GetParameterTypeNamesInCSharpSyntax(useFullyQualifiedTypeNames);
			IList<string> parameterNames = constructor.GetParameterNames();
			List<string> parameterDeclarations = new List<string>();

			// The lists always have equal length, so bounding by the name count is enough; a
			// constructor with no parameters yields an empty list.
			for (int i = 0; i < parameterNames.Count; i++)
			{
				// Type first, then a space, then the name: a type name "int" and a parameter name
				// "count" give "int count".
				parameterDeclarations.Add(string.Format("{0} {1}", parameterTypes[i], parameterNames[i]));
			}

			return parameterDeclarations;
		}

		[Pure, NotNull]
		public static IList<string> GetParameterNames([NotNull] this ConstructorInfo constructor)
		{
			var parameterNames = new List<string>();

			foreach(ParameterInfo parameter in constructor.GetParameters())
			{
				parameterNames.Add(parameter.Name);
			}

			return parameterNames;
		}

		[Pure, NotNull]
		public static IList<string> GetParameterTypeNamesInCSharpSyntax([NotNull] this ConstructorInfo constructor)
		{
			return GetParameterTypeNamesInCSharpSyntax(constructor, false);
		}

		[Pure, NotNull]
		public static IList<string> GetParameterTypeNamesInCSharpSyntax([NotNull] this ConstructorInfo constructor, bool useFullyQualifiedTypeNames)
		{
			var parameterTypeNames = new List<string>();

			foreach(ParameterInfo parameter in constructor.GetParameters())
			{
				parameterTypeNames.Add(parameter.ParameterType.GetNameInCSharpSyntax(useFullyQualifiedTypeNames));
			}

			return parameterTypeNames;
		}
	}
}
