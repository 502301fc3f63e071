// The host program: stands in for Office (PowerPoint, Excel or Word) loading the draterex add-in.
// It does the VSTO loader's and Office's part: makes the host's factory, constructs the add-in's
// entry class draterex.server.Server (from draterex.server.dll beside it; the add-in finds 004-007
// there too) and calls what Office calls, in Office's order: Initialize, InitializeDataBindings,
// CreateRibbonExtensibilityObject, GetCustomUI, the onLoad callback, Startup, then the ribbon
// callbacks it is asked for, by the names written in the XML, and at last Shutdown.
//
//   mono officehost.exe PowerPoint|Excel|Word [callback:control[:arg...]]...
//
// callback is the XML attribute (getLabel, onAction, getItemCount...; GetLabel works too). control is
// a control's id, idMso or label, or its element path (tab, backstage/tab, group, Tools/button for a
// button in the group labelled Tools...): the first control so named that carries that callback. Args follow the callback's own parameters (the
// pressed state of a toggle, the item id and index of a gallery...).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Microsoft.Office.Core;
using Microsoft.Office.Tools;

namespace officehost
{
    static class Program
    {
        /// <summary>Each host: the factory the VSTO runtime gives its add-ins, and the ribbon id Office asks for.</summary>
        static readonly Dictionary<string, (Type factory, string ribbonId)> Hosts = new Dictionary<string, (Type, string)>(StringComparer.OrdinalIgnoreCase)
        {
            ["PowerPoint"] = (typeof(FactoryAppLevelImpl), "Microsoft.PowerPoint.Presentation"),
            ["Excel"] = (typeof(Microsoft.Office.Tools.Excel.FactoryImpl), "Microsoft.Excel.Workbook"),
            ["Word"] = (typeof(Microsoft.Office.Tools.Word.FactoryImpl), "Microsoft.Word.Document"),
        };

        static int Main(string[] args)
        {
            if (args.Length == 0 || !Hosts.TryGetValue(args[0], out var host))
            {
                Console.WriteLine("usage: officehost PowerPoint|Excel|Word [callback:control[:arg...]]...");
                return 2;
            }
            var factory = (Factory)Activator.CreateInstance(host.factory);
            Console.WriteLine($"Office: {args[0]}, factory {factory.GetType().FullName}");

            IAddInExtension addin = new draterex.server.Server(factory, null);
            Step("Initialize", addin.Initialize);
            Step("InitializeDataBindings", addin.InitializeDataBindings);

            IRibbonExtensibility ribbon = null;
            Step("CreateRibbonExtensibilityObject", () => (ribbon = addin.CreateRibbonExtensibilityObject())?.GetType().FullName);
            string xml = null;
            Step($"GetCustomUI({host.ribbonId})", () => { xml = ribbon?.GetCustomUI(host.ribbonId); });
            XElement ui = null;
            if (xml == null)
                Console.WriteLine("no custom UI");
            else
            {
                Console.WriteLine(xml);
                ui = XElement.Parse(xml);
                var onLoad = (string)ui.Attribute("onLoad");
                if (onLoad != null)
                    Step($"onLoad -> {onLoad}", () => Invoke(ribbon, onLoad, new object[] { new RibbonUI() }));
            }

            // Startup runs App_Startup, whose first lines make a WPF Application: Mono has no WPF.
            Step("FinishInitialization (Startup)", addin.FinishInitialization);

            foreach (var call in args.Skip(1))
            {
                if (ui == null)
                    Console.WriteLine($"{call}: not called, no custom UI");
                else
                    Callback(ribbon, ui, call.Split(':'));
            }

            Step("OnShutdown (Shutdown)", addin.OnShutdown);
            Console.WriteLine("add-in log: " + draterex.infra.services.logging.Log.LoggerFullFilePath);
            return 0;
        }

        static void Step(string name, Action action) => Step(name, () => { action(); return null; });

        static void Step(string name, Func<string> action)
        {
            try
            {
                Console.WriteLine($"{name}: {action() ?? "ok"}");
            }
            catch (Exception ex)
            {
                var missing = ex as FileNotFoundException ?? ex.InnerException as FileNotFoundException;
                if (missing != null && missing.FileName != null && missing.FileName.StartsWith("PresentationFramework"))
                    Console.WriteLine($"{name}: WPF (PresentationFramework) does not exist under Mono, so the add-in's " +
                        "Startup/Shutdown handler cannot run here; its start-up hooks are followed through the code");
                else
                    Console.WriteLine($"{name}: {ex}");
            }
        }

