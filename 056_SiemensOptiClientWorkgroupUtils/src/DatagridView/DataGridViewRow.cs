/*
 * A generic base for grid rows bound to one item of type TValue. Assigning Item unhooks the old
 * item's events, builds the Tag, and fills each column the grid actually has through abstract
 * setters. It then hooks the new item's events. Subclasses supply the per-column setters and the
 * event wiring. Trace helpers prefix messages with a name taken from the subclass type, and a
 * static counter follows how many rows exist.
 */
namespace Siemens.OptiClient.WorkgroupUtils.DatagridView
{
	using System;
	using SD = System.Drawing;
	using SC = System.Collections;
	using System.Windows.Forms;
	using Siemens.Diagnostics;

	/// <summary/>
	public abstract class DataGridViewRow<TValue> : DataGridViewRow
		{
		/// <summary/>
		public DataGridViewRow()
			{
			// For ConferenceDataGridViewRow, the trace name becomes "Conference".
			_sTraceName = GetType().Name.Replace("DataGridViewRow", "");
			// The counter is a static field of a generic class, so it is kept separately for each
			// TValue.
			_iDataGridViewRowCount++;
			if (TraceActive)
				TW("Created new DataGridViewRow instance. Total = [" + _iDataGridViewRowCount.ToString() + "]");
			}

		protected override void Dispose(bool disposing)
			{
			// Only rows that were given an item with non-empty ToString text decrement the count.
			if (false == string.IsNullOrEmpty(_sItem))
				{
				_iDataGridViewRowCount--;
				if (TraceActive)
					TW("Disposed a DataGridViewRow instance(Item=[" + _sItem + "]), Total = [" + _iDataGridViewRowCount.ToString() + "]");
				}
			base.Dispose(disposing);
			}

		public TValue Item
			{
			get
				{
				return _item;
				}
			set
				{
				// Assigning an equal item does nothing, so the same item is never subscribed
				// twice.
				if ((null != _item) && _item.Equals(value))
					return;

				// Unhooking has to happen before _item is overwritten, since it needs the old
				// item.
				if (null != _item)
					UnregisterEvents(_item);
				_item = value;
				// Assigning null unhooks the old item and leaves the cells and _sItem as they
				// were.
				if (null == _item)
					return;
				_sItem = _item.ToString();
				SetDataGridViewRow (_item);
				RegisterEvents(_item);
				}
			}

		protected void SetDataGridViewRow (TValue item)
			{
			if (null == item)
				{
				if (TraceActive)
					TW ("SetDataGridViewRow received an invalid object.");
				return;
				}

			if (TraceActive)
				TWE ("SetDataGridViewRow(" + item.GetType().Name + ")", item);

			Tag = CreateContactListRowData (item);

			// Each setter runs only if the row is in a grid that has that column, so subclasses
			// can assume the column exists on this path.
			if ((null != DataGridView) && DataGridView.Columns.Contains (ColumnNameName))
				SetColumnName (item);
			if ((null != DataGridView) && DataGridView.Columns.Contains (ColumnStatusName))
				SetColumnStatus (item);
			if ((null != DataGridView) && DataGridView.Columns.Contains (ColumnMemberStatusName))
				SetColumnMemberStatus (item);
			if ((null != DataGridView) && DataGridView.Columns.Contains (ColumnAudioName))
				SetColumnAudio (item);
			if ((null != DataGridView) && DataGridView.Columns.Contains (ColumnMailtoName))
				SetColumnMailto (item);
			if ((null != DataGridView) && DataGridView.Columns.Contains (ColumnChatName))
				SetColumnChat (item);
			if ((null != DataGridView) && DataGridView.Columns.Contains (ColumnCallingPreferenceName))
				SetColumnCallingPreference (item);

			if (TraceActive)
				TWL ("SetDataGridViewRow(" + item.GetType().Name + ")", item);
			}

