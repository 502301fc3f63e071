// Stands in for the VSTO runtime's per-host factories (Globals.Factory) that Office hands to the
// add-in's entry class. 014 draterex.server tells the host by the factory's type name: its fourth
// dot-separated segment is Excel, Word, or FactoryAppLevelImpl (PowerPoint, which has no factory of
// its own). Each makes the add-in's custom task-pane collection.
using System;
using System.Collections.Generic;
using Microsoft.Office.Tools;

namespace Microsoft.Office.Tools
{
    /// <summary>The application-level factory, the one PowerPoint add-ins get.</summary>
    public class FactoryAppLevelImpl : Factory
    {
        public CustomTaskPaneCollection CreateCustomTaskPaneCollection(IServiceProvider serviceProvider, IHostItemProvider hostItemProvider, string primaryCookie, string identifier, object containerComponent)
            => new officehost.TaskPanes();
    }
}

namespace Microsoft.Office.Tools.Excel
{
    public class FactoryImpl : FactoryAppLevelImpl { }
}

namespace Microsoft.Office.Tools.Word
{
    public class FactoryImpl : FactoryAppLevelImpl { }
}

namespace officehost
{
    /// <summary>The add-in's task panes; the add-in adds none, so there is nothing to lay out or close.</summary>
    public class TaskPanes : List<object>, CustomTaskPaneCollection
    {
        public void BeginInit() { }
        public void EndInit() { }
        public void Dispose() => Clear();
    }
}
