/*
 * Shows one Conference as a grid row: the name, status and action-button cells are filled from the
 * conference's title, Active, Changable, Startable, Joinable and WebProvider values and from the
 * conference service's web and meet-me licenses. The base class calls the SetColumn* overrides
 * when Item is assigned, and calls RegisterEvents and UnregisterEvents around that. The change
 * handlers move onto the grid's thread when needed and then rerun the setters for the cells each
 * change affects. The row also keeps a collapsed or expanded state, which a click on the arrow
 * image in the name cell toggles.
 */
namespace Siemens.OptiClient.WorkgroupUtils.DatagridView
{
	using System;
	using SD = System.Drawing;
	using SWF = System.Windows.Forms;

	using Siemens.Diagnostics;
	using Siemens.OptiClient.ConferenceService;
	using Siemens.OptiClient.Plugins;
	using Siemens.OptiClient.Forms;

	/// <summary/>
	public class ConferenceDataGridViewRow: DataGridViewRow<Conference>, ICollapseDataGridViewRow
		{
		#region Events

		/// <summary/>
		public event EventHandler ConferenceDataGridViewChanged;
		#endregion Events

		#region Overwritables

		/// <summary>
		/// The base class stores the returned object in the row's Tag before any cell is filled.
		/// </summary>
		protected override object CreateContactListRowData(Conference item)
			{
			return new ContactListRowData(item);
			}

		protected override void SetColumnName(Conference item)
			{
			// The column check is repeated here because the change handlers call this setter
			// directly, without the base class's per-column check.
			if ((null == item) || (false == DataGridView.Columns.Contains (ColumnNameName)))
				return;

			if (TraceActive)
				TW("SetColumnName(Conference.Title=[" + item.Title + "])");

			Cells[ColumnNameName].Value = item.Title;
			}

		protected override void SetColumnStatus(Conference item)
			{
			if ((null == item) || (false == DataGridView.Columns.Contains(ColumnStatusName)))
				return;

			if (TraceActive)
				TW("SetColumnStatus(Conference.Active[" + item.Active.ToString () + "])");

			// An active conference gets the animated image. InvalidateCell repaints the cell so
			// the new image appears at once.
			if (item.Active)
				{
				Cells[ColumnStatusName].Value = ImageResources.GetImage("Conference.Active.Animated");
				DataGridView.InvalidateCell(Cells[ColumnStatusName]);
				}
			else
				{
				Cells[ColumnStatusName].Value = ImageResources.GetImage("ContactList.Conference.Inactive");
				DataGridView.InvalidateCell(Cells[ColumnStatusName]);
				}
			}

		protected override void SetColumnMemberStatus(Conference item)
			{
			if ((null == item) || (false == DataGridView.Columns.Contains(ColumnMemberStatusName)))
				return;

			// Conference rows have no member status, so this cell always holds the empty image.
			Cells[ColumnMemberStatusName].Value = ImageResources.ImageEmpty;
			}

		protected override void SetColumnAudio(Conference item)
			{
			if ((null == item) || (false == DataGridView.Columns.Contains (ColumnAudioName)))
				return;

			// Set the EditEnabled property
			DataGridViewButtonCell dgcb = Cells[ColumnAudioName] as DataGridViewButtonCell;
			// If the cell is not a button cell, enabling is skipped and only the image is set
			// below.
			if (null != dgcb)
				{
				// The button is enabled if either license is held. When neither is held, the
				// disabled pencil is shown and Changable is not consulted.
				dgcb.Enabled = item.ConferenceService.LicenseWebConference || item.ConferenceService.LicenseMeetMeConference;
				if (false == dgcb.Enabled)
					{
					Cells[ColumnAudioName].Value = ImageResources.GetImage("ContactList.EditPencil_Disabled");
					DataGridView.InvalidateCell(Cells[ColumnAudioName]);
					return;
					}
				}

			if (TraceActive)
				TW("SetColumnAudio(Conference.Changable=[" + item.Changable.ToString () + "])");

			// Set the Image
			Cells[ColumnAudioName].Value = (item.Changable ? ImageResources.GetImage("ContactList.EditPencil") : ImageResources.GetImage("ContactList.ViewPencil_en_24x24_32"));
			DataGridView.InvalidateCell (Cells[ColumnAudioName]);
			}

