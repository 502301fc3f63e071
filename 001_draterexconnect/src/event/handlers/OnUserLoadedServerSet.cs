/*
 * Gives the OnUserLoadedServerSet user-loaded handler an imported PackagesRemoteService, filled in
 * by MEF.
 */
using draterex.infra.constants;
using draterex.infra.services.api;
using draterex.infra.services.logging;
using draterex.pm.account.user_profile;
using draterex.pm.package.packages_remote;
using System.ComponentModel.Composition;

namespace draterex.connect.@event.handlers
{
    internal partial class OnUserLoadedServerSet : draterex.pm.account._events.IOnUserLoaded
    {
        /// <summary>
        /// The container sets this when the part is composed; it is null before that.
        /// </summary>
        [Import] private PackagesRemoteService PackagesService { get; set; }
    }
}
