' Stand-in for Microsoft's office.dll (namespace Microsoft.Office.Core, the Office shared type
' library): only the types and members 004-007 call, in the form they call them. Interfaces are
' ComImport so C# accepts named indexed properties and omitted optional/ref arguments on them;
' members the callers use as dynamic are marked <Dynamic>.
Imports System.Collections
Imports System.Runtime.CompilerServices
Imports System.Runtime.InteropServices

Namespace Microsoft.Office.Core

    Public Enum MsoTriState
        msoTrue = -1
        msoFalse = 0
        msoCTrue = 1
        msoTriStateMixed = -2
        msoTriStateToggle = -3
    End Enum

    Public Enum MsoShapeType
        msoShapeTypeMixed = -2
        msoChart = 3
        msoGroup = 6
        msoPlaceholder = 14
        msoTable = 19
    End Enum

    Public Enum MsoColorType
        msoColorTypeRGB = 1
        msoColorTypeScheme = 2
    End Enum

    Public Enum MsoThemeColorIndex
        msoThemeColorMixed = -2
        msoNotThemeColor = 0
        msoThemeColorDark1 = 1
        msoThemeColorLight1 = 2
        msoThemeColorDark2 = 3
        msoThemeColorLight2 = 4
        msoThemeColorAccent1 = 5
        msoThemeColorAccent2 = 6
        msoThemeColorAccent3 = 7
        msoThemeColorAccent4 = 8
        msoThemeColorAccent5 = 9
        msoThemeColorAccent6 = 10
        msoThemeColorHyperlink = 11
        msoThemeColorFollowedHyperlink = 12
        msoThemeColorText1 = 13
        msoThemeColorBackground1 = 14
        msoThemeColorText2 = 15
        msoThemeColorBackground2 = 16
    End Enum

    Public Enum MsoThemeColorSchemeIndex
        msoThemeDark1 = 1
        msoThemeLight1 = 2
        msoThemeDark2 = 3
        msoThemeLight2 = 4
        msoThemeAccent1 = 5
        msoThemeAccent2 = 6
        msoThemeAccent3 = 7
        msoThemeAccent4 = 8
        msoThemeAccent5 = 9
        msoThemeAccent6 = 10
        msoThemeHyperlink = 11
        msoThemeFollowedHyperlink = 12
    End Enum

    Public Enum MsoFileDialogType
        msoFileDialogOpen = 1
        msoFileDialogSaveAs = 2
        msoFileDialogFilePicker = 3
        msoFileDialogFolderPicker = 4
    End Enum

    Public Enum MsoAppLanguageID
        msoLanguageIDInstall = 1
        msoLanguageIDUI = 2
        msoLanguageIDHelp = 3
    End Enum

    Public Enum MsoFontLanguageIndex
        msoThemeLatin = 1
        msoThemeComplexScript = 2
        msoThemeEastAsian = 3
    End Enum

    Public Enum MsoLanguageID
        msoLanguageIDEnglishUS = 1033
        msoLanguageIDRussian = 1049
    End Enum

    Public Enum MsoDocProperties
        msoPropertyTypeNumber = 1
        msoPropertyTypeBoolean = 2
        msoPropertyTypeDate = 3
        msoPropertyTypeString = 4
        msoPropertyTypeFloat = 5
    End Enum

    Public Enum MsoParagraphAlignment
        msoAlignLeft = 1
        msoAlignCenter = 2
        msoAlignRight = 3
        msoAlignJustify = 4
    End Enum

    Public Enum RibbonControlSize
        RibbonControlSizeRegular = 0
        RibbonControlSizeLarge = 1
    End Enum

    <ComImport, Guid("000C0397-0000-0000-C000-000000000046")>
    Public Interface TextRange2
        Inherits IEnumerable
        Property Text As String
        ReadOnly Property Start As Integer
        ReadOnly Property Length As Integer
        ReadOnly Property Count As Integer
        ReadOnly Property Font As Font2
        ReadOnly Property ParagraphFormat As ParagraphFormat2
        ReadOnly Property Paragraphs(Optional Start As Integer = -1, Optional Length As Integer = -1) As TextRange2
        ReadOnly Property Characters(Optional Start As Integer = -1, Optional Length As Integer = -1) As TextRange2
        Property LanguageID As MsoLanguageID
        <Dynamic> ReadOnly Property Application As <Dynamic> Object
        <Dynamic> ReadOnly Property Parent As <Dynamic> Object
        Sub [Select]()
    End Interface

    <ComImport, Guid("000C039A-0000-0000-C000-000000000046")>
    Public Interface Font2
        Property Name As String
        Property Size As Single
        Property Bold As MsoTriState
        Property Italic As MsoTriState
        ReadOnly Property Fill As FillFormat
        ReadOnly Property UnderlineColor As ColorFormat
    End Interface

    <ComImport, Guid("000C0314-0000-0000-C000-000000000046")>
    Public Interface FillFormat
        Property ForeColor As ColorFormat
    End Interface

    <ComImport, Guid("000C0312-0000-0000-C000-000000000046")>
    Public Interface ColorFormat
        Property RGB As Integer
        Property ObjectThemeColor As MsoThemeColorIndex
        Property TintAndShade As Single
        Property Brightness As Single
        ReadOnly Property Type As MsoColorType
    End Interface

    <ComImport, Guid("000C0399-0000-0000-C000-000000000046")>
    Public Interface ParagraphFormat2
        Property IndentLevel As Integer
        Property LeftIndent As Single
        Property FirstLineIndent As Single
        ReadOnly Property Bullet As BulletFormat2
    End Interface

    <ComImport, Guid("000C03B9-0000-0000-C000-000000000046")>
    Public Interface BulletFormat2
        Property Visible As MsoTriState
        ReadOnly Property Font As Font2
        Property Character As Integer
        Property RelativeSize As Single
    End Interface

    <ComImport, Guid("000C0362-0000-0000-C000-000000000046")>
    Public Interface FileDialog
        Property Title As String
        Property InitialFileName As String
        Property AllowMultiSelect As Boolean
        Function Show() As Integer
        ReadOnly Property SelectedItems As FileDialogSelectedItems
        ReadOnly Property Filters As FileDialogFilters
    End Interface

    <ComImport, Guid("000C0363-0000-0000-C000-000000000046")>
    Public Interface FileDialogSelectedItems
        Inherits IEnumerable
        Function Item(Index As Integer) As String
    End Interface

    <ComImport, Guid("000C0365-0000-0000-C000-000000000046")>
    Public Interface FileDialogFilters
        Inherits IEnumerable
        Function Add(Description As String, Extensions As String, <[Optional]> Position As Object) As FileDialogFilter
        Sub Clear()
    End Interface

    ''' <summary>
    ''' Has no members here, while Office's FileDialogFilter exposes Description and Extensions, so
    ''' a returned filter can only be held, not read.
    ''' </summary>
    <ComImport, Guid("000C0364-0000-0000-C000-000000000046")>
    Public Interface FileDialogFilter
    End Interface

    <ComImport, Guid("000C0353-0000-0000-C000-000000000046")>
    Public Interface LanguageSettings
        ReadOnly Property LanguageID(Id As MsoAppLanguageID) As Integer
    End Interface

    <ComImport, Guid("000C0302-0000-0000-C000-000000000046")>
    Public Interface CommandBars
        Inherits IEnumerable
        Default ReadOnly Property Item(Index As Object) As CommandBar
        Sub ExecuteMso(idMso As String)
    End Interface

    ''' <summary>
    ''' Has no members here, while Office's CommandBar exposes Name, Visible, Controls and many
    ''' more, so a bar taken from CommandBars can only be passed along.
    ''' </summary>
    <ComImport, Guid("000C0304-0000-0000-C000-000000000046")>
    Public Interface CommandBar
    End Interface

    <ComImport, Guid("2DF8D04D-5BFA-101B-BDE5-00AA0044DE52")>
    Public Interface DocumentProperties
        Inherits IEnumerable
        Default ReadOnly Property Item(Index As Object) As DocumentProperty
        Function Add(Name As String, LinkToContent As Boolean, <[Optional]> Type As Object, <[Optional]> Value As Object, <[Optional]> LinkSource As Object) As DocumentProperty
    End Interface

    <ComImport, Guid("2DF8D04E-5BFA-101B-BDE5-00AA0044DE52")>
    Public Interface DocumentProperty
        ''' <summary>
        ''' Office's DocumentProperty also has Type, LinkToContent and LinkSource, which this stub
        ''' leaves out, so a property's kind cannot be read back through it.
        ''' </summary>
        Property Name As String
        <Dynamic> Property Value As <Dynamic> Object
        Sub Delete()
    End Interface

    <ComImport, Guid("000C03A0-0000-0000-C000-000000000046")>
    Public Interface OfficeTheme
        ReadOnly Property ThemeFontScheme As ThemeFontScheme
        ReadOnly Property ThemeColorScheme As ThemeColorScheme
    End Interface

    <ComImport, Guid("000C03A5-0000-0000-C000-000000000046")>
    Public Interface ThemeFontScheme
        ReadOnly Property MajorFont As ThemeFonts
        ReadOnly Property MinorFont As ThemeFonts
        Sub Load(FileName As String)
    End Interface

    <ComImport, Guid("000C03A4-0000-0000-C000-000000000046")>
    Public Interface ThemeFonts
        Inherits IEnumerable
        Function Item(Index As MsoFontLanguageIndex) As ThemeFont
    End Interface

    <ComImport, Guid("000C03A3-0000-0000-C000-000000000046")>
    Public Interface ThemeFont
        Property Name As String
    End Interface

    <ComImport, Guid("000C03A2-0000-0000-C000-000000000046")>
    Public Interface ThemeColorScheme
        Inherits IEnumerable
        Sub Load(FileName As String)
    End Interface

    ' Handed to CustomUiServer.OnLoad; UtilsControls invalidates controls and activates tabs through it.
    <ComImport, Guid("000C03A7-0000-0000-C000-000000000046")>
    Public Interface IRibbonUI
        ''' <summary>
        ''' Office's IRibbonUI also has InvalidateControlMso and ActivateTabQ, which this stub does
        ''' not declare.
        ''' </summary>
        Sub Invalidate()
        Sub InvalidateControl(ControlID As String)
        Sub ActivateTab(ControlID As String)
        Sub ActivateTabMso(ControlID As String)
    End Interface

    ' Passed to every ribbon callback; Id is the id written in the customUI XML.
    <ComImport, Guid("000C0395-0000-0000-C000-000000000046")>
    Public Interface IRibbonControl
        ''' <summary>
        ''' Office's IRibbonControl also carries Context and Tag; this stub gives callbacks only Id.
        ''' </summary>
        ReadOnly Property Id As String
    End Interface

    ' Implemented by CustomUiServer; Office asks it for the customUI XML.
    <ComImport, Guid("000C0396-0000-0000-C000-000000000046")>
    Public Interface IRibbonExtensibility
        Function GetCustomUI(RibbonID As String) As String
    End Interface

    ' MSAA object walked by 004 UtilsTabAccessable (it reads the name as acc[0]).
    <ComImport, Guid("618736E0-3C3D-11CF-810C-00AA00389B71")>
    Public Interface IAccessible
        ReadOnly Property accChildCount As Integer
        ''' <summary>
        ''' accName is the default member here, so acc[0] reads a child's name; in Office's
        ''' IAccessible it is a plain indexed property, alongside accParent, accChild, accValue and
        ''' the other MSAA members this stub omits.
        ''' </summary>
        Default ReadOnly Property accName(varChild As Object) As String
        Sub accDoDefaultAction(<[Optional]> varChild As Object)
    End Interface

End Namespace
