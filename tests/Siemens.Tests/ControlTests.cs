/*
 * Exercises the client's own Windows Forms controls: Textbox character filtering, Controllist
 * ordering and moving, when ShowPopupWindow hides a popup, Inputbox's minimum length, Simplelabel
 * text compression, InfoTextbox's hint and Trackbar's value range. The Form and Label aliases pick
 * the System.Windows.Forms types over same-named ones in the imported namespaces. Key presses and
 * window messages are driven through OnKeyPress and PreFilterMessage directly, without real input.
 * The Inputbox test answers its modal dialog from a Forms timer because Inputbox.Show blocks.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Siemens.OptiClient.Forms;
using Siemens.Windows.Forms;
using Xunit;
using Form = System.Windows.Forms.Form;
using Label = System.Windows.Forms.Label;

namespace Siemens.Tests
{
	public class ControlTests
	{
		private class TypingTextbox : Textbox
		{
			/// <summary>
			/// A character counts as accepted when the key-press handling leaves Handled false.
			/// </summary>
			public bool Accepts(char c)
			{
				KeyPressEventArgs e = new KeyPressEventArgs(c);
				OnKeyPress(e);
				return !e.Handled;
			}
		}

		[Fact]
		public void TextboxTakesOnlyTheCharactersItsRestrictionAllows()
		{
			TypingTextbox textbox = new TypingTextbox();
			// With no restriction set, any letter passes.
			Assert.True(textbox.Accepts('x'));

			textbox.CharacterRestriction = CharacterRestrictions.Digits;
			// Digits plus '*' and '#' are allowed, but '0' is excluded even though it is a digit.
			textbox.CharacterRestrictionAlsoAllowed = "*#";
			textbox.CharacterRestrictionAlsoRestricted = "0";
			Assert.True(textbox.Accepts('7'));
			Assert.True(textbox.Accepts('#'));
			Assert.False(textbox.Accepts('a'));
			Assert.False(textbox.Accepts('0'));
			// Backspace still passes under a digit restriction, so text can be edited.
			Assert.True(textbox.Accepts('\b'));

			// The flags combine, so letters and numbers pass and '.' matches neither.
			textbox.CharacterRestriction = CharacterRestrictions.OnlyNumbers | CharacterRestrictions.OnlyLetters;
			Assert.True(textbox.Accepts('a'));
			Assert.False(textbox.Accepts('.'));
		}

		[Fact]
		public void ControllistShowsItemsInAddOrderAndMovesTheSelectedOne()
		{
			Controllist list = new Controllist();
			list.Size = new Size(100, 300);
			// Three 20-pixel items fit easily in the 300-pixel list.
			Control a = new Control() { Height = 20 }, b = new Control() { Height = 20 }, c = new Control() { Height = 20 };
			List<Control> moved = new List<Control>();
			list.ItemMoved += delegate(object sender, ControllistItemEventArgs e) { moved.Add(e.ControlItem); };
			list.AddItem(a);
			list.AddItem(b);
			list.AddItem(c);
			Assert.True(a.Top < b.Top && b.Top < c.Top);
			// The option pages store ControlItems front-inserted, which restores the display order.
			Assert.Equal(new Control[] { c, b, a }, ToArray(list.ControlItems));

			// Index 2 is c, the bottom item, so it can't move further down.
			list.SelectedIndex = 2;
			Assert.Same(c, list.SelectedItem);
			Assert.False(list.MoveDownPossible);
			// c swaps with b, giving a, c, b from top to bottom; ItemMoved fires once for c, and
			// the selection follows it to index 1.
			list.MoveUp();
			Assert.True(a.Top < c.Top && c.Top < b.Top);
			Assert.Equal(new Control[] { c }, moved.ToArray());
			Assert.Equal(1, list.SelectedIndex);

			// With moving switched off, MoveUpPossible is false even though c at index 1 could
			// otherwise move up.
			list.ItemMoveable = false;
			Assert.False(list.MoveUpPossible);
			// Removes the selected c and clears the selection to -1; the remaining stored order is
			// b, a, the reverse of the display.
			list.RemoveItem();
			Assert.Equal(-1, list.SelectedIndex);
			Assert.Equal(new Control[] { b, a }, ToArray(list.ControlItems));
		}

		/// <summary>
		/// Copies the collection into an array so Assert.Equal compares the elements in order.
		/// </summary>
		private static Control[] ToArray(Control.ControlCollection controls)
		{
			Control[] array = new Control[controls.Count];
			controls.CopyTo(array, 0);
			return array;
		}

		[Fact]
		public void ShowPopupWindowHidesOnlyOnTheEventsOfItsHideOption()
		{
			using (Form owner = new Form())
			using (Form popup = new Form())
			{
				owner.Show();
				popup.FormBorderStyle = FormBorderStyle.None;
				popup.ShowInTaskbar = false;
				popup.Size = new Size(40, 40);
				// The popup and its control lie away from the mouse, so a press counts as outside.
				Point mouse = Control.MousePosition;
				// Example: with the mouse at (100, 300), X ≤ 200 gives 200 and Y > 200 gives 150,
				// so away is (200, 150).
				Point away = new Point(mouse.X > 200 ? mouse.X - 150 : mouse.X + 100, mouse.Y > 200 ? mouse.Y - 150 : mouse.Y + 100);
				Control button = new Control() { Size = new Size(10, 10) };

				ShowPopupWindow popupWindow = new ShowPopupWindow(owner);
				int iHidden = 0;
				popupWindow.WindowHide += delegate(Form window) { Assert.Same(popup, window); iHidden++; };
				popupWindow.HideOption = ShowPopupWindow.HideOptions.KeyEscape;
				popupWindow.Show(button, away, popup, away);
				Assert.True(popupWindow.IsShown && popup.Visible);

				// 0x201 is WM_LBUTTONDOWN; under the KeyEscape option it leaves the popup shown.
				Message mouseDown = Message.Create(popup.Handle, 0x201, IntPtr.Zero, IntPtr.Zero);
				popupWindow.PreFilterMessage(ref mouseDown);
				Assert.True(popupWindow.IsShown);
				// 0x100 is WM_KEYDOWN carrying Keys.Escape; it hides the popup and raises
				// WindowHide once.
				Message escape = Message.Create(popup.Handle, 0x100, (IntPtr)(int)Keys.Escape, IntPtr.Zero);
				popupWindow.PreFilterMessage(ref escape);
				Assert.False(popupWindow.IsShown || popup.Visible);
				Assert.Equal(1, iHidden);

				popupWindow.HideOption = ShowPopupWindow.HideOptions.HideOnMouseDownOutisde;
				// When the first point is the mouse position, the press isn't outside and the
				// popup stays; with both points away, the same press hides it.
				popupWindow.Show(button, mouse, popup, away);
				popupWindow.PreFilterMessage(ref mouseDown);
				Assert.True(popupWindow.IsShown);
				popupWindow.Show(button, away, popup, away);
				popupWindow.PreFilterMessage(ref mouseDown);
				Assert.False(popupWindow.IsShown);

				// A popup that hides itself is no longer shown either.
				popupWindow.Show(button, away, popup, away);
				popup.Hide();
				Assert.False(popupWindow.IsShown);
				// Three hides in all: the Escape key, the mouse press outside, and the popup
				// hiding itself.
				Assert.Equal(3, iHidden);
			}
		}

		[Fact]
		public void InputboxReturnsTheValueOnlyOnceItHasTheMinimumLength()
		{
			bool bClickedTooShort = false;
			// A Forms timer ticks on the UI thread, so its ticks are handled by the modal dialog's
			// message loop while Inputbox.Show blocks.
			Timer timer = new Timer() { Interval = 50 };
			timer.Tick += delegate
			{
				// Each tick looks for the open Inputbox and does nothing until it appears.
				foreach (Form form in Application.OpenForms)
				{
					if (!(form is Inputbox))
						continue;
					Textbox textbox = null;
					Siemens.OptiClient.Forms.Button buttonOk = null;
					foreach (Control control in form.Controls)
					{
						if (control is Textbox)
							textbox = (Textbox)control;
						else if (control is Siemens.OptiClient.Forms.Button && buttonOk == null)
							buttonOk = (Siemens.OptiClient.Forms.Button)control;
					}
					// The first tick enters "1", below the minimum of 2, and clicks OK; the dialog
					// must stay open so a later tick finds it again and enters "12".
					if (!bClickedTooShort)
					{
						textbox.Text = "1";
						buttonOk.PerformClick();
						bClickedTooShort = true;
					}
					else
					{
						timer.Stop();
						textbox.Text = "12";
						buttonOk.PerformClick();
					}
					return;
				}
			};
			timer.Start();
			string sValue = "";
			// The 2 is the minimum length the test name refers to; on OK the entered text comes
			// back through sValue.
			DialogResult result = Inputbox.Show(null, "Caption", "Number:", ref sValue, 2, 5, CharacterCasing.Normal,
				CharacterRestrictions.Digits, "", "");
			timer.Dispose();
			Assert.Equal(DialogResult.OK, result);
			Assert.Equal("12", sValue);
		}

		[Fact]
		public void LabelCompressTypeNamesOfOtherPartsShowTheText()
		{
			Simplelabel label = new Simplelabel();
			// 40 pixels is too narrow for "Sprachaufnahme" to fit.
			label.Size = new Size(40, 20);
			label.CompressType = CompressTypes.Component;
			label.Text = "Sprachaufnahme";
			// With Component, the base Label shows the full text.
			Assert.Equal("Sprachaufnahme", ((Label)label).Text);
			label.CompressType = CompressTypes.Labelex;
			// With Labelex, the text the base Label shows is shortened to end in "...", while the
			// Text property still returns the full string.
			Assert.EndsWith("...", ((Label)label).Text);
			Assert.Equal("Sprachaufnahme", label.Text);
		}

		[Fact]
		public void InfoTextboxReadsEmptyWhileItShowsItsHint()
		{
			InfoTextbox textbox = new InfoTextbox();
			textbox.InfoText = "Search";
			// While the hint shows, Text reads as empty and the hint's InfoColor is used.
			Assert.Equal("", textbox.Text);
			Assert.Equal(textbox.InfoColor, textbox.ForeColor);
			textbox.Text = "Miller";
			Assert.Equal("Miller", textbox.Text);
			// Real text switches the colour to TextColor.
			Assert.Equal(textbox.TextColor, textbox.ForeColor);
		}

		[Fact]
		public void TrackbarKeepsItsValueInRangeAndReportsEachChange()
		{
			Trackbar trackbar = new Trackbar();
			trackbar.Maximum = 65535;
			int iChanged = 0;
			trackbar.ValueChanged += delegate { iChanged++; };
			trackbar.Value = 70000;
			// Two assignments that both end at the maximum give only one ValueChanged, so the
			// out-of-range 70000 produces no second change.
			trackbar.Value = 65535;
			Assert.Equal(65535, trackbar.Value);
			Assert.Equal(1, iChanged);
			trackbar.Maximum = 100;
			// Lowering Maximum below the current value pulls the value down to 100.
			Assert.Equal(100, trackbar.Value);
		}
	}
}
