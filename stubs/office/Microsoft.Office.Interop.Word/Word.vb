' Stand-in for Microsoft.Office.Interop.Word.dll (the Word object model): only the types and
' members 006 and 014 call, in the form they call them. Interfaces are ComImport so C# accepts
' omitted optional ref arguments on them; object members are <Dynamic>, as the callers use them
' (they were written against embedded interop types, where object reads as dynamic).
Imports System.Collections
Imports System.Runtime.CompilerServices
Imports System.Runtime.InteropServices
Imports Core = Microsoft.Office.Core

Namespace Microsoft.Office.Interop.Word

    ''' <summary>
    ''' Declares the Word object model as COM interfaces with no bodies, from Application through
    ''' documents, ranges, selections and paragraphs to fonts. Each enum and interface holds only a
    ''' few of Word's members.
    ''' </summary>
    Public Enum WdUnits
        wdCharacter = 1
        wdWord = 2
        wdSentence = 3
        wdParagraph = 4
        wdLine = 5
        wdStory = 6
    End Enum

    ''' <summary>
    ''' Word also defines frame, column, row, block and shape selection types; only these three have
    ''' names here.
    ''' </summary>
    Public Enum WdSelectionType
        wdNoSelection = 0
        wdSelectionIP = 1
        wdSelectionNormal = 2
    End Enum

    Public Enum WdCollapseDirection
        wdCollapseEnd = 0
        wdCollapseStart = 1
    End Enum

    Public Delegate Sub ApplicationEvents4_WindowActivateEventHandler(Doc As Document, Wn As Window)
    Public Delegate Sub ApplicationEvents4_WindowSelectionChangeEventHandler(Sel As Selection)

    ' The application's events, subscribed by 006's WdEvent_* handlers.
    <ComImport, Guid("79ED253F-B580-46C5-9D51-21391CBB2DE8")>
    Public Interface ApplicationEvents4_Event
        Event WindowActivate As ApplicationEvents4_WindowActivateEventHandler
        Event WindowSelectionChange As ApplicationEvents4_WindowSelectionChangeEventHandler
    End Interface

    <ComImport, Guid("ABCC5A16-427E-4CB5-ADCD-8826362CCEED")>
    Public Interface Application
        Inherits ApplicationEvents4_Event
        ReadOnly Property Build As String
        ReadOnly Property Documents As Documents
        ReadOnly Property ActiveDocument As Document
        ReadOnly Property Selection As Selection
        ReadOnly Property Options As Options
        ReadOnly Property Application As Application
        ReadOnly Property CommandBars As Core.CommandBars
    End Interface

    <ComImport, Guid("89C5DD81-2EF7-4512-AC27-5A2440A93D9C")>
    Public Interface Documents
        Inherits IEnumerable
        ReadOnly Property Count As Integer
    End Interface

    <ComImport, Guid("BE7276FC-AA33-417B-99C5-BCE9DF4B688B")>
    Public Interface _Document
        Function Range(Optional ByRef Start As Object = Nothing, Optional ByRef [End] As Object = Nothing) As Range
    End Interface

    <ComImport, Guid("E471DDEF-EDED-4B0D-94C8-ACB731481FC3")>
    Public Interface Document
        Inherits _Document
        ReadOnly Property FullName As String
        ReadOnly Property ActiveWindow As Window
        ReadOnly Property Content As Range
        <Dynamic> ReadOnly Property BuiltInDocumentProperties As <Dynamic> Object
        <Dynamic> ReadOnly Property CustomDocumentProperties As <Dynamic> Object
    End Interface

    <ComImport, Guid("CE7896DB-A8A3-44F4-90FB-C0A715D7A27C")>
    Public Interface Window
        ReadOnly Property Hwnd As Integer
    End Interface

    <ComImport, Guid("48F2542B-4508-473C-AF8D-E5ED4AD7DE6F")>
    Public Interface Options
        Property ReplaceSelection As Boolean
    End Interface

    <ComImport, Guid("D5F81EB2-5D1C-4065-8DB9-8D28E6CF2BC2")>
    Public Interface Selection
        ReadOnly Property Type As WdSelectionType
        ReadOnly Property Application As Application
        ReadOnly Property Paragraphs As Paragraphs
        Function HomeKey(Optional ByRef Unit As Object = Nothing, Optional ByRef Extend As Object = Nothing) As Integer
        Function Expand(Optional ByRef Unit As Object = Nothing) As Integer
        Sub InsertAfter(Text As String)
        Sub TypeText(Text As String)
        Sub TypeParagraph()
        Sub Collapse(Optional ByRef Direction As Object = Nothing)
    End Interface

    <ComImport, Guid("4BC35A37-3EC6-44F8-82D1-2EE7D5DD92D6")>
    Public Interface Paragraphs
        Inherits IEnumerable
        Default ReadOnly Property Item(Index As Integer) As Paragraph
        Function Add(Optional ByRef Range As Object = Nothing) As Paragraph
    End Interface

    <ComImport, Guid("C6B01191-2F86-4C97-8C90-5C1702ECFBEB")>
    Public Interface Paragraph
        ReadOnly Property Range As Range
        Property Format As ParagraphFormat
    End Interface

    <ComImport, Guid("8B893C2E-96DA-4106-A306-52696A3DFE5F")>
    Public Interface ParagraphFormat
        Property SpaceAfter As Single
    End Interface

    <ComImport, Guid("700A77A7-0B45-45DA-A1A0-827CAC666009")>
    Public Interface Range
        Property Text As String
        Property Start As Integer
        Property Bold As Integer
        Property Font As Font
        ReadOnly Property Paragraphs As Paragraphs
        Sub [Select]()
        Sub InsertParagraphAfter()
        Sub InsertParagraphBefore()
    End Interface

    <ComImport, Guid("BC3EDB62-24AE-4391-887D-F48831FB16DF")>
    Public Interface Font
        Property Bold As Integer
        Property Size As Single
    End Interface

End Namespace
