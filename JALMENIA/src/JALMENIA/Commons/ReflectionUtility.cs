/*
 * Reflection helpers that find, on another type, the method whose name and parameter types match a
 * given method.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace JALMENIA.Commons
{
    public static class ReflectionUtility
    {
        public static Type[] GetParameterTypes(MethodInfo method)
        {
            var results = new List<Type>();

            var parameters = method.GetParameters();

            foreach (ParameterInfo parameter in parameters)
            {
                results.Add(parameter.ParameterType);
            }

            return results.ToArray();
        }

        public static MethodInfo FindMatchingMethod(Type targetType, MethodInfo sampleMethod)
        {
            // Matches on the name and the exact list of parameter types, ignoring the return type.
            // GetMethod searches public methods and returns null when none match.
            return targetType.GetMethod(sampleMethod.Name, GetParameterTypes(sampleMethod));
        }
    }
}
