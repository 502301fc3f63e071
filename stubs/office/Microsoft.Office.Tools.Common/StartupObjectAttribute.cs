// Stand-in for the VSTO runtime's Microsoft.VisualStudio.Tools.Applications.Runtime.StartupObjectAttribute
// (Microsoft.VisualStudio.Tools.Applications.Runtime.dll): marks the add-in's entry class.
using System;

namespace Microsoft.VisualStudio.Tools.Applications.Runtime
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class StartupObjectAttribute : Attribute
    {
        public StartupObjectAttribute(int index)
        {
            Index = index;
        }

        public int Index { get; }
    }
}