		/// <summary>
		/// When the row leaves its grid, the item's events are unhooked so the item stops calling
		/// into the detached row.
		/// </summary>
		protected override void OnDataGridViewChanged()
			{
			if (null == DataGridView)
				UnregisterEvents(Item);

			base.OnDataGridViewChanged ();
			}



		#region Overwritables

		protected abstract object CreateContactListRowData(TValue item);
		protected abstract void SetColumnName(TValue item);
		protected abstract void SetColumnStatus(TValue item);
		protected abstract void SetColumnMemberStatus(TValue item);
		protected abstract void SetColumnAudio(TValue item);
		protected abstract void SetColumnMailto(TValue item);
		protected abstract void SetColumnChat(TValue item);
		protected abstract void SetColumnCallingPreference(TValue item);
		protected abstract void RegisterEvents(TValue item);
		protected abstract void UnregisterEvents(TValue item);

		#endregion Overwritables

		#region Members

		private TValue _item = default(TValue);
		private string _sItem = "";

		#endregion Members

		#region Tracing

		private string _sTraceName = "";

		/// <summary>
		/// Callers check this before building trace strings, so no text is concatenated while
		/// tracing is off.
		/// </summary>
		protected bool TraceActive
			{
			get
				{
				return Trace.Active;
				}
			}

		/// <summary>
		/// "(E)" and "(L)" mark entering and leaving a traced step.
		/// </summary>
		protected void TWE(string text) { TW(text, " (E)"); }
		protected void TWE(string text, object additionalObject) { TW(text + " - [" + (null == additionalObject ? "Null" : additionalObject.ToString()) + "]", " (E)"); }
		protected void TWE(string text, string additionalText) { TW(text + " - " + additionalText, " (E)"); }

		protected void TWL(string text) { TW(text, " (L)"); }
		protected void TWL(string text, object additionalObject) { TW(text + " - [" + (null == additionalObject ? "Null" : additionalObject.ToString()) + "]", " (L)"); }
		protected void TWL(string text, string additionalText) { TW(text + " - " + additionalText, " (L)"); }

		protected void TW(string text) { TW(text, " "); }
		/// <summary>
		/// Produces lines such as "DataGridViewRow[Conference] (E){...}" under the "DGVRW"
		/// category.
		/// </summary>
		protected void TW(string text, string enterLeave)
			{
			Trace.WriteLine("DataGridViewRow[" + _sTraceName + "]" + enterLeave + "{" + text + "}", "DGVRW");
			}

		/// <summary>
		/// Joins the InternationalValue of each address whose Format matches sFormat, ignoring
		/// case, then strips the trailing ", ". For example, two matches "a" and "b" give "a, b". A
		/// null array or an exception is traced, and the text built so far is returned.
		/// </summary>
		protected string TWCommAddrs (Base.CommAddr [] commAddrs, string sFormat)
			{
			string s = "";
			try
				{
				if (null != commAddrs)
					{
					foreach (Base.CommAddr ca in commAddrs)
						if (0 == string.Compare (ca.Format, sFormat, true))
							s += ca.InternationalValue + ", ";
					if (s.Length > 2)
						s = s.Remove (s.Length-2);
					}
				else
					Trace.WriteLine ("TWCommAddrs error: commAddrs = null", "DGVRW");
				}
			catch (Exception e)
				{
				Trace.WriteLine ("TWCommAddrs error:" + e.Message, "DGVRW");
				}
			return s;
			}

		#endregion Tracing

		#region Static member

		private static int _iDataGridViewRowCount = 0;

		#endregion Static members

		#region Names

		/// <summary>
		/// These are instance fields rather than constants, and they must equal the grid's column
		/// names for the Contains checks to find them.
		/// </summary>
		protected string
			ColumnNameName = "columnName",
			ColumnStatusName = "columnStatus",
			ColumnMemberStatusName = "columnMemberStatus",
			ColumnAudioName = "columnAudio",
			ColumnMailtoName = "columnMailto",
			ColumnChatName = "ColumnChat",
			ColumnCallingPreferenceName = "columnCallingPreference";

		#endregion Names
		}
}
