namespace draterex.mso.ui.constants
{
	/// <summary>
	/// Nine anchor positions as a 3x3 grid read row by row; the values 0 to 8 follow that order.
	/// </summary>
	public enum EnumAlign
	{
		topLeft,
		top,
		topRight,
		left,
		center,
		right,
		bottomLeft,
		bottom,
		bottomRight
	}

	/// <summary>
	/// Ribbon callback names; the member text matches the callback attribute name in the ribbon
	/// XML, so casing matters.
	/// </summary>
	public enum EnumCallbacks
	{
		GetDescription,
		GetEnabled,
		GetImage,
		GetImageMso,
		GetLabel,
		GetHelperText,
		GetKeytip,
		GetSize,
		GetScreentip,
		GetSupertip,
		GetVisible,
		GetItemCount,
		GetItemID,
		GetItemImage,
		GetItemLabel,
		GetItemScreentip,
		GetItemSupertip,
		GetSelectedItemID,
		GetSelectedItemIndex,
		CollectionOnAction,
		GetText,
		OnChange,
		GetPressed,
		ToggleOnAction,
		GetShowImage,
		GetShowLabel,
		OnAction,
		OnItemSelection,
		GetContent,
		GetItemHeight,
		GetItemWidth,
		GetTitle,
		GetStyle,
	}
    /// <summary>
    /// Member names are written in lower case to match the attribute names used in markup.
    /// </summary>
    public enum EnumProps
	{
		description
	}

	public enum EnumSize
	{
		normal,
		large
	}

	public enum EnumLayoutChildren
	{
		/// <summary>
		/// Все элементы строятся слева направо
		/// </summary>
		horizontal,
		/// <summary>
		/// Все элементы строятся сверху вниз
		/// </summary>
		vertical
	}

	public enum EnumLayoutExpand
	{
		/// <summary>
		/// На всю ширину
		/// </summary>
		horizontal,
		/// <summary>
		/// На всю высоту
		/// </summary>
		vertical,
		/// <summary>
		/// На всё доступное пространство
		/// </summary>
		both,
		/// <summary>
		/// По размеру иконок
		/// </summary>
		neither
	}

	public enum EnumBoxStyle
	{
		horizontal,
		vertical
	}
	public enum EnumButtonStyle
	{
		normal,
		borderless,
		large,
	}
	
	/// <summary>
	/// Combinations list the sizes a task may take, from largest to smallest.
	/// </summary>
	public enum EnumTaskSize
	{
		small,
		medium,
		mediumSmall,
		large,
		largeMedium,
		largeMediumSmall
	}

	/// <summary>
	/// Backstage element names; the member text is the element's local name in the ribbon XML.
	/// </summary>
	public enum EnumXmlElNames
	{
		menuGroup,
		primaryItem,
		radioButton,
		radioGroup,
		task,
		taskFormGroup,
		taskGroup,
		topItems
	}




}