		protected override void SetColumnMailto(Conference item)
			{
			if ((null == item) || (null == item.ConferenceService) || (false == DataGridView.Columns.Contains (ColumnMailtoName)))
				return;

			// The web button offers a start only if the conference can be started or joined.
			bool bEnabled = item.Startable || item.Joinable;

			if (TraceActive)
				TW("SetColumnMailto(Conference.Startable=[" + item.Startable.ToString () + "], Conference.Joinable=[" + item.Joinable.ToString () + "])");

			// Set the EditEnabled property

			DataGridViewButtonCell dgcb = Cells[ColumnMailtoName] as DataGridViewButtonCell;
			// Enabling follows the web license alone, not the Startable or Joinable state.
			if (null != dgcb)
				dgcb.Enabled = item.ConferenceService.LicenseWebConference;
			// There are three cases. "WebConfNone" gives an empty, disabled cell. A licensed
			// conference shows the start image if bEnabled is true, otherwise an empty cell. An
			// unlicensed one shows the disabled start image. For example, with the license held,
			// Startable false and Joinable true, the start image is shown.
			if (item.WebProvider == "WebConfNone")
				{
				Cells[ColumnMailtoName].Value = ImageResources.ImageEmpty;
				dgcb.Enabled = false;
				}
			else
				if (item.ConferenceService.LicenseWebConference)
					Cells[ColumnMailtoName].Value = (bEnabled ?	ImageResources.GetImage("Workgroup.Conference.StartWebConference") : ImageResources.ImageEmpty);
				else
					Cells[ColumnMailtoName].Value = ImageResources.GetImage("Workgroup.Conference.StartWebConferenceDisabled");

			DataGridView.InvalidateCell (Cells[ColumnMailtoName]);
			}

		protected override void SetColumnChat(Conference item)
			{
			if ((null == item) || (null == item.ConferenceService) || (false == DataGridView.Columns.Contains (ColumnChatName)))
				return;

			if (TraceActive)
				TW("SetColumnChat(Conference.Startable=[" + item.Startable.ToString () + "], Conference.Joinable=[" + item.Joinable.ToString () + "])");

			// Set the EditEnabled property
			DataGridViewButtonCell dgcb = Cells[ColumnChatName] as DataGridViewButtonCell;
			// The meet-me button is enabled only when the license is held and the conference is
			// not already active.
			if (null != dgcb)
				dgcb.Enabled = item.ConferenceService.LicenseMeetMeConference && (false == item.Active);

			// The start image needs both startable-or-joinable and the enabled button. For
			// example, a licensed conference that is active and startable gets the inactive image,
			// because its button is disabled.
			if (item.ConferenceService.LicenseMeetMeConference)
				Cells[ColumnChatName].Value = ((item.Startable||item.Joinable) && dgcb.Enabled ?  ImageResources.GetImage("Workgroup.Conference.StartConference") : ImageResources.GetImage("ContactList.Conference.Inactive"));
			else
				Cells[ColumnChatName].Value = ImageResources.GetImage("ContactList.InitiateConference_da_24x24_32");

			DataGridView.InvalidateCell(Cells[ColumnChatName]);
			}

		protected override void SetColumnCallingPreference(Conference item)
			{
			if ((null == item) || (false == DataGridView.Columns.Contains(ColumnCallingPreferenceName)))
				return;

			// Conference rows show no calling preference.
			Cells[ColumnCallingPreferenceName].Value = ImageResources.ImageEmpty;
			DataGridView.InvalidateCell(Cells[ColumnCallingPreferenceName]);
			}

		/// <summary>
		/// StartableChanged and JoinableChanged share one handler because both feed the same two
		/// cells. LicenseChanged is taken from the shared service, which is looked up lazily.
		/// </summary>
		protected override void RegisterEvents(Conference item)
			{
			if (null == item)
				return;
			item.TitleChanged += new EventHandler (Conference_TitleChanged);
			item.ActiveChanged += new EventHandler (Conference_ActiveChanged);
			item.ChangableChanged += new EventHandler (Conference_ChangableChanged);
			item.StartableChanged += new EventHandler (Conference_StartableChanged);
			item.JoinableChanged += new EventHandler (Conference_StartableChanged);
			item.WebProviderChanged += new EventHandler (Conference_WebProviderChanged);
			if (null != ConferenceService)
				ConferenceService.LicenseChanged += new EventHandler (ConferenceService_LicenseChanged);
			}

