namespace draterex.server;

/// <summary>
/// The VSTO designer half of Server: the fields the designer declares for the add-in.
/// </summary>
public partial class Server
{
    private Microsoft.Office.Tools.Factory factory;

    /// <summary>
    /// Set when the ribbon could not be built; App_Startup then does nothing.
    /// </summary>
    private bool isError;

    /// <summary>
    /// Set when there is no signed-in user or no package for the host; App_Startup then does nothing.
    /// </summary>
    private bool isEmpty;

    internal Microsoft.Office.Tools.CustomTaskPaneCollection TaskPanes;
}
