using System;
using System.Collections.Generic;
using System.Linq;

namespace AssemblyManager
{
    /// <summary>
    /// The classes of the assemblies loaded in the running program.
    /// </summary>
    public class AssemblyMgr
    {
        public static readonly AssemblyMgr Instance = new AssemblyMgr();

        public List<Type> GetClassTypeList()
        {
            return AppDomain.CurrentDomain.GetAssemblies()
                .SelectMany(assembly => assembly.GetTypes())
                .Where(type => type.IsClass)
                .ToList();
        }
    }
}
