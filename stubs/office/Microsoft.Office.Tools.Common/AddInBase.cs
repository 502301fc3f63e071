// Stand-in for the VSTO runtime's Microsoft.Office.Tools.AddInBase (Microsoft.Office.Tools.Common.dll),
// the base class of an application-level Office add-in, with the members 014 draterex.server calls.
// Office (or a host program standing in for it) drives the add-in through EntryPoint/IAddInExtension,
// as the VSTO loader does: Initialize, InitializeDataBindings, CreateRibbonExtensibilityObject,
// FinishInitialization, later OnShutdown.
using System;
using System.ComponentModel;
using Microsoft.Office.Core;

namespace Microsoft.Office.Tools
{
    public abstract class AddInBase : IAddInExtension, ISupportInitialize
    {
        private readonly IServiceProvider serviceProvider;

        protected AddInBase(Factory factory, IServiceProvider serviceProvider, string primaryCookie, string identifier)
        {
            this.serviceProvider = serviceProvider;
            DataHost = serviceProvider?.GetService(typeof(ICachedDataProvider)) as ICachedDataProvider;
        }

        public ICachedDataProvider DataHost { get; }

        public event EventHandler Startup;
        public event EventHandler Shutdown;

        protected virtual void Initialize() { }
        protected virtual void InitializeDataBindings() { }
        protected virtual void FinishInitialization() { }
        protected virtual IRibbonExtensibility CreateRibbonExtensibilityObject() => null;

        protected virtual void OnStartup() => Startup?.Invoke(this, EventArgs.Empty);
        protected virtual void OnShutdown() => Shutdown?.Invoke(this, EventArgs.Empty);

        public void BeginInit() { }
        public void EndInit() { }

        /// <summary>The host's object named by cookie ("Application"), as the host's service provider gives it.</summary>
        protected T GetHostItem<T>(Type type, string cookie) where T : class
        {
            return (T)serviceProvider.GetService(type);
        }

        void EntryPoint.Initialize() => Initialize();
        void EntryPoint.InitializeDataBindings() => InitializeDataBindings();
        void EntryPoint.FinishInitialization() => FinishInitialization();
        void EntryPoint.OnShutdown() => OnShutdown();
        IRibbonExtensibility IAddInExtension.CreateRibbonExtensibilityObject() => CreateRibbonExtensibilityObject();
    }

    /// <summary>What the VSTO loader calls on the add-in's entry class, in this order.</summary>
    public interface EntryPoint
    {
        void Initialize();
        void InitializeDataBindings();
        void FinishInitialization();
        void OnShutdown();
    }

    /// <summary>Office asks the add-in for its ribbon through this.</summary>
    public interface IAddInExtension : EntryPoint
    {
        IRibbonExtensibility CreateRibbonExtensibilityObject();
    }
}
