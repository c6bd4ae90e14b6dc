/*
 * Turns a reflected Type into a name written as C# source would write it. The public overloads
 * funnel into TypeToCSharpName, which recurses through generic arguments and hands each
 * non-generic type to SimpleTypeToCSharpName for keyword aliasing. The fully-qualified flag is
 * passed down to every argument, but it affects only non-generic names, because a generic type's
 * own name always comes from Type.Name.
 */
using System;
using System.Collections.Generic;

namespace Lorletor.Extensions
{
    /// <summary>
    /// Utility for using generic types.
    /// </summary>
    public static class TypeExtensions
    {
        public static String GetNameInCSharpSyntax(this Type type)
        {
            // Defaults to short names.
            return type.GetNameInCSharpSyntax(false);
        }
        
        public static String GetNameInCSharpSyntax(this Type type, Boolean useFullyQualifiedTypeNames)
        {
            return TypeToCSharpName(type, useFullyQualifiedTypeNames);
        }

        private static String TypeToCSharpName(Type type, Boolean useFullyQualifiedNames)
        {
            if (type.IsGenericType)
            {
                // Type.Name carries an arity suffix such as List`1, and everything from the
                // backtick on is cut, leaving List.
                var genericTypeName = type.Name.IndexOf("`") < 0 ? type.Name : type.Name.Substring(0, type.Name.IndexOf("`"));
                IList<String> genericArgumentTypeNames = new List<String>();
                foreach(Type genericArgumentType in type.GetGenericArguments())
                {
                    // Recursion handles nested generics: for Dictionary<String, List<Int32>> the
                    // inner List<int> is named before the outer type is formatted.
                    genericArgumentTypeNames.Add(TypeToCSharpName(genericArgumentType, useFullyQualifiedNames));
                }
                return String.Format("{0}<{1}>", genericTypeName, genericArgumentTypeNames.Join(", "));
            }
            else
            {
                return SimpleTypeToCSharpName(type, useFullyQualifiedNames);
            }
        }

        private static String SimpleTypeToCSharpName(Type type, Boolean useFullyQualifiedNames)
        {
            String cSharpRepresentation;
            // Matches on FullName, so only the System types get their C# keyword, and a user type
            // named Int32 in another namespace falls to the default branch.
            switch (type.FullName)
            {
                case "System.Boolean":      cSharpRepresentation = "bool";         break;
                case "System.Byte":         cSharpRepresentation = "byte";         break;
                case "System.SByte":        cSharpRepresentation = "sbyte";        break;
                case "System.Char":         cSharpRepresentation = "char";         break;
                case "System.Decimal":      cSharpRepresentation = "decimal";      break;
                case "System.Double":       cSharpRepresentation = "double";       break;
                case "System.Single":       cSharpRepresentation = "float";        break;
                case "System.Int32":        cSharpRepresentation = "int";          break;
                case "System.UInt32":       cSharpRepresentation = "uint";         break;
                case "System.Int64":        cSharpRepresentation = "long";         break;
                case "System.UInt64":       cSharpRepresentation = "ulong";        break;
                case "System.Object":       cSharpRepresentation = "object";       break;
                case "System.Int16":        cSharpRepresentation = "short";        break;
                case "System.UInt16":       cSharpRepresentation = "ushort";       break;
                case "System.String":       cSharpRepresentation = "string";       break;
                default:
                    // Any type not listed, including arrays, keeps its reflected name, so an int
                    // array prints as Int32[] rather than int[].
                    cSharpRepresentation = useFullyQualifiedNames ? type.FullName : type.Name;
                    break;
            }
            return cSharpRepresentation;
        }
    }
}
