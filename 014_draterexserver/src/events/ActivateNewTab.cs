/*
 * A startup hook that activates the ribbon tab named File through an imported tab utility, logging
 * any failure.
 */
using draterex.core.services.logging;
using draterex.mso;
using draterex.mso.host;
using draterex.mso.ui.utils;
using System;
using System.ComponentModel.Composition;

namespace draterex.server.events;

/// <summary>
/// PartNotDiscoverable keeps MEF catalogs from discovering this class as a part.
/// </summary>
[PartNotDiscoverable]
internal class ActivateNewTab : IRunOnStarted
{
    [Import]
    private UtilsTabAccessable TabAccessableUtils { get; set; }

    public void RunOnStarted()
    {
        try
        {
            TabAccessableUtils.ActivateTab("File");
        }
        catch (Exception ex)
        {
            Log.Error(ex);
        }
    }
}