        /// <summary>
        /// Office reads the callback's method name from the control's attribute and calls it by name on
        /// the ribbon object, passing the control (its id) and the callback's own arguments.
        /// </summary>
        static void Callback(IRibbonExtensibility ribbon, XElement ui, string[] call)
        {
            string attribute = char.ToLowerInvariant(call[0][0]) + call[0].Substring(1);
            string target = call.Length > 1 ? call[1] : "";
            var control = ui.DescendantsAndSelf().FirstOrDefault(e => e.Attribute(attribute) != null && Names(e).Contains(target));
            if (control == null)
            {
                Console.WriteLine($"{string.Join(":", call)}: no control '{target}' with a {attribute} callback");
                return;
            }
            string id = (string)control.Attribute("id") ?? (string)control.Attribute("idMso");
            string method = (string)control.Attribute(attribute);
            var args = new List<object> { new RibbonControl(id) };
            args.AddRange(call.Skip(2));
            Step($"{string.Join(":", call)} -> {method}({string.Join(", ", new[] { id }.Concat(call.Skip(2)))})", () => Invoke(ribbon, method, args.ToArray()));
        }

        /// <summary>
        /// A control's names: id, idMso, label and its element path (group, tabs/tab, backstage/tab...),
        /// also from a labelled ancestor (Tools/button: a button in the group labelled Tools).
        /// </summary>
        static IEnumerable<string> Names(XElement e)
        {
            yield return (string)e.Attribute("id");
            yield return (string)e.Attribute("idMso");
            yield return (string)e.Attribute("label");
            var path = e.Name.LocalName;
            foreach (var parent in e.Ancestors())
            {
                yield return path;
                if (parent.Attribute("label") != null)
                    yield return (string)parent.Attribute("label") + "/" + path;
                path = parent.Name.LocalName + "/" + path;
            }
        }

        /// <summary>
        /// Calls a public method by name, ignoring case as Office's IDispatch does; text arguments become
        /// the parameters' types. Gives "= result" (and ref arguments after the call), or null for a void method.
        /// </summary>
        static string Invoke(object target, string name, object[] args)
        {
            var method = target.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase)
                ?? throw new MissingMethodException(target.GetType().FullName, name);
            var parameters = method.GetParameters();
            if (parameters.Length != args.Length)
                throw new ArgumentException($"{method.Name} takes {string.Join(", ", parameters.Select(p => p.ParameterType.Name + " " + p.Name))}");
            for (int i = 0; i < args.Length; i++)
                if (args[i] is string text)
                    args[i] = Convert.ChangeType(text, parameters[i].ParameterType.IsByRef ? parameters[i].ParameterType.GetElementType() : parameters[i].ParameterType);
            var result = method.Invoke(target, args);
            var byRef = parameters.Where(p => p.ParameterType.IsByRef).Select(p => $"{p.Name}={args[p.Position]}").ToList();
            if (method.ReturnType != typeof(void))
                byRef.Insert(0, "= " + (result ?? "null"));
            return byRef.Count == 0 ? null : string.Join(", ", byRef);
        }
    }

    /// <summary>The ribbon control Office passes to a callback.</summary>
    class RibbonControl : IRibbonControl
    {
        public RibbonControl(string id) { Id = id; }
        public string Id { get; }
        public object Context => null;
        public string Tag => null;
    }

    /// <summary>The ribbon Office passes to onLoad: the add-in asks it to redraw controls or open a tab.</summary>
    class RibbonUI : IRibbonUI
    {
        public void Invalidate() => Console.WriteLine("ribbon: Invalidate()");
        public void InvalidateControl(string ControlID) => Console.WriteLine($"ribbon: InvalidateControl({ControlID})");
        public void ActivateTab(string ControlID) => Console.WriteLine($"ribbon: ActivateTab({ControlID})");
        public void ActivateTabMso(string ControlID) => Console.WriteLine($"ribbon: ActivateTabMso({ControlID})");
    }
}
