' Stand-in for Microsoft.Office.Interop.Excel.dll (the Excel object model): only the types and
' members 007 and 014 call, in the form they call them. Interfaces are ComImport so C# accepts
' named indexed properties (ws.Range["A1"], rng.Address[...]) and omitted optional arguments on
' them; object members are <Dynamic>, as the callers use them (they were written against embedded
' interop types, where object reads as dynamic).
Imports System.Collections
Imports System.Runtime.CompilerServices
Imports System.Runtime.InteropServices
Imports Core = Microsoft.Office.Core

Namespace Microsoft.Office.Interop.Excel

    ''' <summary>
    ''' Declares the Excel object model as COM interfaces with no bodies: enums, application event
    ''' delegates, and interfaces reached from Application through Workbooks, Workbook, Sheets,
    ''' Worksheet and Range down to borders, fills and fonts. Each interface declares only a few of
    ''' the members Excel's own interface has, so any member not listed here cannot be called
    ''' through these types.
    ''' </summary>
    Public Enum XlSheetVisibility
        xlSheetVisible = -1
        xlSheetHidden = 0
        xlSheetVeryHidden = 2
    End Enum

    ''' <summary>
    ''' Excel defines more SpecialCells kinds, such as blanks, than these three; the others have no
    ''' name here.
    ''' </summary>
    Public Enum XlCellType
        xlCellTypeFormulas = -4123
        xlCellTypeConstants = 2
        xlCellTypeVisible = 12
    End Enum

    Public Enum XlReferenceStyle
        xlR1C1 = -4150
        xlA1 = 1
    End Enum

    Public Enum XlFindLookIn
        xlFormulas = -4123
        xlValues = -4163
    End Enum

    Public Enum XlLookAt
        xlWhole = 1
        xlPart = 2
    End Enum

    Public Enum XlSearchOrder
        xlByRows = 1
        xlByColumns = 2
    End Enum

    Public Enum XlSearchDirection
        xlNext = 1
        xlPrevious = 2
    End Enum

    ''' <summary>
    ''' Excel also has diagonal and inside border indexes; only the four outer edges are named here.
    ''' </summary>
    Public Enum XlBordersIndex
        xlEdgeLeft = 7
        xlEdgeTop = 8
        xlEdgeBottom = 9
        xlEdgeRight = 10
    End Enum

    Public Enum XlLineStyle
        xlLineStyleNone = -4142
        xlContinuous = 1
    End Enum

    Public Enum XlBorderWeight
        xlMedium = -4138
        xlHairline = 1
        xlThin = 2
        xlThick = 4
    End Enum

    Public Delegate Sub AppEvents_NewWorkbookEventHandler(Wb As Workbook)
    Public Delegate Sub AppEvents_WorkbookOpenEventHandler(Wb As Workbook)
    Public Delegate Sub AppEvents_WorkbookActivateEventHandler(Wb As Workbook)
    Public Delegate Sub AppEvents_WorkbookBeforeCloseEventHandler(Wb As Workbook, ByRef Cancel As Boolean)
    Public Delegate Sub AppEvents_WorkbookBeforeSaveEventHandler(Wb As Workbook, SaveAsUI As Boolean, ByRef Cancel As Boolean)
    Public Delegate Sub AppEvents_WorkbookNewChartEventHandler(Wb As Workbook, Ch As Chart)
    Public Delegate Sub AppEvents_SheetActivateEventHandler(Sh As Object)
    Public Delegate Sub AppEvents_SheetSelectionChangeEventHandler(Sh As Object, Target As Range)

    ' The application's events, subscribed by 007's XlEvent_* handlers.
    <ComImport, Guid("7A49C7DA-E6FD-4DF1-8B47-51280D27F5ED")>
    Public Interface AppEvents_Event
        ''' <summary>
        ''' Excel's application raises many more events than the eight declared on this interface.
        ''' </summary>
        Event NewWorkbook As AppEvents_NewWorkbookEventHandler
        Event WorkbookOpen As AppEvents_WorkbookOpenEventHandler
        Event WorkbookActivate As AppEvents_WorkbookActivateEventHandler
        Event WorkbookBeforeClose As AppEvents_WorkbookBeforeCloseEventHandler
        Event WorkbookBeforeSave As AppEvents_WorkbookBeforeSaveEventHandler
        Event WorkbookNewChart As AppEvents_WorkbookNewChartEventHandler
        Event SheetActivate As AppEvents_SheetActivateEventHandler
        Event SheetSelectionChange As AppEvents_SheetSelectionChangeEventHandler
    End Interface

    <ComImport, Guid("499F992B-E83A-477D-B8E1-113840F3CBFB")>
    Public Interface Application
        Inherits AppEvents_Event
        ReadOnly Property Version As String
        ReadOnly Property Build As Integer
        ReadOnly Property Hwnd As Integer
        Property UILanguage As Integer
        ReadOnly Property Workbooks As Workbooks
        ReadOnly Property ActiveWorkbook As Workbook
        <Dynamic> ReadOnly Property ActiveSheet As <Dynamic> Object
        <Dynamic> ReadOnly Property Selection As <Dynamic> Object
        ReadOnly Property ActiveChart As Chart
        ReadOnly Property ActiveWindow As Window
        ReadOnly Property Windows As Windows
        ReadOnly Property Cells As Range
        ReadOnly Property WorksheetFunction As WorksheetFunction
        Property Interactive As Boolean
        Property ScreenUpdating As Boolean
        Property DisplayAlerts As Boolean
        Property DecimalSeparator As String
        ReadOnly Property LanguageSettings As Core.LanguageSettings
        ReadOnly Property CommandBars As Core.CommandBars
        ''' <summary>
        ''' Excel's Intersect and Union accept up to thirty ranges; this declaration stops at Arg3.
        ''' </summary>
        Function Intersect(Arg1 As Range, Arg2 As Range, <[Optional]> Arg3 As Object) As Range
        Function Union(Arg1 As Range, Arg2 As Range, <[Optional]> Arg3 As Object) As Range
        Sub [Goto](<[Optional]> Reference As Object, <[Optional]> Scroll As Object)
    End Interface

    <ComImport, Guid("17ACC8F0-DE34-472F-ACE3-48CD9F80A273")>
    Public Interface Workbooks
        Inherits IEnumerable
        ReadOnly Property Count As Integer
        Default ReadOnly Property Item(Index As Object) As Workbook
        Function Open(Filename As String, <[Optional]> UpdateLinks As Object, <[Optional]> [ReadOnly] As Object, <[Optional]> Format As Object, <[Optional]> Password As Object, <[Optional]> WriteResPassword As Object, <[Optional]> IgnoreReadOnlyRecommended As Object, <[Optional]> Origin As Object, <[Optional]> Delimiter As Object, <[Optional]> Editable As Object, <[Optional]> Notify As Object, <[Optional]> Converter As Object, <[Optional]> AddToMru As Object, <[Optional]> Local As Object, <[Optional]> CorruptLoad As Object) As Workbook
    End Interface

    <ComImport, Guid("0BE1DB96-5FDA-4367-9752-508707A38E90")>
    Public Interface Workbook
        ReadOnly Property Name As String
        ReadOnly Property Path As String
        ReadOnly Property FullName As String
        Property Saved As Boolean
        ReadOnly Property [ReadOnly] As Boolean
        ReadOnly Property Sheets As Sheets
        ReadOnly Property Worksheets As Sheets
        ReadOnly Property Names As Names
        ReadOnly Property Styles As Styles
        ReadOnly Property Theme As Core.OfficeTheme
        ReadOnly Property Application As Application
        <Dynamic> ReadOnly Property ActiveSheet As <Dynamic> Object
        <Dynamic> ReadOnly Property BuiltinDocumentProperties As <Dynamic> Object
        <Dynamic> ReadOnly Property CustomDocumentProperties As <Dynamic> Object
        Sub Close(<[Optional]> SaveChanges As Object, <[Optional]> Filename As Object, <[Optional]> RouteWorkbook As Object)
    End Interface

    <ComImport, Guid("DD8B0551-F934-4F25-8ADC-96BDA1AC5094")>
    Public Interface Sheets
        Inherits IEnumerable
        Function Add(<[Optional]> Before As Object, <[Optional]> After As Object, <[Optional]> Count As Object, <[Optional]> Type As Object) As <Dynamic> Object
    End Interface

    <ComImport, Guid("8F1F0FBF-182D-4F2A-9E7E-6087176F3C74")>
    Public Interface Worksheet
        Property Name As String
        Property Visible As XlSheetVisibility
        <Dynamic> ReadOnly Property Parent As <Dynamic> Object
        ReadOnly Property Cells As Range
        ReadOnly Property UsedRange As Range
        ReadOnly Property Range(Cell1 As Object, <[Optional]> Cell2 As Object) As Range
        ReadOnly Property Names As Names
        ReadOnly Property Shapes As Shapes
        Sub Activate()
    End Interface

    <ComImport, Guid("9E3AE36B-A54D-496B-A4F0-1402ED0759DB")>
    Public Interface Names
        Inherits IEnumerable
        Function Item(<[Optional]> Index As Object, <[Optional]> IndexLocal As Object, <[Optional]> RefersTo As Object) As Name
    End Interface

    <ComImport, Guid("753E017D-0919-43B7-9E47-E72A53539260")>
    Public Interface Name
        Property Name As String
        Property Visible As Boolean
        <Dynamic> Property RefersTo As <Dynamic> Object
        ReadOnly Property RefersToRange As Range
        Sub Delete()
    End Interface

    <ComImport, Guid("FAEAA0AB-AB1D-470C-BD63-30366A2214D5")>
    Public Interface Range
        Inherits IEnumerable
        <Dynamic> Default Property Item(RowIndex As Object, <[Optional]> ColumnIndex As Object) As <Dynamic> Object
        ReadOnly Property Application As Application
        <Dynamic> ReadOnly Property Parent As <Dynamic> Object
        ReadOnly Property Worksheet As Worksheet
        ReadOnly Property Count As Integer
        ReadOnly Property Cells As Range
        ReadOnly Property Rows As Range
        ReadOnly Property Areas As Areas
        ReadOnly Property MergeArea As Range
        ReadOnly Property Address(Optional RowAbsolute As Object = Nothing, Optional ColumnAbsolute As Object = Nothing, Optional ReferenceStyle As XlReferenceStyle = XlReferenceStyle.xlA1, Optional External As Object = Nothing, Optional RelativeTo As Object = Nothing) As String
        <Dynamic> Property Name As <Dynamic> Object
        <Dynamic> Property Value(<[Optional]> RangeValueDataType As Object) As <Dynamic> Object
        <Dynamic> Property Value2 As <Dynamic> Object
        <Dynamic> ReadOnly Property Text As <Dynamic> Object
        <Dynamic> Property HasFormula As <Dynamic> Object
        <Dynamic> Property NumberFormat As <Dynamic> Object
        <Dynamic> Property WrapText As <Dynamic> Object
        <Dynamic> Property Style As <Dynamic> Object
        ReadOnly Property Borders As Borders
        ReadOnly Property Interior As Interior
        ReadOnly Property Font As Font
        Function Find(What As Object, Optional After As Object = Nothing, Optional LookIn As Object = Nothing, Optional LookAt As Object = Nothing, Optional SearchOrder As Object = Nothing, Optional SearchDirection As XlSearchDirection = XlSearchDirection.xlNext, Optional MatchCase As Object = Nothing, Optional MatchByte As Object = Nothing, Optional SearchFormat As Object = Nothing) As Range
        Function SpecialCells(Type As XlCellType, <[Optional]> Value As Object) As Range
    End Interface

    <ComImport, Guid("3CCB2190-6AB1-40BD-B7A2-ACFD7273EBBE")>
    Public Interface Areas
        Inherits IEnumerable
        ''' <summary>
        ''' Unlike Excel's Areas, no Item indexer is declared, so single areas can only be reached
        ''' by enumerating.
        ''' </summary>
        ReadOnly Property Count As Integer
    End Interface

    <ComImport, Guid("14D0F7E2-BB82-4CAE-84C2-292E42BE3A6A")>
    Public Interface Borders
        Inherits IEnumerable
        ReadOnly Property Count As Integer
        Default ReadOnly Property Item(Index As XlBordersIndex) As Border
    End Interface

    <ComImport, Guid("811CD3B7-3437-4078-AF9B-1D0437316D3C")>
    Public Interface Border
        <Dynamic> Property LineStyle As <Dynamic> Object
        <Dynamic> Property ThemeColor As <Dynamic> Object
        <Dynamic> Property Weight As <Dynamic> Object
    End Interface

    <ComImport, Guid("6FC0FC60-E02B-488D-9489-FE9D1D41DEED")>
    Public Interface Interior
        <Dynamic> Property Color As <Dynamic> Object
    End Interface

    <ComImport, Guid("E1A0622A-B2E9-456D-847A-8807911DC01E")>
    Public Interface Font
        <Dynamic> Property Name As <Dynamic> Object
    End Interface

    <ComImport, Guid("DB4E19E5-AB4A-4318-B333-D7EB056B4E1A")>
    Public Interface Style
        ReadOnly Property Name As String
        Property NameLocal As String
        Property Locked As Boolean
        Property IncludeProtection As Boolean
        Function Delete() As <Dynamic> Object
    End Interface

    <ComImport, Guid("7DEE08E9-F7B4-4378-BA73-4F01C0CEF4CB")>
    Public Interface Styles
        Inherits IEnumerable
        ''' <summary>
        ''' Excel's Styles also has an Item indexer and Add; here styles can only be enumerated or
        ''' merged.
        ''' </summary>
        Function Merge(Workbook As Object) As <Dynamic> Object
    End Interface

    <ComImport, Guid("59478F36-7BA5-4F4B-B744-34A21DF2B1DE")>
    Public Interface Window
        Property Visible As Boolean
        ReadOnly Property SelectedSheets As Sheets
    End Interface

    <ComImport, Guid("BC6D65A3-E747-4959-9DB7-DA8BBF052E93")>
    Public Interface Windows
        Inherits IEnumerable
        Default ReadOnly Property Item(Index As Object) As Window
    End Interface

    ''' <summary>
    ''' Unlike Excel's Chart, this declares no members, so a Chart here can only be held, compared
    ''' or passed on.
    ''' </summary>
    <ComImport, Guid("32F6AB35-FDE7-43B8-90DE-03E5464E3B11")>
    Public Interface Chart
    End Interface

    <ComImport, Guid("A78F132E-9FEF-4D88-BAE8-55020CB29AE3")>
    Public Interface WorksheetFunction
        ''' <summary>
        ''' Excel's CountA accepts up to thirty arguments; only two are declared here.
        ''' </summary>
        Function CountA(Arg1 As Object, <[Optional]> Arg2 As Object) As Double
        Function IsNumber(Arg1 As Object) As Boolean
        Function IsFormula(Reference As Range) As Boolean
    End Interface

    ''' <summary>
    ''' Excel's Shapes has Count and Item; here shapes can only be enumerated.
    ''' </summary>
    <ComImport, Guid("2ED805C9-FB97-4D1A-8E99-2F1823D21FCC")>
    Public Interface Shapes
        Inherits IEnumerable
    End Interface

    <ComImport, Guid("946BD975-85B0-4D96-A1A7-F134554B9FD1")>
    Public Interface Shape
        ReadOnly Property Type As Core.MsoShapeType
        Property Visible As Core.MsoTriState
    End Interface

End Namespace
