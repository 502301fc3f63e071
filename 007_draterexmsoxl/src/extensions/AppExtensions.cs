/*
 * Extension methods over the Excel interop Application and the HostXl wrapper that fetch the
 * active workbook, sheet, selection or chart, and sort the selection into kinds. Most getters
 * follow one pattern: they read an Application property inside try/catch. On a COM failure they
 * return null or false, or raise an AppExceptionWarning with a user-facing message when the throw
 * flag is set. Each HostXl overload passes its call to the Application version through
 * xl.Application. IsWorkbookOpenAny relies on GetWorkbookActive, and GetSelectionType maps the COM
 * type name of Selection onto EnumXlSelType.
 */
using draterex.infra.exceptions;
using draterex.mso.host.extensions;
using draterex.mso.xl.constants;
using draterex.utils.input;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Linq;
using XlApplication = Microsoft.Office.Interop.Excel.Application;

namespace draterex.mso.xl.extensions
{
  public static class AppExtensions
  {
    public static int GetLocaleUid(this XlApplication app)
    {
      // Indexing LanguageID with msoLanguageIDUI gives the language of the Office user interface
      // as a numeric ID.
      return app.LanguageSettings.LanguageID[Microsoft.Office.Core.MsoAppLanguageID.msoLanguageIDUI];
    }
        
    public static Microsoft.Office.Core.CommandBar CommandBar(this XlApplication app)
    {
      return app.CommandBars["Ribbon"];
    }

    // #################
    // Workbook
    // #################
    public static bool IsWorkbookOpenAny(this XlApplication app, bool @throw = false)
    {
      if (app.Workbooks.Count > 0)
      {
        // Called without the throw flag, so a failure comes back as null and only this method's
        // own flag decides whether to raise.
        var wbk = app.GetWorkbookActive();
        if (wbk != null) return true;
      }
      if (@throw) throw new AppExceptionWarning("Please open or create a workbook first!");
      return false;
    }

    public static bool IsWorkbookOpen(this XlApplication app, string wbkName, bool @throw = false)
    {
      try
      {
        // The Workbooks indexer raises a COM exception when no open workbook has that name, so the
        // catch is the not-found path.
        return app.Workbooks[wbkName] != null;
      }
      catch (Exception)
      {
        if (@throw) throw new AppExceptionWarning("Please open " + wbkName + " first");
        return false;
      }
    }

    public static Workbook GetWorkbookActive(this XlApplication app,bool @throw = false)
    {
      try
      {
        // With zero workbooks, null is returned without reading ActiveWorkbook at all.
        return (app == null || app.Workbooks.Count <= 0) ? null : app?.ActiveWorkbook;
      }
      catch (Exception)
      {
        if (@throw) throw new AppExceptionWarning("Open a workbook and try again");
        return null;
      }
    }

    public static Workbook GetWorkbookActive(this HostXl xl, bool @throw = false)
    {
      return xl.Application.GetWorkbookActive(@throw);
    }

    // #################
    // Worksheet
    // #################

    public static Worksheet GetSheetActive(this XlApplication app, bool @throw = false)
    {
      try
      {
        // Any exception while reading ActiveSheet or assigning it to Worksheet ends in the catch.
        return app.ActiveSheet;
      }
      catch (Exception)
      {
        if (@throw) throw new AppExceptionWarning("No active worksheets found");
        return null;
      }
    }
    public static Worksheet GetSheetActive(this HostXl xl, bool @throw = false)
    {
      return xl.Application.GetSheetActive(@throw);
    }

    // #################
    // Selection-Info
    // #################
    public static bool IsEditing(this XlApplication app)
    {
      // When Interactive is already false, the probe below is skipped and the method reports no
      // editing.
      if (!app.Interactive) return false;
      try
      {
        // Excel refuses to change Interactive while a cell is in edit mode, so an exception here
        // is read as editing. The second assignment restores the original true value.
        app.Interactive = false;
        app.Interactive = true;
      }
      catch
      {
        return true;
      }
      return false;
    }
    
    public static Range GetRangeActive(this XlApplication app, bool @throw = false)
    {
      try
      {
        return app.Selection;
      }
      catch (Exception)
      {
        if (@throw) throw new AppExceptionWarning("Please select a range and try again.");
        return null;
      }
    }

    public static Range GetRangeActive(this HostXl xl, bool @throw = false)
    {
      return xl.Application.GetRangeActive(@throw);
    }

    public static Chart GetChartActive(this XlApplication app, bool @throw = false)
    {
      try
      {
        // A null ActiveChart becomes a warning inside the try. The catch then either rethrows it
        // with its message or returns null.
        return app.ActiveChart ?? throw new AppExceptionWarning("Please select a chart and try again");
      }
      catch (Exception)
      {
        if (@throw) throw;
        return null;
      }
    }

    public static Chart GetChartActive(this HostXl xl, bool @throw = false)
    {
      return xl.Application.GetChartActive(@throw);
    }

    public static bool HasVisisbleWorkbooksOpen(this Microsoft.Office.Interop.Excel.Application app, bool inform = false)
    {
      var visibleWorkbooks = 0;
      var exists = true;
      try
      {
        foreach (Workbook wbk in app.Workbooks)
        {
          // Each workbook's window is looked up by the workbook name, and only visible windows are
          // counted.
          if (app.Windows[wbk.Name].Visible)
            visibleWorkbooks++;
        }
      }
      catch (Exception)
      {
        // If enumeration fails, the method reports that visible workbooks exist rather than
        // blocking the caller.
        return true;
      }
      if (visibleWorkbooks == 0)
      {
        if (inform)
        {
          // The wait cursor is cleared first, so the user is not left with a busy pointer when the
          // warning appears.
          if (UtilsInput.WaitCursor) UtilsInput.WaitCursor = false;
          throw new AppExceptionWarning("No open workbook found in Excel!");
        }
        exists = false;
      }
      return exists;
    }

    public static EnumXlSelType GetSelectionType(this XlApplication app)
    {
      string comObjName = ComExtensions.GetComTypeName(app.Selection);

      // Nine chart-part names map to Chart, "Range" maps to Range, "Nothing" maps to None, and any
      // other name falls through to Other.
      switch (comObjName)
      {
        case "ChartObject": return EnumXlSelType.Chart;
        case "ChartArea": return EnumXlSelType.Chart;
        case "Axis": return EnumXlSelType.Chart;
        case "PlotArea": return EnumXlSelType.Chart;
        case "AxisTitle": return EnumXlSelType.Chart;
        case "Legend": return EnumXlSelType.Chart;
        case "ChartTitle": return EnumXlSelType.Chart;
        case "Series": return EnumXlSelType.Chart;
        case "DataLabels": return EnumXlSelType.Chart;
        case "Range": return EnumXlSelType.Range;
        case "Nothing": return EnumXlSelType.None;
      };
      return EnumXlSelType.Other;
    }
    
    public static string GetSelectionTypeName(this XlApplication app)
    {
      return ComExtensions.GetComTypeName(app.Selection);
    }
    
    public static EnumXlSelType GetSelectionType(this HostXl context)
    {
      return context.Application.GetSelectionType();
    }
    
    public static List<Worksheet> GetSheetsSelection(this XlApplication app)
    {
      // Only sheets selected in the active window are returned, with each one cast to Worksheet.
      return app.ActiveWindow.SelectedSheets
        .Cast<Worksheet>()
        .ToList();
    }
  }
}
