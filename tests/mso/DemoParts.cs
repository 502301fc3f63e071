using draterex.mso.ui;
using draterex.mso.ui.constants;
using draterex.mso.ui.ribbon;
using draterex.mso.ui.shell;

namespace draterex.tests.mso
{
    // A package's ribbon as its author writes it: parts hung on the shell anchors by [Parent].
    [Parent(typeof(A121_RnTabs), 5)]
    public class DemoTab : UxControlTab
    {
        public DemoTab() { GetLabel = () => "Demo tab"; }
    }

    [Parent(typeof(DemoTab), 1)]
    public class DemoGroup : UxControlGroup
    {
        public DemoGroup() { Label = "Slides"; }
    }

    /// <summary>Holds only an empty box, so the composed ribbon leaves both out.</summary>
    [Parent(typeof(DemoTab), 2)]
    public class DemoEmptyGroup : UxControlGroup
    {
        public DemoEmptyGroup() { Label = "Empty"; }
    }

    [Parent(typeof(DemoEmptyGroup), 1)]
    public class DemoEmptyBox : UxElementBox { }

    [Parent(typeof(DemoGroup), 2, true)]
    public class DemoButton : UxControlButton
    {
        public int Clicks;
        public DemoButton()
        {
            Label = "Hello";
            Size = EnumSize.large;
            ImageMso = "HappyFace";
            OnAction = () => Clicks++;
        }
    }

    [Parent(typeof(DemoGroup), 1)]
    public class DemoToggle : UxControlButtonToggle
    {
        private bool pressed;
        public DemoToggle()
        {
            Label = "Toggle";
            GetPressed = () => pressed;
            ToggleOnAction = p => pressed = p;
        }
    }

    [Parent(typeof(DemoGroup), 3)]
    public class DemoGallery : UxControlGallery
    {
        public string Picked;
        public DemoGallery()
        {
            Label = "Gallery";
            Supertip = "Pick one";
            ShowItemLabel = false;
            GetItemCount = () => 3;
            GetItemScreentip = i => "item " + i;
            CollectionOnAction = (id, index) => Picked = id + "@" + index;
        }
    }

    /// <summary>No sort index: placed after every part that has one.</summary>
    [Parent(typeof(DemoGroup))]
    public class DemoLast : UxControlButton
    {
        public DemoLast() { Label = "Last"; OnAction = () => { }; }
    }

    /// <summary>A group that is not a part (no [Parent]): children naming it have no parent.</summary>
    public class NotAPartGroup : UxControlGroup { }

    [Parent(typeof(NotAPartGroup), 1)]
    public class OrphanButton : UxControlButton
    {
        public OrphanButton() { Label = "Orphan"; }
    }
}
