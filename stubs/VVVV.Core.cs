// Stand-in for the host's VVVV.Core, VVVV.Lang and plug-in interface assemblies, which are not
// served: only the members and namespaces this project uses.
using System;
using System.Collections.Generic;

namespace VVVV.Core
{
    /// <summary>Marks a class, constructor or method as a node offered to the loader.</summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class NodeAttribute : Attribute
    {
        public string Name { get; set; }
        public bool AutoEvaluate { get; set; }
    }

    public static class DictionaryExtensions
    {
        /// <summary>Returns the value for key, creating and storing it first when it is missing.</summary>
        public static TValue EnsureValue<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key, Func<TKey, TValue> creator)
        {
            TValue value;
            if (!dictionary.TryGetValue(key, out value))
            {
                value = creator(key);
                dictionary[key] = value;
            }
            return value;
        }
    }
}

namespace VVVV.Core.Logging
{
    public static class DebugHelpers
    {
        /// <summary>Runs action; an exception is written to the console and, when rethrow is set, thrown on.</summary>
        public static void CatchAndLog(Action action, bool rethrow, string context)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("{0}: {1}", context, e);
                if (rethrow) throw;
            }
        }
    }
}

// Namespaces that the project only imports; a namespace exists for a reader once it holds a type.
namespace VVVV.Core.Interfaces { internal class NamespaceMarker { } }
namespace VVVV.Lang { internal class NamespaceMarker { } }
namespace VVVV.PluginInterfaces.V1 { internal class NamespaceMarker { } }
namespace VVVV.PluginInterfaces.V2 { internal class NamespaceMarker { } }
