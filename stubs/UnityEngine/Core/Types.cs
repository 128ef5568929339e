// Stand-in for UnityEngine.Types (old API): a type by name from a loaded assembly.
using System;
using System.Reflection;

namespace UnityEngine
{
    public static class Types
    {
        public static Type GetType(string typeName, string assemblyName)
        {
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                if (a.GetName().Name == assemblyName) return a.GetType(typeName, false);
            return null;
        }
    }
}
