/*
 * Serves as the Office add-in entry point and decides, when the ribbon is requested, whether
 * anything loads at all. It reads the logged-in user and asks PackagesProvider for extension
 * paths. If both exist, it binds a CustomUiServer ribbon to an AppCatalog through AppContainer.
 * Ribbon creation sets isError or isEmpty, and App_Startup and App_Shutdown read those flags to
 * skip their work. On startup it fetches the PowerPoint, Excel or Word application object, then
 * runs host-specific hooks followed by generic hooks. On shutdown it runs shutdown hooks and
 * disposes the container.
 */
using draterex.core.account;
using draterex.core.account.contracts;
using draterex.core;
using draterex.infra;
using draterex.infra.constants;
using draterex.core.services.logging;
using draterex.mso;
using draterex.mso.host;
using draterex.mso.ui.server;
using draterex.server.catalog;
using draterex.utils.text;
using Microsoft.Office.Core;
using Microsoft.Office.Tools;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using System;
using System.ComponentModel.Composition.Hosting;
using System.Security.Permissions;
using System.Windows;
using System.Windows.Forms;
using Mso = Microsoft.Office.Core;
using IWord = Microsoft.Office.Interop.Word;
using IPower = Microsoft.Office.Interop.PowerPoint;
using Excel = Microsoft.Office.Interop.Excel;
using Ms = Microsoft.Office;
using Mt = Microsoft.Office.Tools;

namespace draterex.server;

