using System;

namespace Siemens.OptiClient.Forms
{
	/// <summary>
	/// The two ends of a colour gradient; the value is the last index into the colour arrays.
	/// </summary>
	public enum GradientRanges
	{
		First = 0,
		Last = 1
	}

	/// <summary>
	/// The corners of a button that are drawn rounded.
	/// </summary>
	public enum ButtonRoundedCornerModes
	{
		None,
		Left,
		Right,
		Both
	}

	/// <summary>
	/// The edge length in pixels of the symbol a SymbolButton draws.
	/// </summary>
	public enum SymbolButtonSize
	{
		Small = 8,
		Medium = 12,
		Large = 16,
		ExtraLarge = 20
	}

	/// <summary>
	/// The symbols a SymbolButton draws; the name is also the key of the themed image.
	/// </summary>
	public enum SymbolButtonImage
	{
		Close,
		Sizer,
		ArrowLeft,
		ArrowRight,
		ArrowTop,
		ArrowBotton,
		Hand,
		DockedNone,
		DockedLeft,
		DockedRight,
		DockedTop,
		DockedBottom,
		HideToInfoRegion,
		Minimize,
		MinimizeAll,
		Maximize,
		Question,
		RecFirst,
		RecFwPrev,
		RecPlay,
		RecPause,
		RecStop,
		RecRecord,
		RecFwNext,
		RecLast
	}

	/// <summary>
	/// Raised by OptiClientSchema when the colour scheme has changed.
	/// </summary>
	public delegate void OptiClientSchemaEventHandler(EventArgs e);

	/// <summary>
	/// The border a context menu draws around its owner-drawn items.
	/// </summary>
	public class MenuItemBorder
	{
	}
}