		/// <summary>
		/// Each removal builds a new delegate. It still matches the one added in RegisterEvents,
		/// because delegates with the same target and method compare equal.
		/// </summary>
		protected override void UnregisterEvents(Conference item)
			{
			if (null == item)
				return;
			item.TitleChanged -= new EventHandler (Conference_TitleChanged);
			item.ActiveChanged -= new EventHandler (Conference_ActiveChanged);
			item.ChangableChanged -= new EventHandler (Conference_ChangableChanged);
			item.StartableChanged -= new EventHandler (Conference_StartableChanged);
			item.JoinableChanged -= new EventHandler (Conference_StartableChanged);
			item.WebProviderChanged -= new EventHandler (Conference_WebProviderChanged);
			if (null != ConferenceService)
				ConferenceService.LicenseChanged -= new EventHandler (ConferenceService_LicenseChanged);
			}

		#endregion Overwritables

		#region ICollapseDataGridViewRow Members

		/// <summary>
		/// If the name cell is not an image-and-text cell, nothing changes, including the stored
		/// state.
		/// </summary>
		public void SetCollapse(bool bClosed)
			{
			DataGridViewImageTextBoxCell collapseCell = Cells[ColumnNameName] as DataGridViewImageTextBoxCell;

			if (null == collapseCell)
				return;

			_bCollapseClosed = bClosed;
			collapseCell.ImageOffset = new SD.Point (0, 5);
			collapseCell.Image = bClosed ? ImageResources.GetImage("ExpandArrowLevel3Closed_en_16x16_32") : ImageResources.GetImage("ExpandArrowLevel3_en_16x16_32");
			}

		/// <summary>
		/// Starts as true (closed) until SetCollapse or ProcessCollapse changes it.
		/// </summary>
		public bool CollapseClosed
			{
			get
				{
				return _bCollapseClosed;
				}
			}

		/// <summary>
		/// Only the horizontal position is tested. For example, with ImageOffset.X 0 and a
		/// 16-pixel-wide arrow, a click at X 0 to 16 in the name column toggles the state and
		/// returns true. Any other click returns false and changes nothing.
		/// </summary>
		public bool ProcessCollapse (SWF.DataGridViewColumn column, SD.Point pointMouseDown)
			{
			if ((null == CollapseCell) || (column.Name != ColumnNameName))
				return false;

			if (pointMouseDown.X >= CollapseCell.ImageOffset.X)
				if (pointMouseDown.X <= (CollapseCell.ImageOffset.X + CollapseCell.Image.Width))
					{
					SetCollapse(!CollapseClosed);
					return true;
					}
			return false;
			}

		#endregion ICollapseDataGridViewRow Members

		#region Private helper

		/// <summary>
		/// Read from the cell on each access, so it follows whatever cell the name column currently
		/// holds.
		/// </summary>
		private DataGridViewImageTextBoxCell CollapseCell
			{
			get
				{
				return Cells[ColumnNameName] as DataGridViewImageTextBoxCell;
				}
			}

		#endregion Private helper

		#region Event handling

		/// <summary>
		/// When called off the grid's thread, the handler posts itself with the same arguments
		/// through BeginInvoke and returns. The posted call does the work on the grid's thread.
		/// Exceptions go to Failure.DoException instead of back to the conference raising the
		/// event.
		/// </summary>
		private void Conference_TitleChanged (object sender, EventArgs e)
			{
			if (null == DataGridView)
				return;
			try
				{
				if (DataGridView.InvokeRequired)
					{
					if (TraceActive)
						TW("Conference_TitleChanged Invoke called");
					DataGridView.BeginInvoke (new EventHandler (Conference_TitleChanged), sender, e);
					return;
					}

				if (TraceActive)
					TWE("Conference_TitleChanged");

				// If sender is not a Conference, the cast gives null and SetColumnName returns
				// without doing anything.
				SetColumnName (sender as Conference);

				if (TraceActive)
					TWL("Conference_TitleChanged");
				}
			catch (Exception e1)
				{
				Failure.DoException (e1);
				}
			}

		/// <summary>
		/// Active decides the status image and whether the chat button is enabled, so both action
		/// columns are refreshed along with the status.
		/// </summary>
		private void Conference_ActiveChanged (object sender, EventArgs e)
			{
			if (null == DataGridView)
				return;
			try
				{
				if (DataGridView.InvokeRequired)
					{
					if (TraceActive)
						TW("Conference_ActiveChanged Invoke called");
					DataGridView.BeginInvoke (new EventHandler (Conference_ActiveChanged), sender, e);
					return;
					}

				if (TraceActive)
						TWE("Conference_ActiveChanged");

				SetColumnStatus (sender as Conference);
				SetColumnChat(sender as Conference); // Action buttons for chat and web conference
				SetColumnMailto(sender as Conference);
				// Listeners are told only when this row is selected, presumably so that views tied
				// to the selection can refresh.
				if (Selected && (null != ConferenceDataGridViewChanged))
					ConferenceDataGridViewChanged (sender, new EventArgs ());

				if (TraceActive)
					TWL("Conference_ActiveChanged");
				}
			catch (Exception e1)
				{
				Failure.DoException (e1);
				}
			}

