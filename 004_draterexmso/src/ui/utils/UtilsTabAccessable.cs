/*
 * Activates a ribbon item by its name through the accessibility API. ActivateTab gets an
 * IAccessible object for the process's main window. GetObjectByName walks the tree below it
 * depth-first with GetAccessibleChildren, and the first object whose name matches runs its default
 * action. The class is exported to MEF and visible to COM.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.ComponentModel.Composition;
using Microsoft.Office.Core;
 
namespace draterex.mso.ui.utils
{
  [ComVisible(true)]
  [Export]
  public sealed class UtilsTabAccessable
  {
    [DllImport("oleacc.dll", CharSet = CharSet.Auto, SetLastError = true, PreserveSig = false)]
    [return: MarshalAs(UnmanagedType.Interface)]
    static extern object AccessibleObjectFromWindow(IntPtr hwnd, uint id, ref Guid iid);

    [DllImport("oleacc.dll", CharSet = CharSet.Auto, SetLastError = true)]
    static extern int AccessibleChildren(IAccessible paccContainer, int iChildStart,
      int cChildren, [Out, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 4)]
    object[] rgvarChildren, ref int pcObtained);

    /// <summary>
    /// Sizes the array from accChildCount, and falls back to an empty array if reading the count
    /// throws. rgvarChildren is the same array as ptChildren, so AccessibleChildren fills the
    /// returned array, and unfilled slots stay null.
    /// </summary>
    private IAccessible[] GetAccessibleChildren(IAccessible accContainer)
    {
      int iChildCount;

      try
      {
        iChildCount = accContainer.accChildCount;
      }
      catch (Exception ex)
      {
        iChildCount = 0;
        Debug.Print(ex.Message);
      }

      // Allocate an array for the children.
      IAccessible[] ptChildren = new IAccessible[iChildCount];

      // Only enumerate the children if there are children.
      int pcObtained = 0;
      if (iChildCount != 0)
      {
        IAccessible p = accContainer;
        int iStart = 0;
        int cChildren = iChildCount;
        object[] rgvarChildren = ptChildren;
        AccessibleChildren(p,
            iStart,
            cChildren,
            rgvarChildren,
            ref pcObtained);
      }

      return ptChildren;
    }

    /// <summary>
    /// Returns Parent when Parent[0] equals Name. Otherwise it searches each child in order and
    /// returns the first match. A null or non-COM object yields null, which also covers null slots
    /// in the child array.
    /// </summary>
    private IAccessible GetObjectByName(IAccessible Parent, string Name)
    {
      // Make sure it is in valid Object
      if (Parent == null || !Marshal.IsComObject(Parent))
      {
        return null;
      }
      if (Parent[0] != null && Parent[0].Equals(Name))
      {
        return Parent;
      }

      // Get all children
      IAccessible[] objChildren = GetAccessibleChildren(Parent);

      foreach (IAccessible varChild in objChildren)
      {
        IAccessible objChild = GetObjectByName(varChild, Name);
        if (objChild != null)
          return objChild;
      }
      return null;
    }
    /// <summary>
    /// Starts from the process's main window handle. If no object matches Command, nothing is
    /// activated, and any exception is rethrown to the caller.
    /// </summary>
    public void ActivateTab(string Command)
    {
      try
      {
        // Get window handle
        var wHnd = Process.GetCurrentProcess().MainWindowHandle;
        // Ribbon is a direct sub window of "Worksheet/Document"
        var ribbonGuid = new Guid("{618736E0-3C3D-11CF-810C-00AA00389B71}");
        var objFromWindow =
          (IAccessible)AccessibleObjectFromWindow(wHnd, 0, ref ribbonGuid);
        var objChild = GetObjectByName(objFromWindow, Command);
        // Activate the sub item of command
        objChild?.accDoDefaultAction(0);
      }
      catch (Exception e)
      {
        throw e;
      }
    }

  }
}
