/*
 * Runs an Office add-in for PowerPoint, Excel or Word whose ribbon and startup hooks depend on the
 * logged-in user. CreateRibbonExtensibilityObject sets the host key and decides whether a real
 * ribbon loads. The ribbon loads only when a user is logged in and that user has packages. The
 * outcome is kept in the isError and isEmpty flags. App_Startup and App_Shutdown read those flags
 * and the host key, so they depend on the ribbon method having run first. Hooks are fetched from
 * AppContainer and run one by one, and a failing hook is logged without stopping the others.
 */
using System;
using System.ComponentModel.Composition.Hosting;
using draterex.server.catalog;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.PowerPoint;
using Microsoft.Office.Tools;
using core = draterex.core;
using ConstEnv = draterex.core.constants.ConstEnv;
using AppContainer = draterex.core.AppContainer;
using UserServiceStatic = draterex.core.account.UserServiceStatic;
using MsoHost = draterex.mso.MsoHost;
using UserInfo = draterex.core.account.contracts.UserInfo;
using Log = draterex.core.services.logging.Log;

namespace draterex.server
{
  [Microsoft.VisualStudio.Tools.Applications.Runtime.StartupObject(0)]
  [System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.Demand, Name = "FullTrust")]
  public partial class Addin : AddInBase
  {
    /// <summary>
    /// Passes the PowerPoint application to every IRunOnStartedPp hook. A null result from GetAll
    /// means there is nothing to run.
    /// </summary>
    void OnStartedPp(Application app)
    {
      var hooks = AppContainer.GetAll<draterex.mso.host.IRunOnStartedPp>();
      if (hooks == null) return;
      foreach (var item in hooks)
      {
        try
        {
          item.RunOnStartedPp(app);
        }
        catch (Exception ex)
        {
          Log.Error(ex);
        }
      }
    }

    /// <summary>
    /// Does the same as the PowerPoint version, for Excel hooks.
    /// </summary>
    void OnStartedXl(Microsoft.Office.Interop.Excel.Application app)
    {
      var hooks = AppContainer.GetAll<draterex.mso.host.IRunOnStartedXl>();
      if (hooks == null) return;
      foreach (var item in hooks)
      {
        try
        {
          item.RunOnStartedXl(app);
        }
        catch (Exception ex)
        {
          Log.Error(ex);
        }
      }
    }

    /// <summary>
    /// Does the same as the PowerPoint version, for Word hooks.
    /// </summary>
    void OnStartedWd(Microsoft.Office.Interop.Word.Application app)
    {
      var hooks = AppContainer.GetAll<draterex.mso.host.IRunOnStartedWd>();
      if (hooks == null) return;
      foreach (var item in hooks)
      {
        try
        {
          item.RunOnStartedWd(app);
        }
        catch (Exception ex)
        {
          Log.Error(ex);
        }
      }
    }

    /// <summary>
    /// Runs the hooks that don't depend on the host. App_Startup calls this after the host-specific
    /// hooks.
    /// </summary>
    void OnStarted()
    {
      var hooks = AppContainer.GetAll<draterex.mso.host.IRunOnStarted>();
      if (hooks == null) return;
      foreach (var item in hooks)
      {
        try
        {
          item.RunOnStarted();
        }
        catch (Exception ex)
        {
          Log.Error(ex);
        }
      }
    }

    /// <summary>
    /// Runs the shutdown hooks, logging each failure and carrying on with the rest.
    /// </summary>
    void OnShutdownLocal()
    {
      Log.Debug("OnShutdown called!");
      var hooks = AppContainer.GetAll<draterex.mso.host.IRunOnShutdown>();
      if (hooks == null) return;
      foreach (var item in hooks)
      {
        try
        {
          item.RunOnShutdown();
        }
        catch (Exception ex)
        {
          Log.Error(ex);
        }
      }
    }

    protected override IRibbonExtensibility CreateRibbonExtensibilityObject()
    {
      // The host key comes from the full name of the factory's runtime type. It must be set before
      // MsoHost.HostShort or MsoHost.Host is read, here and in App_Startup.
      MsoHost.SetHostKey(factory.GetType().FullName);
      Log.Start(
        $"IRibbonExtensibility init..., {MsoHost.HostShort}, {ConstEnv.CurrentEnvironment}"
      );

      // Once a call has failed, later calls skip all loading.
      if (isError)
      {
        Log.Start("IRibbonExtensibility: App is in error state, skipping Ribbon load");
        return new NoRibbonExtensibility();
      }

      try
      {
        var loginUser = UserServiceStatic.GetLoggedInUser();
        if (loginUser == null)
        {
          // Setting isEmpty makes App_Startup skip its hooks. It also makes App_Shutdown skip the
          // shutdown hooks and the disposal of AppContainer.
          isEmpty = true;
          Log.Debug("IRibbonExtensibility: App is not logged in");
          return new NoRibbonExtensibility();
        }

        // The package paths depend on the user's email, the user's role and the current host.
        var packages = AddinPathProvider.GetPackagesLoadPaths(
          loginUser.Email, loginUser.Role, MsoHost.Host
        );
        if (packages == null || packages.Length == 0)
        {
          isEmpty = true;
          Log.Debug("IRibbonExtensibility: App has no packages");
          return new NoRibbonExtensibility();
        }

        IRibbonExtensibility ribbon = new mso.ui.server.CustomUiServer();
        // This is the only path that binds AppContainer and returns a real ribbon; every other
        // outcome returns NoRibbonExtensibility.
        AppContainer.Bind(ribbon, new AddinCatalog(packages));
        Log.Debug("IRibbonExtensibility: App is Loaded");

        return ribbon;
      }
      catch (Exception e)
      {
        // Setting isError makes later calls here return early, and it also stops App_Startup.
        isError = true;
        Log.Error(e);
        return new NoRibbonExtensibility();
      }
    }

    #region VSTO Generated Code

    void App_Startup(object sender, System.EventArgs e)
    {
      // When no ribbon was bound, no startup hooks are run.
      if (isError || isEmpty) return;

      // prevent Application.Current == null exception
      if (System.Windows.Application.Current == null)
        // ReSharper disable once ObjectCreationAsStatement
        new System.Windows.Application {ShutdownMode = System.Windows.ShutdownMode.OnExplicitShutdown};

      // Each host item is looked up under this same name.
      const string initName = "Application";

      try
      {
        // HostShort chooses which typed application object is fetched. An unknown host throws, the
        // catch below logs it, and OnStarted is then skipped too.
        switch (MsoHost.HostShort)
        {
          case core.constants.EnumHostShort.Pp:
            var powerPointApp = GetHostItem<Application>(typeof(Application), initName);
            OnStartedPp(powerPointApp);
            break;
          case core.constants.EnumHostShort.Xl:
            var excel = GetHostItem<Microsoft.Office.Interop.Excel.Application>(typeof(Microsoft.Office.Interop.Excel.Application), initName);
            OnStartedXl(excel);
            break;
          case core.constants.EnumHostShort.Wd:
            var word = GetHostItem<Microsoft.Office.Interop.Word.Application>(typeof(Microsoft.Office.Interop.Word.Application), initName);
            OnStartedWd(word);
            break;
          default:
            throw new Exception($"Invalid Host Key: {MsoHost.HostShort}");
        }
        OnStarted();

      }
      catch (Exception err)
      {
        Log.Error(err);
      }
    }

    void App_Shutdown(object sender, System.EventArgs e)
    {
      try
      {
        // The WPF application was created with explicit shutdown mode, so it has to be shut down
        // here.
        System.Windows.Application.Current?.Shutdown();

        Log.Dispose();

        // When isEmpty is set, nothing was bound, so the shutdown hooks and container disposal are
        // skipped. Any exception in this handler is swallowed.
        if (isEmpty) return;
        OnShutdownLocal();
        AppContainer.Dispose();
      }
      catch (Exception)
      {
        // ignored
      }
    }

    /// <summary>
    /// Both flags start out false. The factory is kept for the host key and for creating the task
    /// panes.
    /// </summary>
    public Addin(Factory factory, IServiceProvider serviceProvider)
      : base (factory, serviceProvider, "AddIn", "ThisAddIn")
    {
      isError = false;
      isEmpty = false;
      this.factory = factory;
    }

    /// <summary>
    /// FinishInitialization calls this to attach the Startup and Shutdown handlers.
    /// </summary>
    private void InternalStartup()
    {
      this.Startup += new System.EventHandler(this.App_Startup);
      this.Shutdown += new System.EventHandler(this.App_Shutdown);
    }

    protected override void Initialize()
    {
      base.Initialize();
      System.Windows.Forms.Application.EnableVisualStyles();
      this.InitializeCachedData();
      this.InitializeControls();
      this.InitializeComponents();
      this.InitializeData();
    }

    protected override void FinishInitialization()
    {
      // The handlers are attached first so that they are in place when OnStartup runs.
      this.InternalStartup();
      this.OnStartup();
    }

    protected override void InitializeDataBindings()
    {
      this.BeginInitialization();
      this.EndInitialization();
    }

    protected override void OnShutdown()
    {
      // The task panes are disposed before the base shutdown runs.
      this.TaskPanes.Dispose();
      base.OnShutdown();
    }

    private void InitializeCachedData()
    {
      // Cached data is filled only when a data host exists and its cache has been initialized.
      if (this.DataHost == null)
        return;
      if (this.DataHost.IsCacheInitialized)
        this.DataHost.FillCachedData(this);
    }

    private void BeginInitialization()
    {
      // The task panes begin initialization after the add-in does, and EndInitialization ends them
      // in the reverse order.
      this.BeginInit();
      this.TaskPanes.BeginInit();
    }

    private void EndInitialization() {
      this.TaskPanes.EndInit();
      this.EndInit();
    }

    private void InitializeControls()
    {
      // The collection is created through the factory with this add-in as its owner.
      this.TaskPanes = this.factory.CreateCustomTaskPaneCollection(
        null, null, "CustomTaskPanes", "CustomTaskPanes", this
      );
    }
    
    private void InitializeComponents()
    {
      // noop
    }
    
    private void InitializeData()
    {
      // noop
    }
    
    /// <summary>
    /// This method and the three below pass the call on to DataHost, with this add-in as the owner.
    /// </summary>
    private void StartCaching(string MemberName)
    {
      this.DataHost.StartCaching(this, MemberName);
    }

    private void StopCaching(string MemberName)
    {
      this.DataHost.StopCaching(this, MemberName);
    }

    private bool IsCached(string MemberName)
    {
      return this.DataHost.IsCached(this, MemberName);
    }

    private bool NeedsFill(string MemberName)
    {
      return this.DataHost.NeedsFill(this, MemberName);
    }

    private class NoRibbonExtensibility : IRibbonExtensibility
    {
      /// <summary>
      /// Returning null supplies no custom ribbon markup.
      /// </summary>
      public string GetCustomUI(string ribbonID) => null;
    }

    #endregion
  }
}
