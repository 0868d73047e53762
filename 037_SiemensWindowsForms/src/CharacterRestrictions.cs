using System;

namespace Siemens.Windows.Forms
{
	/// <summary>
	/// The classes of characters an input field accepts; the flags can be combined. Names that
	/// mean the same class share one value.
	/// </summary>
	[Flags]
	public enum CharacterRestrictions
	{
		/// <summary>Every character is accepted.</summary>
		None = 0,
		/// <summary>No predefined class: only the also allowed and also restricted lists apply.</summary>
		Custom = 0,
		/// <summary>Digits 0-9.</summary>
		OnlyNumbers = 1,
		NumbersOnly = 1,
		Digit = 1,
		Digits = 1,
		/// <summary>Letters.</summary>
		OnlyLetters = 2,
		/// <summary>Every printable character.</summary>
		OnlyCharacters = 4
	}
}
