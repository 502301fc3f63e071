/*
 * Reloads the current user through the imported IUserService once the add-in has started, and logs
 * any failure instead of rethrowing it.
 */
using System;
using System.ComponentModel.Composition;
using draterex.core;
using draterex.core.account;

namespace draterex.server.events
{
  class OnStartedLoadUser : mso.host.IRunOnStarted
  {
    [Import(typeof(IUserService))]
    private IUserService userService;

    public void RunOnStarted()
    {
      try
      {
        userService.ReloadUser();
      }
      catch (Exception e)
      {
        draterex.core.services.logging.Log.Error(e);
      }
    }
  }
}
