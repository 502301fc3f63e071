' Stand-in for Microsoft.Office.Interop.PowerPoint.dll (the PowerPoint object model): only the
' types and members 004/005 and 014 call, in the form they call them. Interfaces are ComImport so
' C# accepts named indexed properties on them; object members are <Dynamic>, as the callers use
' them (they were written against embedded interop types, where object reads as dynamic).
Imports System.Collections
Imports System.Runtime.CompilerServices
Imports System.Runtime.InteropServices
Imports Core = Microsoft.Office.Core

Namespace Microsoft.Office.Interop.PowerPoint

    ''' <summary>
    ''' Declares the PowerPoint object model as COM interfaces with no bodies: view, selection,
    ''' pane, guide and placeholder enums, application event delegates, and interfaces reached from
    ''' Application through presentations, slides, masters and layouts down to shapes, tables, text,
    ''' tags and windows. Each interface carries only a few of the members PowerPoint's own
    ''' interface has.
    ''' </summary>
    Public Enum PpViewType
        ppViewMixed = -2
        ppViewSlide = 1
        ppViewSlideMaster = 2
        ppViewNotesPage = 3
        ppViewHandoutMaster = 4
        ppViewNotesMaster = 5
        ppViewOutline = 6
        ppViewSlideSorter = 7
        ppViewTitleMaster = 8
        ppViewNormal = 9
        ppViewPrintPreview = 10
        ppViewThumbnails = 11
        ppViewMasterThumbnails = 12
    End Enum

    Public Enum PpSelectionType
        ppSelectionNone = 0
        ppSelectionSlides = 1
        ppSelectionShapes = 2
        ppSelectionText = 3
    End Enum

    Public Enum PpPaneType
        ppPaneNone = 0
        ppPaneOutline = 1
        ppPaneSlide = 2
        ppPaneNotes = 3
    End Enum

    Public Enum PpGuideOrientation
        ppHorizontalGuide = 1
        ppVerticalGuide = 2
    End Enum

    ''' <summary>
    ''' PowerPoint defines many more placeholder types; only title and body are named, so other
    ''' PlaceholderFormat.Type values appear as bare integers.
    ''' </summary>
    Public Enum PpPlaceholderType
        ppPlaceholderTitle = 1
        ppPlaceholderBody = 2
    End Enum

    Public Delegate Sub EApplication_WindowSelectionChangeEventHandler(Sel As Selection)
    Public Delegate Sub EApplication_WindowActivateEventHandler(Pres As Presentation, Wn As DocumentWindow)
    Public Delegate Sub EApplication_PresentationBeforeCloseEventHandler(Pres As Presentation, ByRef Cancel As Boolean)
    Public Delegate Sub EApplication_PresentationSaveEventHandler(Pres As Presentation)
    Public Delegate Sub EApplication_NewPresentationEventHandler(Pres As Presentation)
    Public Delegate Sub EApplication_AfterNewPresentationEventHandler(Pres As Presentation)
    Public Delegate Sub EApplication_AfterPresentationOpenEventHandler(Pres As Presentation)
    Public Delegate Sub EApplication_PresentationNewSlideEventHandler(Sld As Slide)
    Public Delegate Sub EApplication_SlideSelectionChangedEventHandler(SldRange As SlideRange)

    ' The application's events, subscribed by 005's PpEvent_* handlers.
    <ComImport, Guid("889D05D4-9769-426F-9BEC-80DE8A552009")>
    Public Interface EApplication_Event
        ''' <summary>
        ''' PowerPoint's application raises many more events than the nine declared here.
        ''' </summary>
        Event WindowSelectionChange As EApplication_WindowSelectionChangeEventHandler
        Event WindowActivate As EApplication_WindowActivateEventHandler
        Event PresentationBeforeClose As EApplication_PresentationBeforeCloseEventHandler
        Event PresentationSave As EApplication_PresentationSaveEventHandler
        Event NewPresentation As EApplication_NewPresentationEventHandler
        Event AfterNewPresentation As EApplication_AfterNewPresentationEventHandler
        Event AfterPresentationOpen As EApplication_AfterPresentationOpenEventHandler
        Event PresentationNewSlide As EApplication_PresentationNewSlideEventHandler
        Event SlideSelectionChanged As EApplication_SlideSelectionChangedEventHandler
    End Interface

    <ComImport, Guid("F0ECCE71-80E9-4CEC-819F-418A8FCE362E")>
    Public Interface Application
        Inherits EApplication_Event
        ReadOnly Property Version As String
        ReadOnly Property Build As String
        ReadOnly Property HWND As Integer
        ReadOnly Property Presentations As Presentations
        ReadOnly Property ActivePresentation As Presentation
        ReadOnly Property ActiveWindow As DocumentWindow
        ReadOnly Property FileDialog(Type As Core.MsoFileDialogType) As Core.FileDialog
        ReadOnly Property LanguageSettings As Core.LanguageSettings
        ReadOnly Property CommandBars As Core.CommandBars
        Property DisplayGuides As Core.MsoTriState
    End Interface

    <ComImport, Guid("3040A71E-92F3-4A06-BFD7-CFA43D2ADBC9")>
    Public Interface Presentations
        Inherits IEnumerable
        ReadOnly Property Count As Integer
        Function Open(FileName As String, Optional [ReadOnly] As Core.MsoTriState = Core.MsoTriState.msoFalse, Optional Untitled As Core.MsoTriState = Core.MsoTriState.msoFalse, Optional WithWindow As Core.MsoTriState = Core.MsoTriState.msoTrue) As Presentation
    End Interface

    <ComImport, Guid("A339D315-B4AE-4DD0-830F-849009237C1C")>
    Public Interface Presentation
        ReadOnly Property FullName As String
        ReadOnly Property Name As String
        ReadOnly Property Path As String
        ReadOnly Property Slides As Slides
        ReadOnly Property SlideMaster As Master
        ReadOnly Property Application As Application
        ReadOnly Property Guides As Guides
        ReadOnly Property SectionProperties As SectionProperties
        <Dynamic> ReadOnly Property BuiltInDocumentProperties As <Dynamic> Object
        <Dynamic> ReadOnly Property CustomDocumentProperties As <Dynamic> Object
        Property DefaultLanguageID As Core.MsoLanguageID
        Property Saved As Core.MsoTriState
        Sub Close()
    End Interface

    <ComImport, Guid("5891812E-02A9-4AD0-B299-FB30A3B52B46")>
    Public Interface Slides
        Inherits IEnumerable
        ReadOnly Property Count As Integer
        Default ReadOnly Property Item(Index As Object) As Slide
        Function Range(<[Optional]> Index As Object) As SlideRange
    End Interface

    <ComImport, Guid("A782F1CC-F4C7-4D34-BF71-AEDD3F6144CC")>
    Public Interface SlideRange
        Inherits IEnumerable
        ReadOnly Property Count As Integer
        Default ReadOnly Property Item(Index As Object) As Slide
    End Interface

    <ComImport, Guid("3A859FAF-E535-4898-BDE9-AAF05DE2CDB7")>
    Public Interface Slide
        ReadOnly Property SlideIndex As Integer
        ReadOnly Property SlideID As Integer
        ReadOnly Property sectionIndex As Integer
        Property CustomLayout As CustomLayout
        ReadOnly Property Design As Design
        ReadOnly Property Master As Master
        ReadOnly Property Shapes As Shapes
        <Dynamic> ReadOnly Property Parent As <Dynamic> Object
        Sub Delete()
    End Interface

    <ComImport, Guid("E9619960-792E-49CD-B1B8-25BBE9D66128")>
    Public Interface Design
        ReadOnly Property Name As String
        ReadOnly Property SlideMaster As Master
    End Interface

    <ComImport, Guid("53E1E160-283A-4BF1-9F02-80B9585AC6F4")>
    Public Interface Master
        ReadOnly Property Name As String
        ReadOnly Property Shapes As Shapes
        ReadOnly Property CustomLayouts As CustomLayouts
        ReadOnly Property Design As Design
        ReadOnly Property Guides As Guides
        ReadOnly Property Theme As Core.OfficeTheme
        ReadOnly Property Application As Application
    End Interface

    ''' <summary>
    ''' Unlike PowerPoint's CustomLayouts, no Count, Item or Add is declared; layouts can only be
    ''' enumerated.
    ''' </summary>
    <ComImport, Guid("B3DB178A-1324-48EF-BD89-507A21D8AA6C")>
    Public Interface CustomLayouts
        Inherits IEnumerable
    End Interface

    <ComImport, Guid("D53868C3-999B-46FF-9E48-779B2DCD761D")>
    Public Interface CustomLayout
        ReadOnly Property Name As String
        ReadOnly Property Shapes As Shapes
        ReadOnly Property Guides As Guides
        Property DisplayMasterShapes As Core.MsoTriState
    End Interface

    <ComImport, Guid("AC5D7CCB-8E09-47B0-B1CF-171198EE784D")>
    Public Interface Shapes
        Inherits IEnumerable
        ReadOnly Property Placeholders As Placeholders
        ReadOnly Property HasTitle As Core.MsoTriState
        ReadOnly Property Title As Shape
    End Interface

    <ComImport, Guid("34248D90-6933-499D-A4E0-BA4D17BD6D00")>
    Public Interface Placeholders
        Inherits IEnumerable
        Default ReadOnly Property Item(Index As Integer) As Shape
    End Interface

    <ComImport, Guid("91493479-5A91-11CF-8700-00AA0060263B")>
    Public Interface Shape
        Property Name As String
        ReadOnly Property Type As Core.MsoShapeType
        Property Top As Single
        Property Left As Single
        Property Width As Single
        Property Height As Single
        ReadOnly Property HasTable As Core.MsoTriState
        ReadOnly Property HasTextFrame As Core.MsoTriState
        ReadOnly Property Table As Table
        ReadOnly Property TextFrame As TextFrame
        ReadOnly Property TextFrame2 As TextFrame2
        ReadOnly Property GroupItems As GroupShapes
        ReadOnly Property Tags As Tags
        ReadOnly Property PlaceholderFormat As PlaceholderFormat
        ReadOnly Property Fill As FillFormat
        ReadOnly Property Application As Application
        <Dynamic> ReadOnly Property Parent As <Dynamic> Object
        Sub Delete()
        Sub [Select](Optional Replace As Core.MsoTriState = Core.MsoTriState.msoTrue)
    End Interface

    <ComImport, Guid("AE7B3994-0EB2-45F7-9878-EB1DDEEC7EF1")>
    Public Interface ShapeRange
        Inherits IEnumerable
        ReadOnly Property Count As Integer
        Default ReadOnly Property Item(Index As Object) As Shape
        ReadOnly Property Application As Application
    End Interface

    <ComImport, Guid("AE55D651-EE20-4400-BE36-E678CDA2E793")>
    Public Interface GroupShapes
        Inherits IEnumerable
        ''' <summary>
        ''' Unlike PowerPoint's GroupShapes, no Item indexer is declared; grouped shapes are reached
        ''' only by enumeration.
        ''' </summary>
        ReadOnly Property Count As Integer
    End Interface

    <ComImport, Guid("3B0194B9-CC41-423A-AF8C-8D962CA5294D")>
    Public Interface PlaceholderFormat
        ReadOnly Property Type As PpPlaceholderType
    End Interface

    <ComImport, Guid("D786E74A-5EFC-4131-BCA4-BE7FC6780B9B")>
    Public Interface FillFormat
        Property ForeColor As ColorFormat
        Property Transparency As Single
    End Interface

    <ComImport, Guid("B003DE4D-7A18-4450-8631-CF20C364E05E")>
    Public Interface ColorFormat
        Property RGB As Integer
        ReadOnly Property Type As Core.MsoColorType
        Property ObjectThemeColor As Core.MsoThemeColorIndex
        Property TintAndShade As Single
    End Interface

    <ComImport, Guid("4A1EE2E9-A60C-402E-B9A5-089655548ABD")>
    Public Interface Table
        ReadOnly Property Rows As Rows
        ReadOnly Property Columns As Columns
        Function Cell(Row As Integer, Column As Integer) As Cell
        Sub ApplyStyle(Optional StyleID As String = "", Optional SaveFormatting As Boolean = True)
        ReadOnly Property Style As TableStyle
    End Interface

    ''' <summary>
    ''' Table rows and columns here can only be counted and enumerated, while PowerPoint's also
    ''' index and add them.
    ''' </summary>
    <ComImport, Guid("C3CF615B-8CFD-4E89-8849-F3DB7EC71754")>
    Public Interface Rows
        Inherits IEnumerable
        ReadOnly Property Count As Integer
    End Interface

    <ComImport, Guid("E6BF2DAA-B723-4752-AF0A-62D4A0077DA7")>
    Public Interface Columns
        Inherits IEnumerable
        ReadOnly Property Count As Integer
    End Interface

    <ComImport, Guid("BBA71315-673E-4A2A-BD7E-D22B8DF92715")>
    Public Interface Cell
        ReadOnly Property Selected As Boolean
        ReadOnly Property Shape As Shape
    End Interface

    <ComImport, Guid("CD485E88-D615-40F1-9C47-0F4B0697A898")>
    Public Interface TableStyle
        ReadOnly Property Id As String
    End Interface

    ''' <summary>
    ''' Tags can be read by name or index but not written, since PowerPoint's Add and Delete are not
    ''' declared.
    ''' </summary>
    <ComImport, Guid("4D40D310-07EC-457F-B34F-732D509A57A1")>
    Public Interface Tags
        ReadOnly Property Count As Integer
        Default ReadOnly Property Item(Name As String) As String
        Function Name(Index As Integer) As String
        Function Value(Index As Integer) As String
    End Interface

    <ComImport, Guid("D62C0FDE-03AB-4959-B8EA-1261138A77B7")>
    Public Interface TextFrame
        ReadOnly Property HasText As Core.MsoTriState
        ReadOnly Property TextRange As TextRange
    End Interface

    <ComImport, Guid("CC2230C9-3BE6-465E-A16B-E769515C5BBA")>
    Public Interface TextFrame2
        Property MarginLeft As Single
        Property MarginRight As Single
        Property MarginTop As Single
        Property MarginBottom As Single
        ReadOnly Property HasText As Core.MsoTriState
        ReadOnly Property TextRange As Core.TextRange2
        Sub DeleteText()
    End Interface

    <ComImport, Guid("6E3DF347-5FFE-46DE-B177-DCC3B8C52CB2")>
    Public Interface TextRange
        Property Text As String
        ReadOnly Property Application As Application
        <Dynamic> ReadOnly Property Parent As <Dynamic> Object
        Sub [Select]()
    End Interface

    <ComImport, Guid("6B8D93DD-A1F4-48D5-BD55-713F92A67BCD")>
    Public Interface Selection
        ReadOnly Property Type As PpSelectionType
        ReadOnly Property ShapeRange As ShapeRange
        ReadOnly Property SlideRange As SlideRange
        ReadOnly Property TextRange As TextRange
        ReadOnly Property TextRange2 As Core.TextRange2
    End Interface

    <ComImport, Guid("F43FDBFC-8C8D-44EE-96F4-CB0BD9A76C8D")>
    Public Interface DocumentWindow
        ReadOnly Property Selection As Selection
        Property ViewType As PpViewType
        ReadOnly Property Panes As Panes
        ReadOnly Property ActivePane As Pane
        ReadOnly Property View As View
    End Interface

    <ComImport, Guid("896E7FE8-4CF3-4202-AF36-DA25C099DC5A")>
    Public Interface Panes
        Inherits IEnumerable
        ReadOnly Property Count As Integer
        Default ReadOnly Property Item(Index As Integer) As Pane
    End Interface

    <ComImport, Guid("BD8157CA-06D5-433A-9FE8-E3D1E6ED3317")>
    Public Interface Pane
        ReadOnly Property ViewType As PpViewType
        Sub Activate()
    End Interface

    <ComImport, Guid("30241F4D-F308-4AC5-A003-FDF2EDCE7534")>
    Public Interface View
        ReadOnly Property Type As PpViewType
        Property Zoom As Integer
        Property ZoomToFit As Core.MsoTriState
        <Dynamic> Property Slide As <Dynamic> Object
    End Interface

    ''' <summary>
    ''' PowerPoint's Guides also has Item and Add; here guides can only be counted, enumerated and
    ''' removed one at a time through Guide.Delete.
    ''' </summary>
    <ComImport, Guid("8F5AB03A-CE57-435F-97A8-4D664839BC13")>
    Public Interface Guides
        Inherits IEnumerable
        ReadOnly Property Count As Integer
    End Interface

    <ComImport, Guid("E0689FD5-C1C6-41F0-A598-E7757A1E4176")>
    Public Interface Guide
        Property Position As Single
        Property Orientation As PpGuideOrientation
        Sub Delete()
    End Interface

    <ComImport, Guid("5E7DAB37-E93B-481C-A6C4-BEF3B4DDA36A")>
    Public Interface Hyperlink
        Property Address As String
        Property SubAddress As String
        <Dynamic> ReadOnly Property Parent As <Dynamic> Object
    End Interface

    <ComImport, Guid("E7134D45-C349-44BA-94E4-55BC627ECC1F")>
    Public Interface ActionSetting
        <Dynamic> ReadOnly Property Parent As <Dynamic> Object
    End Interface

    <ComImport, Guid("E0454CBA-15C2-4134-8B39-8A712B294C99")>
    Public Interface SectionProperties
        ReadOnly Property Count As Integer
        Function Name(sectionIndex As Integer) As String
    End Interface

End Namespace
