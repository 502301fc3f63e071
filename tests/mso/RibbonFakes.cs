using System.Collections.Generic;
using Microsoft.Office.Core;

namespace draterex.tests.mso
{
    /// <summary>The control Office passes to a ribbon callback: the id from the customUI XML.</summary>
    public class FakeRibbonControl : IRibbonControl
    {
        public FakeRibbonControl(string id) { Id = id; }
        public string Id { get; }
    }

    /// <summary>The ribbon Office hands to onLoad; records what the add-in invalidates.</summary>
    public class FakeRibbonUI : IRibbonUI
    {
        public List<string> Invalidated { get; } = new List<string>();
        public void Invalidate() => Invalidated.Add("*");
        public void InvalidateControl(string ControlID) => Invalidated.Add(ControlID);
        public void ActivateTab(string ControlID) { }
        public void ActivateTabMso(string ControlID) { }
    }
}
