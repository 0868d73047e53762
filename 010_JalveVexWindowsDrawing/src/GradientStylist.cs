/*
 * Paints the parts of a FlyGrid (backgrounds, headers, rows, check boxes, buttons, arrows, split
 * bars and summary areas) mostly with linear gradient fills. The public Draw and SupportsDrawing
 * both route through the internal Draw(sdi, test), which switches on sdi.Element, casts
 * sdi.ElementState to that part's state enum and calls the matching static Draw* method. In test
 * mode those methods paint nothing and only return whether this stylist handles the part, so the
 * same switch answers both the "can you draw it" and the "draw it" questions. The small arrow and
 * ellipsis helpers are shared by the sort mark, filter mark, drop-down, spin and scroll bar
 * buttons, and they size themselves from two shared static fields. Every GDI+ brush, pen and path
 * created here is disposed in a finally block.
 */
namespace JalveVex.Windows.Drawing {
	using System.Drawing;
	using System.Windows.Forms;
	using System.Drawing.Drawing2D;
	using JalveVex.Windows.Forms;

	/// <summary>
	/// Implements a stylist which draws grid elements with gradient fills.
	/// </summary>
	public class GradientStylist : Stylist {
		/// <summary>
		/// Creates an instance.
		/// </summary>
		public GradientStylist() {
			// Rows are painted by default; the Row case in Draw reads this flag.
			noDrawRows = false;
		}
		/// <summary>
		/// Creates an instance.
		/// </summary>
		public GradientStylist(bool noDrawRows) : this() {
			// Chains to the default constructor first, then overwrites the flag with the caller's
			// choice.
			this.noDrawRows = noDrawRows;
		}
		/// <summary>
		/// Override to return true if the stylist has specific method of drawing
		/// specified element on specified control in specified state.
		/// </summary>
		public override bool SupportsDrawing(StylistDrawInfo sdi) {
			// Runs the full dispatch with test set, so no pixels are touched and the Draw* return
			// value alone is the answer. That gives false for Cell, ScrollBarTrack and any part
			// not listed in the switch, and false for rows when noDrawRows is set.
			return Draw(sdi, true);
		}
		/// <summary>
		/// Override to draw specified element on specified control in specified state in specified rectangle.
		/// </summary>
		public override void Draw(StylistDrawInfo sdi) {
			// The bool result is dropped here. Callers are expected to have asked SupportsDrawing
			// first if they need to know whether anything was painted.
			Draw(sdi, false);
		}
		/// <summary>
		/// Paints a horizontal gradient from a lightened LightGray on the left to the control's
		/// BackColor on the right. It returns true whether or not test is set.
		/// </summary>
		internal static bool DrawSummaryBand(FlyGrid ctl, Graphics g, Rectangle r, bool test) {
			if (!test) {
				LinearGradientBrush brush = new LinearGradientBrush(r, ControlPaint.Light(Color.LightGray), ctl.BackColor, LinearGradientMode.Horizontal);
				try {
					g.FillRectangle(brush, r);
				} finally { if (brush != null) brush.Dispose(); }
			}
			return true;
		}
		/// <summary>
		/// Uses the same colours as the summary band, but blends them top to bottom instead of left
		/// to right.
		/// </summary>
		internal static bool DrawSummaryItem(FlyGrid ctl, Graphics g, Rectangle r, bool test) {
			if (!test) {
				LinearGradientBrush brush = new LinearGradientBrush(r, ControlPaint.Light(Color.LightGray), ctl.BackColor, LinearGradientMode.Vertical);
				try {
					g.FillRectangle(brush, r);
				} finally { if (brush != null) brush.Dispose(); }
				// The flat 3D border is drawn after the fill so that it sits on top of the
				// gradient.
				ControlPaint.DrawBorder3D(g, r, Border3DStyle.Flat);
			}
			return true;
		}
		/// <summary>
		/// rightToLeft and element_state do not affect the result; every background gets the same
		/// left-to-right light-gray-to-BackColor gradient.
		/// </summary>
		internal static bool DrawControlBackground(FlyGrid ctl, Graphics g, Rectangle r, bool rightToLeft, ControlState element_state, bool test) {
			if (!test) {
				Rectangle rClient = r;
				LinearGradientBrush brush = new LinearGradientBrush(rClient, ControlPaint.Light(Color.LightGray), ctl.BackColor, LinearGradientMode.Horizontal);
				try {
					g.FillRectangle(brush, r);
				} finally { if (brush != null) brush.Dispose(); }
			}
			return true;
		}
		/// <summary>
		/// Returns false in both modes, so cells are reported as unsupported and left to the
		/// caller's own drawing.
		/// </summary>
		internal static bool DrawCell(FlyGrid ctl, Graphics g, Rectangle r, bool rightToLeft, CellState element_state, bool test) {
			return false;
		}
		/// <summary>
		/// The state is a set of flags. Error selects the round style, Pressed picks the colours,
		/// and Checked adds the inner mark, so any combination of the three is handled.
		/// </summary>
		internal static bool DrawCheckBox(FlyGrid ctl, Graphics g, Rectangle r, bool rightToLeft, CheckBoxState element_state, bool test) {
			if (!test) {
				if ((element_state & CheckBoxState.Error) != 0) { // Draw box with error
					Rectangle r1 = r;
					Pen pen = new Pen(SystemColors.ControlDark);
					try {
						Brush brush = null;
						try {
							// A pressed error box fades from BackColor to ControlDark along the
							// diagonal.
							if ((element_state & CheckBoxState.Pressed) != 0) {
								brush = new LinearGradientBrush(r, ctl.BackColor, SystemColors.ControlDark, LinearGradientMode.ForwardDiagonal);
								g.FillEllipse(brush, r1);
								if ((element_state & CheckBoxState.Checked) != 0) {
									// Inflate(-4, -4) trims 4 pixels from every side, so a 16x16
									// box gets an 8x8 filled dot centred inside it.
									r1.Inflate(-4, -4);
									Brush checkBrush = new SolidBrush(SystemColors.ControlDark);
									try {
										g.FillEllipse(checkBrush, r1);
									} finally { if (checkBrush != null) checkBrush.Dispose(); }
								}
							}
							else {
								// Applying LightLight twice lightens HotTrack two steps, giving a
								// pale tint for the unpressed gradient.
								Color color = ControlPaint.LightLight(SystemColors.HotTrack);
								color = ControlPaint.LightLight(color);

								brush = new LinearGradientBrush(r, ctl.BackColor, color, LinearGradientMode.ForwardDiagonal);
								g.FillEllipse(brush, r1);
								if ((element_state & CheckBoxState.Checked) != 0) {
									r1.Inflate(-4, -4);
									SolidBrush checkBrush = new SolidBrush(SystemColors.ControlDarkDark);
									try {
										g.FillEllipse(checkBrush, r1);
									} finally { if (checkBrush != null) checkBrush.Dispose(); }
								}
							}
						} finally { if (brush != null) brush.Dispose(); }
					} finally { if (pen != null) pen.Dispose(); }
				}
				else {
					// The non-error style is a square box whose fill and check colours depend on
					// Pressed.
					Brush brush = null;
					try {
						Color color = ControlPaint.LightLight(SystemColors.HotTrack);
						color = ControlPaint.LightLight(color);
						if ((element_state & CheckBoxState.Pressed) != 0) {
							brush = new LinearGradientBrush(r, ctl.BackColor, ControlPaint.LightLight(SystemColors.ControlDark), LinearGradientMode.ForwardDiagonal);
						}
						else {
							brush = new LinearGradientBrush(r, ctl.BackColor, color, LinearGradientMode.ForwardDiagonal);
						}
						g.FillRectangle(brush, r);
						// The pen is 2 pixels wide for the check mark, and it is Black unless the
						// box is pressed, in which case it is ControlDark.
						Pen pen = new Pen((element_state & CheckBoxState.Pressed) != 0 ? SystemColors.ControlDark : Color.Black, 2);
						try {
							if ((element_state & CheckBoxState.Checked) != 0) {
								GraphicsPath check = new GraphicsPath();
								try {
									// The points are fixed offsets from the box's top-left corner:
									// a short stroke down-right from (3,8) to (6,11), then a long
									// stroke up-right to (13,4). The mark therefore does not scale
									// with r.
									check.AddLines(new Point[] {
											new Point(r.Left + 3, r.Top + 8),
											new Point(r.Left + 6, r.Top + 11),
											new Point(r.Left + 6, r.Top + 11),
											new Point(r.Left + 13, r.Top + 4)
									});
									g.DrawPath(pen, check);
								} finally { if (check != null) check.Dispose(); }
							}
							// The same pen is reused for the 1-pixel ControlDark border. The
							// border is drawn after the check so that it frames both the fill and
							// the mark.
							pen.Width = 1;
							pen.Color = SystemColors.ControlDark;
							g.DrawRectangle(pen, r);
						} finally { if (pen != null) pen.Dispose(); }
					} finally { brush.Dispose(); }
				}
			}
			return true;
		}
		/// <summary>
		/// Descending uses the up arrow, and every other state, including Ascending, uses the down
		/// arrow. Both are filled with a DarkGray brush centred in r.
		/// </summary>
		internal static bool DrawSortMark(FlyGrid ctl, Graphics g, Rectangle r, SortMarkState element_state, bool test) {
			if (!test) {
				Brush brush = new SolidBrush(Color.DarkGray);
				try {
					if (element_state == SortMarkState.Descending) {
						DrawUpArrow(g, r, brush);
					}
					else {
						DrawDownArrow(g, r, brush);
					}
				} finally { if (brush != null) brush.Dispose(); }
			}
			return true;
		}
		/// <summary>
		/// The flags are checked independently: CaptionHover adds a light outline and Hover
		/// recolours the arrow, and both can apply at once.
		/// </summary>
		internal static bool DrawFilterMark(FlyGrid ctl, Graphics g, Rectangle r, ColumnFilterMarkState element_state, bool test) {
			if (!test) {
				Rectangle rBox = r;
				// The gradient rectangle is doubled in size but keeps the same origin. The fill of
				// r therefore shows only the top-left quarter of the Dark(LineColor)-to-BackColor
				// blend, not its full range.
				rBox.Height *= 2;
				rBox.Width *= 2;
				LinearGradientBrush brush = new LinearGradientBrush(rBox, ControlPaint.Dark(ctl.LineColor), ctl.BackColor, LinearGradientMode.BackwardDiagonal);
				try {
					g.FillRectangle(brush, r);
				} finally { if (brush != null) brush.Dispose(); }
				if ((element_state & ColumnFilterMarkState.CaptionHover) != 0) {
					Pen pen = new Pen(ControlPaint.Light(ctl.BackColor));
					try {
						g.DrawRectangle(pen, r);
					} finally { if (pen != null) pen.Dispose(); }
				}
				// A hovered mark gets a DeepSkyBlue arrow; otherwise the arrow is WhiteSmoke
				// against the gradient.
				Color arrowColor = (element_state & ColumnFilterMarkState.Hover) != 0 ? Color.DeepSkyBlue : Color.WhiteSmoke;
				Brush arrowBrush = new SolidBrush(arrowColor);
				try {
					// r is a value copy, so narrowing it only shifts where the arrow is centred.
					// For a 16-wide mark, left becomes (15-9)/2=3 instead of (16-9)/2=3, which
					// matters only for even widths.
					r.Width = r.Width - 1;
					DrawDownArrow(g, r, arrowBrush);
				} finally { if (arrowBrush != null) arrowBrush.Dispose(); }
			}
			return true;
		}
		internal static bool DrawColumnHeader(FlyGrid ctl, Graphics g, Rectangle r, bool rightToLeft, ColumnHeaderState element_state, bool test) {
			if (!test) {
				// The switch compares exact values, not flags. A combined or unlisted state gets
				// no fill but still gets the separator lines below.
				switch (element_state) {
				case ColumnHeaderState.Normal: {
					// The normal header blends from BackColor at the top to LineColor at the
					// bottom.
					LinearGradientBrush brush = new LinearGradientBrush(r, ctl.BackColor, ctl.LineColor, LinearGradientMode.Vertical);
					try {
						g.FillRectangle(brush, r);
					} finally {
						if (brush != null) brush.Dispose();
					}
					break;
				}
				case ColumnHeaderState.Sorted: {
					LinearGradientBrush brush = new LinearGradientBrush(r, ctl.BackColor, ctl.LineColor, LinearGradientMode.Vertical);
					try {
						g.FillRectangle(brush, r);
					} finally { if (brush != null) brush.Dispose(); }
					// The sorted bar is the bottom 6 pixels of the header, blending from LineColor
					// into HotTrack, and it is painted over the header gradient. For r with
					// Bottom=24, the bar spans y 18 to 24.
					Rectangle rBar = new Rectangle(r.Left, r.Bottom - 6, r.Width, 6);
					LinearGradientBrush barBrush = new LinearGradientBrush(rBar, ctl.LineColor, SystemColors.HotTrack, LinearGradientMode.Vertical);
					try {
						g.FillRectangle(barBrush, rBar);
					} finally { if (barBrush != null) barBrush.Dispose(); }
					break;
				}
				case ColumnHeaderState.Pressed: {
					// Pressed reverses the normal gradient, putting LineColor on top, so the
					// header looks pushed in.
					LinearGradientBrush brush = new LinearGradientBrush(r, ctl.LineColor, ctl.BackColor, LinearGradientMode.Vertical);
					try {
						g.FillRectangle(brush, r);
					} finally { if (brush != null) brush.Dispose(); }
					break;
				}
				}
				// A two-pixel separator is drawn on the trailing edge: white on the edge itself
				// and ControlDark one pixel inside. It runs from Top+3 to Bottom-6, so it stops
				// where the sorted bar begins.
				Pen pen1 = new Pen(Color.White);
				try {
					// In right-to-left layout the separator moves to the left edge, with the dark
					// line at Left-1, just outside r.
					if (rightToLeft) {
						g.DrawLine(pen1, r.Left, r.Top + 3, r.Left, r.Bottom - 6);
						pen1.Color = SystemColors.ControlDark;
						g.DrawLine(pen1, r.Left - 1, r.Top + 3, r.Left - 1, r.Bottom - 6);
					} else {
						g.DrawLine(pen1, r.Right, r.Top + 3, r.Right, r.Bottom - 6);
						pen1.Color = SystemColors.ControlDark;
						g.DrawLine(pen1, r.Right - 1, r.Top + 3, r.Right - 1, r.Bottom - 6);
					}
				} finally { if (pen1 != null) pen1.Dispose(); }
			}
			return true;
		}
		internal static bool DrawRow(FlyGrid ctl, Graphics g, Rectangle r, bool rightToLeft, RowState element_state, bool test) {
			if (!test) {
				// Selected is tested first. A focused selection uses a vertical gradient from
				// SelectedBackColor to a lighter copy of it, and an unfocused selection falls back
				// to the plain BackColor-to-LineColor gradient.
				if ((element_state & RowState.Selected) != 0) {
					if ((element_state & RowState.HasFocus) != 0) {
						Brush brush = new LinearGradientBrush(r, ctl.SelectedBackColor, ControlPaint.Light(ctl.SelectedBackColor), LinearGradientMode.Vertical);
						try {
							g.FillRectangle(brush, r);
						} finally { if (brush != null) brush.Dispose(); }
					}
					else {
						Brush brush = new LinearGradientBrush(r, ctl.BackColor, ctl.LineColor, LinearGradientMode.Vertical);
						try {
							g.FillRectangle(brush, r);
						} finally {
							if (brush != null) brush.Dispose();
						}
					}
				}
				else if ((element_state & RowState.Dirty) != 0) {
					if ((element_state & RowState.Selected) != 0) {
						Brush brush = new LinearGradientBrush(r, ctl.SelectedBackColor, ControlPaint.Light(ctl.SelectedBackColor), LinearGradientMode.Vertical);
						try {
							g.FillRectangle(brush, r);
						} finally { if (brush != null) brush.Dispose(); }
					}
					else {
						Brush brush = new LinearGradientBrush(r, ctl.BackColor, ctl.LineColor, LinearGradientMode.Vertical);
						try {
							g.FillRectangle(brush, r);
						} finally {
							if (brush != null) brush.Dispose();
						}
					}
				}
				else if ((element_state & RowState.Total) != 0) {
					// Total rows get a flat, very light gray fill instead of a gradient.
					Color c = ControlPaint.LightLight(Color.LightGray);
					Brush brush = new SolidBrush(c);
					try {
						g.FillRectangle(brush, r);
					} finally { if (brush != null) brush.Dispose(); }
				}
			}
			// A row with none of Selected, Dirty or Total gets no fill, yet the method still
			// returns true, so SupportsDrawing reports rows as handled.
			return true;
		}
		internal static bool DrawRowHeader(FlyGrid ctl, Graphics g, Rectangle r, bool rightToLeft, RowHeaderState element_state, bool test) {
			if (!test) {
				// Like the column header, the switch matches exact state values. Any other value
				// only gets the top and bottom lines.
				switch (element_state) {
				case RowHeaderState.Normal: {
					// The normal gradient is mirrored for right-to-left layout, so LineColor
					// always sits on the side facing the cells: the right in left-to-right layout
					// and the left in right-to-left layout.
					if (rightToLeft) {
						LinearGradientBrush brush1 = new LinearGradientBrush(r, ctl.LineColor, ctl.BackColor, LinearGradientMode.Horizontal);
						try {
							g.FillRectangle(brush1, r);
						} finally { if (brush1 != null) brush1.Dispose(); }
					} else {
						LinearGradientBrush brush = new LinearGradientBrush(r, ctl.BackColor, ctl.LineColor, LinearGradientMode.Horizontal);
						try {
							g.FillRectangle(brush, r);
						} finally { if (brush != null) brush.Dispose(); }
					}					
					break;
				}
				// The focused header uses the same BackColor-to-LineColor gradient in both
				// layouts. Only the 6-pixel HotTrack strip changes sides, sitting on the left in
				// right-to-left layout.
				case RowHeaderState.Focused: {
					if (rightToLeft) {
						LinearGradientBrush brush1 = new LinearGradientBrush(r, ctl.BackColor, ctl.LineColor, LinearGradientMode.Horizontal);
						try {
							g.FillRectangle(brush1, r);
						} finally { if (brush1 != null) brush1.Dispose(); }
						SolidBrush brush2 = new SolidBrush(SystemColors.HotTrack);
						try {
							// The strip is 6 pixels wide and covers the full height at the left
							// edge. For r at X=0 it covers x 0 to 6.
							Rectangle rColor = new Rectangle(r.Left, r.Top, 6, r.Height);
							g.FillRectangle(brush2, rColor);
						} finally { if (brush2 != null) brush2.Dispose(); }
					}
					else {
						LinearGradientBrush brush1 = new LinearGradientBrush(r, ctl.BackColor, ctl.LineColor, LinearGradientMode.Horizontal);
						try {
							g.FillRectangle(brush1, r);
						} finally { if (brush1 != null) brush1.Dispose(); }
						SolidBrush brush2 = new SolidBrush(SystemColors.HotTrack);
						try {
							// The 6-pixel hot-track strip sits on the right edge.
							Rectangle rColor = new Rectangle(r.Right - 6, r.Top, 6, r.Height);
							g.FillRectangle(brush2, rColor);
						} finally { if (brush2 != null) brush2.Dispose(); }
					}
					break;
				}
				// The pressed header switches to a vertical gradient, and its direction depends on
				// the layout: BackColor on top in right-to-left, LineColor on top otherwise.
				case RowHeaderState.Pressed: {
					if (rightToLeft) {
						LinearGradientBrush brush = new LinearGradientBrush(r, ctl.BackColor, ctl.LineColor, LinearGradientMode.Vertical);
						try {
							g.FillRectangle(brush, r);
						} finally { if (brush != null) brush.Dispose(); }
					} else {
						LinearGradientBrush brush = new LinearGradientBrush(r, ctl.LineColor, ctl.BackColor, LinearGradientMode.Vertical);
						try {
							g.FillRectangle(brush, r);
						} finally { if (brush != null) brush.Dispose(); }
					}
					break;
				}
				}
				// Draws a white top line and a ControlDark bottom line at Bottom-1. Each line is
				// inset 4 pixels from the edge holding the focus strip: it ends at Right-5 in
				// left-to-right layout and starts at Left+4 in right-to-left layout.
				Pen pen1 = new Pen(Color.White);
				try {
					if (rightToLeft) {
						g.DrawLine(pen1, r.Left + 4, r.Top, r.Right - 2, r.Top);
						pen1.Color = SystemColors.ControlDark;
						g.DrawLine(pen1, r.Left + 4, (r.Bottom) - 1, r.Right - 2, r.Bottom - 1);
					} else {
						g.DrawLine(pen1, r.Left + 1, r.Top, r.Right - 5, r.Top);
						pen1.Color = SystemColors.ControlDark;
						g.DrawLine(pen1, r.Left + 1, (r.Bottom) - 1, r.Right - 5, r.Bottom - 1);
					}
				} finally { if (pen1 != null) pen1.Dispose(); }
			}
			return true;
		}
		/// <summary>
		/// This width and the height on the next line fix the size of every arrow drawn here, and
		/// GetSortArrowWidth reports this same width. Because both are static, changing them
		/// changes all arrows at once. The left and right arrows swap the two so that their shape
		/// is 5 wide and 9 tall.
		/// </summary>
		static int horz_arrow_width = 9;
		static int horz_arrow_height = 5;
		/// <summary>
		/// Gets width required by the stylist to draw sort arrow in horizontal coordinates for header.
		/// </summary>
		public override int GetSortArrowWidth() { return horz_arrow_width; }