		/// <summary>
		/// Changable only affects the image in the audio column.
		/// </summary>
		private void Conference_ChangableChanged (object sender, EventArgs e)
			{
			if (null == DataGridView)
				return;
			try
				{
				if (DataGridView.InvokeRequired)
					{
					if (TraceActive)
						TW("Conference_ChangableChanged Invoke called");
					DataGridView.BeginInvoke (new EventHandler (Conference_ChangableChanged), sender, e);
					return;
					}

				if (TraceActive)
						TWE("Conference_ChangableChanged");

				SetColumnAudio (sender as Conference);

				if (TraceActive)
					TWL("Conference_ChangableChanged");
				}
			catch (Exception e1)
				{
				Failure.DoException (e1);
				}			
			}

		/// <summary>
		/// Also handles JoinableChanged. Both flags decide the images and enabling in the web and
		/// chat columns.
		/// </summary>
		private void Conference_StartableChanged (object sender, EventArgs e)
			{
			if (null == DataGridView)
				return;
			try
				{
				if (DataGridView.InvokeRequired)
					{
					if (TraceActive)
						TW("Conference_StartableChanged Invoke called");
					DataGridView.BeginInvoke (new EventHandler (Conference_StartableChanged), sender, e);
					return;
					}

				if (TraceActive)
						TWE("Conference_StartableChanged");

				SetColumnMailto(sender as Conference);
				SetColumnChat(sender as Conference); // Action buttons for chat and web conference

				if (TraceActive)
					TWL("Conference_StartableChanged");
				}
			catch (Exception e1)
				{
				Failure.DoException (e1);
				}			
			}

		/// <summary>
		/// The web provider decides whether the web cell is blanked, and the chat column is
		/// refreshed with it.
		/// </summary>
		private void Conference_WebProviderChanged (object sender, EventArgs e)
			{
			if (null == DataGridView)
				return;
			try
				{
				if (DataGridView.InvokeRequired)
					{
					if (TraceActive)
						TW("Conference_WebProviderChanged Invoke called");
					DataGridView.BeginInvoke (new EventHandler (Conference_WebProviderChanged), sender, e);
					return;
					}

				if (TraceActive)
						TWE("Conference_WebProviderChanged");

				SetColumnMailto(sender as Conference);
				SetColumnChat(sender as Conference); // Action buttons for chat and web conference

				if (TraceActive)
					TWL("Conference_WebProviderChanged");
				}
			catch (Exception e1)
				{
				Failure.DoException (e1);
				}
			}

		/// <summary>
		/// Sends the change synchronously through the application's SyncContext to the callback,
		/// which may post this handler again onto the grid's thread.
		/// </summary>
		private void ConferenceService_LicenseChanged (object sender, EventArgs e)
			{
			Siemens.OptiClient.Runtime.Application.SyncContext.Send(new System.Threading.SendOrPostCallback(ConferenceService_LicenseChanged_CallBack), e);
			}
		/// <summary>
		/// Only the off-thread case acts here. It posts ConferenceService_LicenseChanged to the
		/// grid's thread with a null sender.
		/// </summary>
		private void ConferenceService_LicenseChanged_CallBack (Object e)
			{
			if (null == DataGridView)
				return;

			if (DataGridView.InvokeRequired)
				{
				if (TraceActive)
					TW("ConferenceService_LicenseChanged Invoke called");
				DataGridView.BeginInvoke (new EventHandler (ConferenceService_LicenseChanged), null, e as EventArgs);
				}
			}
		#endregion Event handling

		#region Private memer

		/// <summary>
		/// Filled on first use by the ConferenceService property.
		/// </summary>
		private ConferenceService _conferenceService = null;
		/// <summary>
		/// Rows start collapsed.
		/// </summary>
		private bool _bCollapseClosed = true;

		#endregion Private memer

		#region Private helper

		/// <summary>
		/// While the plugin lookup returns null, each access repeats it. Once it succeeds, the
		/// instance is reused.
		/// </summary>
		private ConferenceService ConferenceService
			{
			get
				{
				if (null == _conferenceService)
					_conferenceService = PluginManager.GetService (typeof(ConferenceService)) as ConferenceService;

				return _conferenceService;
				}
			}

		#endregion Private helper
		}
}
