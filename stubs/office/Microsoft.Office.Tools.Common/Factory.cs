// Stand-in for the VSTO runtime's Microsoft.Office.Tools.Factory, CustomTaskPaneCollection,
// ICachedDataProvider and IHostItemProvider (Microsoft.Office.Tools.Common.dll): the members 014
// draterex.server calls. The host program gives its own Factory (014 reads the host from the
// factory's type name) and task-pane collection.
using System;

namespace Microsoft.Office.Tools
{
    public interface Factory
    {
        CustomTaskPaneCollection CreateCustomTaskPaneCollection(IServiceProvider serviceProvider, IHostItemProvider hostItemProvider, string primaryCookie, string identifier, object containerComponent);
    }

    public interface CustomTaskPaneCollection : IDisposable
    {
        void BeginInit();
        void EndInit();
    }

    public interface ICachedDataProvider
    {
        bool IsCacheInitialized { get; }
        void FillCachedData(object host);
        void StartCaching(object host, string member);
        void StopCaching(object host, string member);
        bool IsCached(object host, string member);
        bool NeedsFill(object host, string member);
    }

    public interface IHostItemProvider
    {
    }
}