		/// <summary>
		/// Centres a 9x5 box in r and strokes a V through it with a 2-pixel pen. For a 20x16 r at
		/// the origin, left=(20-9)/2=5 and top=(16-5)/2=5, so the lines run (6,6) to (10,10) to
		/// (14,6).
		/// </summary>
		internal static void DrawDownArrow(Graphics g, Rectangle r, Brush brush) {
			GraphicsPath path = new GraphicsPath();
			try {
				// Integer division rounds the centring offset down. If r is smaller than the
				// arrow, the offset goes negative and the arrow spills above or left of r.
				int w = horz_arrow_width;
				int h = horz_arrow_height;
				int left = (r.Width - w) / 2;
				int top = (r.Height - h) / 2;
				path.AddLines(new Point[] {
						new Point(r.Left + left + 1, r.Top + top + 1),
						new Point(r.Left + left + 5, r.Top + top + 5),
						new Point(r.Left + left + 5, r.Top + top + 5),
						new Point(r.Left + left + 9, r.Top + top + 1)
				});
				Pen pen = new Pen(brush, 2);
				try {
					g.DrawPath(pen, path);
				} finally { if (pen != null) pen.Dispose(); }
			} finally { if (path != null) path.Dispose(); }
		}
		/// <summary>
		/// This is the down arrow flipped vertically: the same centring, with the apex at top+1 and
		/// the ends at top+5.
		/// </summary>
		internal static void DrawUpArrow(Graphics g, Rectangle r, Brush brush) {
			GraphicsPath path = new GraphicsPath();
			try {
				int w = horz_arrow_width;
				int h = horz_arrow_height;
				int left = (r.Width - w) / 2;
				int top = (r.Height - h) / 2;
				path.AddLines(new Point[] {
						new Point(r.Left + left + 1, r.Top + top + 5),
						new Point(r.Left + left + 5, r.Top + top + 1),
						new Point(r.Left + left + 5, r.Top + top + 1),
						new Point(r.Left + left + 9, r.Top + top + 5)
				});
				Pen pen = new Pen(brush, 2);
				try {
					g.DrawPath(pen, path);
				} finally { if (pen != null) pen.Dispose(); }
			} finally { if (path != null) path.Dispose(); }
		}
		/// <summary>
		/// The width and height are swapped for centring, so the box is 5 wide and 9 tall. For a
		/// 15x17 r, left=(15-5)/2=5 and top=(17-9)/2=4, and the point sits at x+1 between ends at
		/// x+5.
		/// </summary>
		internal static void DrawLeftArrow(Graphics g, Rectangle r, Brush brush) {
			GraphicsPath path = new GraphicsPath();
			try {
				int h = horz_arrow_height;
				int w = horz_arrow_width;
				int left = (r.Width - h) / 2;
				int top = (r.Height - w) / 2;
				path.AddLines(new Point[] {
						new Point(r.Left + left + 5, r.Top + top + 1),
						new Point(r.Left + left + 1, r.Top + top + 5),
						new Point(r.Left + left + 1, r.Top + top + 5),
						new Point(r.Left + left + 5, r.Top + top + 9)
				});
				Pen pen = new Pen(brush, 2);
				try {
					g.DrawPath(pen, path);
				} finally { if (pen != null) pen.Dispose(); }
			} finally { if (path != null) path.Dispose(); }
		}
		/// <summary>
		/// Uses the same centring as the left arrow, with the point moved to x+5 and the open ends
		/// at x+1.
		/// </summary>
		internal static void DrawRightArrow(Graphics g, Rectangle r, Brush brush) {
			GraphicsPath path = new GraphicsPath();
			try {
				int h = horz_arrow_height;
				int w = horz_arrow_width;
				int left = (r.Width - h) / 2;
				int top = (r.Height - w) / 2;
				path.AddLines(new Point[] {
						new Point(r.Left + left + 1, r.Top + top + 1),
						new Point(r.Left + left + 5, r.Top + top + 5),
						new Point(r.Left + left + 5, r.Top + top + 5),
						new Point(r.Left + left + 1, r.Top + top + 9)
				});
				Pen pen = new Pen(brush, 2);
				try {
					g.DrawPath(pen, path);
				} finally { if (pen != null) pen.Dispose(); }
			} finally { if (path != null) path.Dispose(); }
		}
		/// <summary>
		/// Fills three 2x2 squares 4 pixels apart. They are centred horizontally in a 12-pixel
		/// span, starting at offset 2 within that span.
		/// </summary>
		internal static void DrawEllipsis(Graphics g, Rectangle r, Brush brush) {
			GraphicsPath path = new GraphicsPath();
			try {
				// For a 20-wide r, left=(20-12)/2=4, so the squares start at Left+6, Left+10 and
				// Left+14.
				int left = (r.Width - 12) / 2;
				// top is measured up from r.Bottom, so the dots sit 6 pixels above the
				// rectangle's bottom edge.
				int top = r.Bottom - 4 - 2;
				Size size = new Size(2, 2);
				path.AddRectangles(new Rectangle[] {
						new Rectangle(new Point(r.Left + left + 2, top), size),
						new Rectangle(new Point(r.Left + left + 6, top), size),
						new Rectangle(new Point(r.Left + left + 10, top), size)
				});
				g.FillPath(brush, path);
			} finally { if (path != null) path.Dispose(); }
		}
		/// <summary>
		/// The state bits are tested in order Normal, Hot, Pressed, so a state with both Normal and
		/// Hot set draws as Normal. If none of the three is set, the Hot-style gradient is used.
		/// </summary>
		internal static bool DrawDialogButton(FlyGrid ctl, Graphics g, Rectangle r, bool rightToLeft, DialogButtonState element_state, bool test) {
			if (!test) {
				Brush brush = null;
				Brush brush1 = null;
				try {
					// The ellipsis brush is created only when Popped is set. Without it the button
					// is just a filled rectangle.
					bool pop = (element_state & DialogButtonState.Popped) != 0;
					if ((element_state & DialogButtonState.Normal) != 0) {
						brush = new SolidBrush(SystemColors.Control);
						if (pop) brush1 = new SolidBrush(SystemColors.ControlDark);
					} else if ((element_state & DialogButtonState.Hot) != 0) {
						// The hot button blends from BackColor to a pale HotTrack along the
						// forward diagonal, and the pressed button swaps those two end colours.
						brush = new LinearGradientBrush(r, ctl.BackColor, ControlPaint.LightLight(SystemColors.HotTrack), LinearGradientMode.ForwardDiagonal);
						if (pop) brush1 = new SolidBrush(SystemColors.ControlLightLight);
					} else if ((element_state & DialogButtonState.Pressed) != 0) {
						brush = new LinearGradientBrush(r, ControlPaint.LightLight(SystemColors.HotTrack), ctl.BackColor, LinearGradientMode.ForwardDiagonal);
						if (pop) brush1 = new SolidBrush(SystemColors.ControlDarkDark);
					} else {
						brush = new LinearGradientBrush(r, ctl.BackColor, ControlPaint.LightLight(SystemColors.HotTrack), LinearGradientMode.ForwardDiagonal);
						if (pop) brush1 = new SolidBrush(SystemColors.ControlDarkDark);
					}
					g.FillRectangle(brush, r);
					if (pop) DrawEllipsis(g, r, brush1);
				} finally {
					brush.Dispose();
					if (brush1 != null) brush1.Dispose();
				}
			}
			return true;
		}
		/// <summary>
		/// Follows the same state priority as DrawDialogButton, but both brushes are created in
		/// every branch because the down arrow is drawn unconditionally.
		/// </summary>
		internal static bool DrawDropDownButton(FlyGrid ctl, Graphics g, Rectangle r, bool rightToLeft, DropDownButtonState element_state, bool test) {
			if (!test) {
				Brush brush = null;
				Brush brush1 = null;
				try {
					if ((element_state & DropDownButtonState.Normal) != 0) {
						brush = new SolidBrush(SystemColors.Control);
						brush1 = new SolidBrush(SystemColors.ControlDark);
					} else if ((element_state & DropDownButtonState.Hot) != 0) {
						brush = new LinearGradientBrush(r, ctl.BackColor, ControlPaint.LightLight(SystemColors.HotTrack), LinearGradientMode.ForwardDiagonal);
						// The hot arrow is ControlLightLight so that it stands out on the tinted
						// gradient; the other states use ControlDark or ControlDarkDark.
						brush1 = new SolidBrush(SystemColors.ControlLightLight);
					} else if ((element_state & DropDownButtonState.Pressed) != 0) {
						brush = new LinearGradientBrush(r, ControlPaint.LightLight(SystemColors.HotTrack), ctl.BackColor, LinearGradientMode.ForwardDiagonal);
						brush1 = new SolidBrush(SystemColors.ControlDarkDark);
					} else {
						brush = new LinearGradientBrush(r, ctl.BackColor, ControlPaint.LightLight(SystemColors.HotTrack), LinearGradientMode.ForwardDiagonal);
						brush1 = new SolidBrush(SystemColors.ControlDarkDark);
					}
					g.FillRectangle(brush, r);
					DrawDownArrow(g, r, brush1);
				} finally {
					brush.Dispose();
					brush1.Dispose();
				}
			}
			return true;
		}
		/// <summary>
		/// Draws the state of the split bar during split process.
		/// </summary>
		/// <param name="ctl">The control.</param>
		/// <param name="g">The graphics.</param>
		/// <param name="r">The specified split bar rectangle.</param>
		/// <param name="element_state">The state.</param>
		/// <param name="test">Test drawing?.</param>
		/// <returns><c>True</c> if was drawn successfully.</returns>
		internal static bool DrawSplitBar(FlyGrid ctl, Graphics g, Rectangle r, SplitBarState element_state, bool test) {
			if (!test) {
				// A bar in the Horizontal state blends left to right, and any other state blends
				// top to bottom, in both cases from Window to ControlDark.
				Brush brush = new LinearGradientBrush(r, SystemColors.Window, SystemColors.ControlDark, element_state == SplitBarState.Horizontal ? LinearGradientMode.Horizontal : LinearGradientMode.Vertical);
				try {
					g.FillRectangle(brush, r);

					Pen pen = new Pen(SystemBrushes.ControlDarkDark);
					try {
						// For a vertical bar with both splitter position lists present, the top
						// and bottom edges are broken around each horizontal splitter position.
						// The code walks HSplitterPosition in order.
						if (ctl.HSplitterPosition != null && ctl.VSplitterPosition != null && element_state == SplitBarState.Vertical) {
							int cur = r.X;
							foreach (int i in ctl.HSplitterPosition) {
								g.DrawLine(pen, cur, r.Y, i, r.Y);
								g.DrawLine(pen, cur, r.Bottom, i, r.Bottom);
								// Each position leaves a gap as wide as this bar is tall. With
								// X=0, Height=4 and positions {100, 200}, the edge segments are
								// 0–100, 104–200 and 204 to Right.
								cur = i + r.Height;
							}
							// The last segment closes the edge from the end of the final gap to
							// r.Right. With an empty list this is one unbroken line from r.X.
							g.DrawLine(pen, cur, r.Y, r.Right, r.Y);
							g.DrawLine(pen, cur, r.Bottom, r.Right, r.Bottom);
						} else if (element_state == SplitBarState.Vertical) {
							g.DrawLine(pen, r.Left, r.Top, r.Right, r.Top);
							g.DrawLine(pen, r.Left, r.Bottom, r.Right, r.Bottom);
						}else {
							g.DrawLine(pen, r.Left, r.Top, r.Left, r.Bottom);
							g.DrawLine(pen, r.Right, r.Top, r.Right, r.Bottom);
						}
					} finally { if (pen != null) pen.Dispose(); }
				} finally { if (brush != null) brush.Dispose(); }
			}
			return true;
		}
		/// <summary>
		/// The flags are checked in order disabled, hover, pressed. A disabled button therefore
		/// ignores hover and pressed, and hover wins over pressed.
		/// </summary>
		internal static void DrawSpinButton(FlyGrid ctl, Graphics g, Rectangle r, bool disabled, bool hover, bool pressed, bool up) {
			Brush brush = null;
			Brush brush1 = null;
			try {
				if (disabled) {
					brush = new SolidBrush(SystemColors.Control);
					brush1 = new SolidBrush(SystemColors.ControlDark);
				} else if (hover) {
					brush = new LinearGradientBrush(r, ctl.BackColor, ControlPaint.LightLight(SystemColors.HotTrack), LinearGradientMode.ForwardDiagonal);
					brush1 = new SolidBrush(SystemColors.ControlLightLight);
				} else if (pressed) {
					brush = new LinearGradientBrush(r, ControlPaint.LightLight(SystemColors.HotTrack), ctl.BackColor, LinearGradientMode.ForwardDiagonal);
					// Unlike the drop-down button, a pressed spin half keeps the light
					// ControlLightLight arrow.
					brush1 = new SolidBrush(SystemColors.ControlLightLight);
				} else {
					brush = new LinearGradientBrush(r, ctl.BackColor, ControlPaint.LightLight(SystemColors.HotTrack), LinearGradientMode.ForwardDiagonal);
					brush1 = new SolidBrush(SystemColors.ControlDarkDark);
				}
				g.FillRectangle(brush, r);
				if (up) {
					DrawUpArrow(g, r, brush1);
				} else {
					DrawDownArrow(g, r, brush1);
				}
			} finally {
				brush.Dispose();
				brush1.Dispose();
			}
		}
		internal static bool DrawSpinButton(FlyGrid ctl, Graphics g, Rectangle r, bool rightToLeft, SpinButtonState element_state, bool test) {
			if (!test) {
				// Splits r into a top half and a bottom half of equal height h, anchored to the
				// top and bottom edges. For Height=17, h=8, so the halves cover y 0–8 and 9–17,
				// and the middle row is not painted.
				int h = r.Height / 2;
				Rectangle r1 = new Rectangle(r.Left, r.Top, r.Width, h);
				// Disabled applies to both halves, while the Hot and Pressed flags are read
				// separately for the up and down halves.
				DrawSpinButton(ctl, g, r1, (element_state & SpinButtonState.Disabled) != 0, (element_state & SpinButtonState.HotUp) != 0, (element_state & SpinButtonState.PressedUp) != 0, true);
				Rectangle r2 = new Rectangle(r.Left, r.Bottom - h, r.Width, h);
				DrawSpinButton(ctl, g, r2, (element_state & SpinButtonState.Disabled) != 0, (element_state & SpinButtonState.HotDown) != 0, (element_state & SpinButtonState.PressedDown) != 0, false);
			}
			return true;
		}
		internal static bool DrawOutlineButton(FlyGrid ctl, Graphics g, Rectangle r, bool rightToLeft, OutlineButtonState element_state, bool test) {
			if (!test) {
				// Centres a 9-pixel glyph in r. For a 17x17 r, left=top=(17-9)/2=4, so the glyph's
				// corner sits at (Left+4, Top+4).
				int left = (r.Width - 9) / 2;
				int top = (r.Height - 9) / 2;
				Rectangle r1 = new Rectangle(r.Left + left, r.Top + top, 8, 8);
				GraphicsPath path = new GraphicsPath();
				try {
					// The eight points trace an 8x8 square with each corner cut by one pixel,
					// giving a small octagon.
					path.AddLines(new Point[] {
							new Point(r.Left + left + 1, r.Top + top),
							new Point(r.Left + left + 7, r.Top + top),
							new Point(r.Left + left + 8, r.Top + top + 1),
							new Point(r.Left + left + 8, r.Top + top + 7),
							new Point(r.Left + left + 7, r.Top + top + 8),
							new Point(r.Left + left + 1, r.Top + top + 8),
							new Point(r.Left + left, r.Top + top + 7),
							new Point(r.Left + left, r.Top + top + 1) });
					Color color = ControlPaint.LightLight(SystemColors.HotTrack);
					color = ControlPaint.LightLight(color);
					// The gradient is built on the 8x8 r1 so that its full blend fits the glyph,
					// and its colour is HotTrack lightened twice.
					Brush brush = new LinearGradientBrush(r1, ctl.BackColor, color, LinearGradientMode.ForwardDiagonal);
					try {
						g.FillPath(brush, path);
					} finally {
						if (brush != null) brush.Dispose();
					}
					// The HotTrack outline is stroked after the fill so that it stays visible on
					// top of it.
					Pen pen = new Pen(SystemColors.HotTrack);
					try {
						g.DrawPath(pen, path);
					} finally {
						if (pen != null) pen.Dispose();
					}
				} finally {
					if (path != null) path.Dispose();
				}
				Pen pen1 = new Pen(Color.Black);
				try {
					// The horizontal bar at y+4 from x+2 to x+6 is always drawn. The Collapsed
					// state adds the vertical bar at x+4, which turns the minus into a plus.
					g.DrawLine(pen1, r.Left + left + 2, r.Top + top + 4, r.Left + left + 6, r.Top + top + 4);
					if (element_state == OutlineButtonState.Collapsed) {
						g.DrawLine(pen1, r.Left + left + 4, r.Top + top + 2, r.Left + left + 4, r.Top + top + 6);
					}
				} finally {
					if (pen1 != null) pen1.Dispose();
				}
			}
			return true;
		}
		/// <summary>
		/// This method takes a plain Control, not a FlyGrid, and reads only its BackColor, so
		/// scroll bars on any control can use it.
		/// </summary>
		internal static bool DrawScrollBarButton(Control ctl, Graphics g, Rectangle r, bool rightToLeft, ScrollBarButtonState element_state, bool test) {
			if (!test) {
				Brush brush = null;
				Brush brush1 = null;
				// Vertical picks the arrow axis: Up maps to the up or the left arrow, and
				// otherwise the down or the right arrow is used. It also flips the gradient
				// diagonal.
				bool vert = (element_state & ScrollBarButtonState.Vertical) != 0;
				try {
					// The state priority matches the other buttons: Normal, then Hot, then
					// Pressed, with any other state drawn like Hot but with a darker arrow.
					if ((element_state & ScrollBarButtonState.Normal) != 0) {
						brush = new SolidBrush(SystemColors.Control);
						brush1 = new SolidBrush(SystemColors.ControlDark);
					} else if ((element_state & ScrollBarButtonState.Hot) != 0) {
						brush = new LinearGradientBrush(r, ctl.BackColor, SystemColors.ControlDark, vert ? LinearGradientMode.ForwardDiagonal : LinearGradientMode.BackwardDiagonal);
						brush1 = new SolidBrush(SystemColors.ControlLightLight);
					} else if ((element_state & ScrollBarButtonState.Pressed) != 0) {
						brush = new LinearGradientBrush(r, SystemColors.ControlDark, ctl.BackColor, vert ? LinearGradientMode.ForwardDiagonal : LinearGradientMode.BackwardDiagonal);
						brush1 = new SolidBrush(SystemColors.ControlDarkDark);
					} else {
						brush = new LinearGradientBrush(r, ctl.BackColor, SystemColors.ControlDark, vert ? LinearGradientMode.ForwardDiagonal : LinearGradientMode.BackwardDiagonal);
						brush1 = new SolidBrush(SystemColors.ControlDarkDark);
					}
					g.FillRectangle(brush, r);
					if (vert) {
						if ((element_state & ScrollBarButtonState.Up) != 0) {
							DrawUpArrow(g, r, brush1);
						} else {
							DrawDownArrow(g, r, brush1);
						}
					} else if ((element_state & ScrollBarButtonState.Up) != 0) {
						DrawLeftArrow(g, r, brush1);
					} else {
						DrawRightArrow(g, r, brush1);
					}
					// Inflate works on this method's own copy of r, so the 1-pixel inset highlight
					// affects nothing outside this method. It is drawn last so that it frames both
					// the fill and the arrow.
					r.Inflate(-1, -1);
					// SystemPens.ControlLightLight is a shared system pen, so it is not created
					// here and is not disposed in the finally block.
					g.DrawRectangle(SystemPens.ControlLightLight, r);
				} finally {
					brush.Dispose();
					brush1.Dispose();
				}
			}
			return true;
		}
		/// <summary>
		/// Returns false in both modes, so the track is reported as unsupported and left to other
		/// drawing.
		/// </summary>
		internal static bool DrawScrollBarTrack(Control ctl, Graphics g, Rectangle r, bool rightToLeft, ScrollBarTrackState element_state, bool test) {
			return false;
		}
		/// <summary>
		/// Every Draw* method returns a fixed result no matter what test is, so the same switch
		/// serves both SupportsDrawing and Draw.
		/// </summary>
		internal bool Draw(StylistDrawInfo sdi, bool test) {
			switch (sdi.Element) {
			case Parts.ControlBackground:
				// The non-scroll-bar parts receive the control through "as FlyGrid", so they
				// expect a FlyGrid; any other control arrives as null.
				return DrawControlBackground(sdi.Control as FlyGrid, sdi.Graphics, sdi.Rectangle, sdi.RightToLeft, (ControlState)sdi.ElementState, test);
			case Parts.Cell:
				return DrawCell(sdi.Control as FlyGrid, sdi.Graphics, sdi.Rectangle, sdi.RightToLeft, (CellState)sdi.ElementState, test);
			case Parts.CheckBox:
				return DrawCheckBox(sdi.Control as FlyGrid, sdi.Graphics, sdi.Rectangle, sdi.RightToLeft, (CheckBoxState)sdi.ElementState, test);
			case Parts.ColumnHeader:
				return DrawColumnHeader(sdi.Control as FlyGrid, sdi.Graphics, sdi.Rectangle, sdi.RightToLeft, (ColumnHeaderState)sdi.ElementState, test);
			case Parts.SortMark:
				return DrawSortMark(sdi.Control as FlyGrid, sdi.Graphics, sdi.Rectangle, (SortMarkState)sdi.ElementState, test);
			case Parts.ColumnFilterMark:
				return DrawFilterMark(sdi.Control as FlyGrid, sdi.Graphics, sdi.Rectangle, (ColumnFilterMarkState)sdi.ElementState, test);
			case Parts.DialogButton:
				return DrawDialogButton(sdi.Control as FlyGrid, sdi.Graphics, sdi.Rectangle, sdi.RightToLeft, (DialogButtonState)sdi.ElementState, test);
			case Parts.DropDownButton:
				return DrawDropDownButton(sdi.Control as FlyGrid, sdi.Graphics, sdi.Rectangle, sdi.RightToLeft, (DropDownButtonState)sdi.ElementState, test);
			case Parts.OutlineButton:
				return DrawOutlineButton(sdi.Control as FlyGrid, sdi.Graphics, sdi.Rectangle, sdi.RightToLeft, (OutlineButtonState)sdi.ElementState, test);
			case Parts.Row:
				// The && short-circuits: when noDrawRows is set, DrawRow is never called and rows
				// report false, so the grid paints them itself.
				return !noDrawRows && DrawRow(sdi.Control as FlyGrid, sdi.Graphics, sdi.Rectangle, sdi.RightToLeft, (RowState)sdi.ElementState, test);
			case Parts.RowHeader:
				return DrawRowHeader(sdi.Control as FlyGrid, sdi.Graphics, sdi.Rectangle, sdi.RightToLeft, (RowHeaderState)sdi.ElementState, test);
			case Parts.SpinButton:
				return DrawSpinButton(sdi.Control as FlyGrid, sdi.Graphics, sdi.Rectangle, sdi.RightToLeft, (SpinButtonState)sdi.ElementState, test);
			case Parts.SplitBar:
				return DrawSplitBar(sdi.Control as FlyGrid, sdi.Graphics, sdi.Rectangle, (SplitBarState)sdi.ElementState, test);
			case Parts.ScrollBarButton:
				// The scroll bar cases pass sdi.Control through unchanged, so they are not limited
				// to FlyGrid.
				return DrawScrollBarButton(sdi.Control, sdi.Graphics, sdi.Rectangle, sdi.RightToLeft, (ScrollBarButtonState)sdi.ElementState, test);
			case Parts.ScrollBarThumb:
				return DrawScrollBarThumb(sdi.Control, sdi.Graphics, sdi.Rectangle, sdi.RightToLeft, (ScrollBarThumbState)sdi.ElementState, test);
			case Parts.ScrollBarTrack:
				return DrawScrollBarTrack(sdi.Control, sdi.Graphics, sdi.Rectangle, sdi.RightToLeft, (ScrollBarTrackState)sdi.ElementState, test);
			case Parts.SummaryBand:
				// The summary parts take no right-to-left flag or state; only the rectangle and
				// the test flag are passed on.
				return DrawSummaryBand(sdi.Control as FlyGrid, sdi.Graphics, sdi.Rectangle, test);
			case Parts.SummaryItem:
				return DrawSummaryItem(sdi.Control as FlyGrid, sdi.Graphics, sdi.Rectangle, test);
			// Any part not listed returns false, so new parts need a case here before this stylist
			// will claim or paint them.
			default:
				return false;
			}
		}
	}
}
