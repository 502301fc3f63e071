/*
 * Declares the add-in's ribbon tab and its five groups, each linked to its parent through a Parent
 * attribute with a sortOrder. The tab's label comes from a delegate, so it is computed when
 * requested; the groups have fixed labels and use sortOrder 10 to 50, with Utils declared before
 * Charts but given 50 against 40.
 */
using draterex.mso.host;
using draterex.mso.ui;
using draterex.mso.ui.ribbon;
using draterex.mso.ui.shell;
using System;

namespace draterex.mso.xl.ui
{
    [ParentAttribute(typeof(A121_RnTabs), sortOrder: 1)]
    public class X_TabRibbon : UxControlTab
    {
        public X_TabRibbon()
        {
            GetLabel = HandleGetLabel;
        }

        private String HandleGetLabel()
        {
            var label = MsoHost.RibbonName;
            // With uppercase tabs enabled a label like "Tools" is returned as "TOOLS"; otherwise
            // it is returned unchanged.
            return HostBase.HasUppercaseRibbonTabs ? label.ToUpper() : label;
        }
    }

    [Parent(typeof(X_TabRibbon), sortOrder: 10)]
    public class X1_GroupSheets : UxControlGroup
    {
        public X1_GroupSheets()
        {
            this.Label = "Sheets";
        }
    }

    [Parent(typeof(X_TabRibbon), sortOrder: 20)]
    public class X2_GroupData : UxControlGroup
    {
        public X2_GroupData()
        {
            this.Label = "Data";
        }
    }

    [Parent(typeof(X_TabRibbon), sortOrder: 30)]
    public class X3_GroupStyle : UxControlGroup
    {
        public X3_GroupStyle()
        {
            this.Label = "Styles";
        }
    }
        
    [Parent(typeof(X_TabRibbon), sortOrder: 50)]
    public class X5_GroupUtils : UxControlGroup
    {
        public X5_GroupUtils()
        {
            this.Label = "Utils";
        }
    }

    [Parent(typeof(X_TabRibbon), sortOrder: 40)]
    public class X4_GroupCharts : UxControlGroup
    {
        public X4_GroupCharts()
        {
            this.Label = "Charts";
        }
    }
}