[StartupObject(0)]
[PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
public partial class Server : AddInBase
{
    private void OnStartedPp(IPower.Application app)
    {
        // The hooks are resolved from the container at call time, and the null check covers GetAll
        // returning none.
        var hooks = AppContainer.GetAll<IRunOnStartedPp>();

        if (hooks != null)
        {
            foreach (IRunOnStartedPp item in hooks)
            {
                // Each hook gets its own try/catch, so one hook that throws is logged and the
                // remaining hooks still run.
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
    }

    private void OnStartedXl(Excel.Application app)
    {
        // Same pattern as OnStartedPp, for hooks that take the Excel application object.
        var hooks = AppContainer.GetAll<IRunOnStartedXl>();

        if (hooks != null)
        {
            foreach (IRunOnStartedXl item in hooks)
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
    }

    private void OnStartedWd(IWord.Application app)
    {
        // Same pattern again, for hooks that take the Word application object.
        var hooks = AppContainer.GetAll<IRunOnStartedWd>();

        if (hooks != null)
        {
            foreach (IRunOnStartedWd item in hooks)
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
    }

    private void OnStarted()
    {
        // Generic hooks take no host object; App_Startup runs them after the host-specific hooks.
        var hooks = AppContainer.GetAll<IRunOnStarted>();

        if (hooks != null)
        {
            foreach (IRunOnStarted item in hooks)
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
    }
    
    private void OnShutdownLocal()
    {
        Log.Debug("OnShutdown called!");

        // App_Shutdown calls this before AppContainer.Dispose, while the container's parts still
        // exist.
        var hooks = AppContainer.GetAll<IRunOnShutdown>();
        if (hooks != null)
        {
            foreach (IRunOnShutdown item in hooks)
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
    }

    protected override IRibbonExtensibility CreateRibbonExtensibilityObject()
    {
        // Once a previous call has failed, the flag stays set and no ribbon object is returned.
        if (isError)
            return null;
        try
        {
            // The host key comes from the factory's runtime type name and is set before anything
            // below reads MsoHost.Host or HostShort.
            MsoHost.SetHostKey(factory.GetType().FullName);

            //--- get user or exit
            UserInfo userInfo = GetUserInfo();

            // When no user is logged in, isEmpty makes App_Startup return early and App_Shutdown
            // skip the hooks and container disposal. A NoRibbonExtensibility object is returned
            // rather than null.
            if (userInfo == null)
            {
                isEmpty = true;
                Log.Start($"App is not logged in, {MsoHost.HostShort}, {ConstEnv.CurrentEnvironment}", nameof(CreateRibbonExtensibilityObject));
                return new NoRibbonExtensibility();
            }

            //--- calc assemblly lisy or exit
            string[] packages = PackagesProvider.GetAssemblies(userInfo.Email, userInfo.Role, MsoHost.Host);

            // A null list and an empty list are treated the same: no extensions means nothing to
            // load.
            if (packages == null || packages.Length == 0)
            {
                isEmpty = true;

                Log.Start($"App is Empty, {MsoHost.HostShort}, {ConstEnv.CurrentEnvironment}", nameof(CreateRibbonExtensibilityObject));
                return new NoRibbonExtensibility();
            }

            Log.Start( $"App is Loaded, {MsoHost.HostShort}, {ConstEnv.CurrentEnvironment}", nameof(CreateRibbonExtensibilityObject));
            // The ribbon name from the user's profile; set before Bind, because parts read it when built.
            if (userInfo.RibbonName.HasValue())
                MsoHost.RibbonName = userInfo.RibbonName;
            //--- main thing
            IRibbonExtensibility ribbon = new CustomUiServer();
            // Bind happens only on this path, so the container holds parts only when a user exists
            // and at least one package path was found.
            AppContainer.Bind(ribbon, new AppCatalog(packages));
            return ribbon;
        }
        catch (Exception ex)
        {
            // Setting isError makes later ribbon requests return null and makes App_Startup return
            // before running any hooks.
            isError = true;
            Log.Error(ex);
            return new NoRibbonExtensibility();
        }
    }

    /// <summary>
    /// Returns null when no user is stored or the stored profile cannot be decrypted or read,
    /// which counts as not logged in.
    /// </summary>
    private UserInfo GetUserInfo()
    {
        try
        {
            return UserServiceStatic.GetLoggedInUser();
        }
        catch (Exception ex)
        {
            Log.Error(ex);
            return null;
        }

    }

    /// <summary>
    /// GetCustomUI returns null for every ribbon ID, so no custom ribbon markup is supplied even
    /// though the object itself is not null.
    /// </summary>
    private class NoRibbonExtensibility : IRibbonExtensibility
    {
        public string GetCustomUI(string ribbonID)
        {
            return null;
        }
    }
   
    private void App_Startup(object sender, EventArgs e)
    {
        //---no startup event if IRibbonExtensibility returns null or empty
        if (isError || isEmpty)
            return;

        // WPF parts need an Application instance. OnExplicitShutdown keeps it alive until
        // App_Shutdown calls Shutdown, instead of ending it when windows close.
        if (System.Windows.Application.Current == null)
            new System.Windows.Application() { ShutdownMode = ShutdownMode.OnExplicitShutdown };

        string hostKey = "Application";

        try
        {
            // For example, under Excel HostShort is Xl, so the Excel application object is
            // fetched, the Xl hooks run, and then the generic hooks run.
            switch (MsoHost.HostShort)
            {
                case EnumHostShort.Pp:

                    IPower.Application powerPointApp = GetHostItem<IPower.Application>(typeof(IPower.Application), hostKey);
                    OnStartedPp(powerPointApp);
                    break;

                case EnumHostShort.Xl:

                    Excel.Application excel = GetHostItem<Excel.Application>(typeof(Excel.Application), hostKey);
                    OnStartedXl(excel);
                    break;

                case EnumHostShort.Wd:

                    IWord.Application word = GetHostItem<IWord.Application>(typeof(IWord.Application), hostKey);
                    OnStartedWd(word);
                    break;

                default:
                    // An unknown host throws into the catch below, so the error is logged and the
                    // generic hooks never run.
                    throw new Exception($"Invalid Host Key: {MsoHost.HostShort}");
            }

            OnStarted();
        }
        catch (Exception ex)
        {
            Log.Error(ex);
        }
    }

    private void App_Shutdown(object sender, EventArgs e)
    {
        try
        {
            if(System.Windows.Application.Current != null)
                System.Windows.Application.Current.Shutdown();

            // The log is disposed before the isEmpty return, so this happens even when nothing was
            // loaded.
            Log.Dispose();

            // isEmpty means ribbon creation returned before AppContainer.Bind, so there are no
            // hooks or container to shut down.
            if (isEmpty)
                return;

            OnShutdownLocal();

            // Any exception in this method is swallowed silently, because the log has already been
            // disposed.
            AppContainer.Dispose();
        }
        catch (Exception)
        {
            //--nothing
        }
    }

    #region Старт
    public Server(Factory factory, IServiceProvider serviceProvider)
        : base(factory, serviceProvider, "AddIn", "ThisAddIn")
    {
        // Both flags start false; only CreateRibbonExtensibilityObject sets them to true.
        isError = false;
        isEmpty = false;
        this.factory = factory;
    }

    private void InternalStartup()
    {
        Startup += new System.EventHandler(App_Startup);
        Shutdown += new System.EventHandler(App_Shutdown);
    }

    #region VSTO Designer generated code

    /// <summary>
    /// Initializes the internal state of the Add-In.
    /// </summary>
    protected override void Initialize()
	{
		base.Initialize();
        System.Windows.Forms.Application.EnableVisualStyles(); 
        this.InitializeCachedData();
		this.InitializeControls();
		this.InitializeComponents();
		this.InitializeData();
	}

	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	protected override void FinishInitialization()
	{
        // The Startup and Shutdown handlers are subscribed before OnStartup is called.
        this.InternalStartup();
        this.OnStartup();
    }

	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	protected override void InitializeDataBindings()
	{
		this.BeginInitialization();
		this.EndInitialization();
	}

    /// <summary>
    /// Occurs when the Add-In is shut down.
    /// </summary>
    protected override void OnShutdown()
    {
        // Disposes the task pane collection created in InitializeControls before the base shutdown
        // runs.
        this.TaskPanes.Dispose();
        base.OnShutdown();
    }

    private void InitializeCachedData()
	{
		// With no data host there is no cache, and filling happens only once the cache is
		// initialized.
		if (this.DataHost == null)
			return;
		if (this.DataHost.IsCacheInitialized)
			this.DataHost.FillCachedData(this);
	}

	private void BeginInitialization()
	{
		this.BeginInit();
		this.TaskPanes.BeginInit();
	}

	private void EndInitialization()
	{
		// Ends initialization in the reverse order of BeginInitialization.
		this.TaskPanes.EndInit();
		this.EndInit();
	}

	private void InitializeControls()
	{
		this.TaskPanes = this.factory.CreateCustomTaskPaneCollection(null, null, "CustomTaskPanes", "CustomTaskPanes", this);
    }

	private void InitializeComponents()
	{
	}

	private void InitializeData()
	{
	}

	/// <summary>
	/// This and the next three helpers pass straight through to DataHost, with this add-in as the
	/// owner object.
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


    #endregion

    #endregion
}
