/*
 * Pairs each static method, public or not, that carries the attribute T with that attribute,
 * searching the assembly that defines T. Types are listed at the call, but methods are scanned
 * only as the result is enumerated, and again on each enumeration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace FilterAPI.Handlers
{
    public static class FilterAssembly
    {
        public static IEnumerable<Combine<T, MethodInfo>> FindHandlers<T>() where T : Attribute
        {
            return typeof(T).Assembly.GetTypes()
                .SelectMany(Type => Type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                .Where(Method => Method.GetCustomAttribute<T>() != null)
                .Select(Method => new Combine<T, MethodInfo>(Method.GetCustomAttribute<T>(), Method));
        }
    }
}
