/*
 * Gives plug-ins the parameters of the client and of the loaded plug-ins, and at most one option
 * dialog over all their pages. Parameters is rebuilt on each read, with the client's parameter
 * first. CreateParameter makes a new parameter bound to the shared settings serializer. Every
 * ShowOptionDialog overload funnels into Show, which keeps the open dialog in m_dialog and its
 * mode in m_eDialogMode until the dialog's FormClosed handler resets both.
 */
using System;
using System.Windows.Forms;

using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Serialization;
using ISerializer = Siemens.Runtime.Serialization.ISerializer;

namespace Siemens.OptiClient
{
	/// <summary>
	/// The client's parameter service: the parameters of the client and of the loaded plug-ins,
	/// and the option dialog over all their option pages.
	/// </summary>
	public class ParameterService : IParameterService
	{
		private ISerializer m_serializer;
		private Param.Client m_clientParameter;
		private OptionDialog m_dialog;
		/// <summary>
		/// OkCancel whenever no dialog is open; only Show changes it, and the FormClosed handler
		/// sets it back.
		/// </summary>
		private OptionDialogMode m_eDialogMode = OptionDialogMode.OkCancel;

		public ParameterService(ISerializer serializer, Param.Client clientParameter)
		{
			m_serializer = serializer;
			m_clientParameter = clientParameter;
		}

		/// <summary>
		/// The client's parameter followed by those of the loaded plug-ins.
		/// </summary>
		private Parameter[] Parameters
		{
			get
			{
				// A new list on every read, so plug-ins loaded since the last call are included.
				System.Collections.Generic.List<Parameter> parameters = new System.Collections.Generic.List<Parameter>();
				parameters.Add(m_clientParameter);
				// Plug-ins without a parameter are skipped; the rest keep the order of
				// PluginManager.Plugins.
				foreach (Plugin plugin in PluginManager.Plugins)
					if (plugin.Parameter != null)
						parameters.Add(plugin.Parameter);
				return parameters.ToArray();
			}
		}

		/// <summary>
		/// The mode of the option dialog open now, else OkCancel.
		/// </summary>
		public OptionDialogMode GetCurrentoptionDialogMode()
		{
			return m_eDialogMode;
		}

		/// <summary>
		/// The loaded parameter of that type; null if there is none.
		/// </summary>
		public Parameter GetParameter(Type parameterType)
		{
			// The first match wins. Because the client's parameter comes first, asking for a base
			// type such as Parameter returns the client's parameter, not a plug-in's.
			foreach (Parameter parameter in Parameters)
				if (parameterType.IsInstanceOfType(parameter))
					return parameter;
			return null;
		}

		/// <summary>
		/// A new parameter of that type, read from the settings file under that name.
		/// </summary>
		public Parameter CreateParameter(Type parameterType, string sParameterName)
		{
			// The type needs a public parameterless constructor, and the cast throws if it does
			// not derive from Parameter.
			Parameter parameter = (Parameter)Activator.CreateInstance(parameterType);
			// Name and Serializer are set before Read, in the same order Main uses for the
			// client's own settings.
			parameter.Name = sParameterName;
			parameter.Serializer = m_serializer;
			parameter.Read();
			return parameter;
		}

		#region ShowOptionDialog
		/// <summary>
		/// These overloads only fill defaults: mode OkCancel, bRuntime true, no page asked for (so
		/// the first page opens) and modal.
		/// </summary>
		public DialogResult ShowOptionDialog(IWin32Window owner) { return Show(OptionDialogMode.OkCancel, true, owner, null, null, false); }
		public DialogResult ShowOptionDialog(IWin32Window owner, bool bModalLess) { return Show(OptionDialogMode.OkCancel, true, owner, null, null, bModalLess); }
		public DialogResult ShowOptionDialog(bool bRuntime, IWin32Window owner) { return Show(OptionDialogMode.OkCancel, bRuntime, owner, null, null, false); }
		public DialogResult ShowOptionDialog(bool bRuntime, IWin32Window owner, bool bModalLess) { return Show(OptionDialogMode.OkCancel, bRuntime, owner, null, null, bModalLess); }
		public DialogResult ShowOptionDialog(bool bRuntime, IWin32Window owner, Type typeOptionControl) { return Show(OptionDialogMode.OkCancel, bRuntime, owner, typeOptionControl, null, false); }
		public DialogResult ShowOptionDialog(bool bRuntime, IWin32Window owner, Type typeOptionControl, bool bModalLess) { return Show(OptionDialogMode.OkCancel, bRuntime, owner, typeOptionControl, null, bModalLess); }
		public DialogResult ShowOptionDialog(bool bRuntime, IWin32Window owner, string stypeName) { return Show(OptionDialogMode.OkCancel, bRuntime, owner, null, stypeName, false); }
		public DialogResult ShowOptionDialog(bool bRuntime, IWin32Window owner, string stypeName, bool bModalLess) { return Show(OptionDialogMode.OkCancel, bRuntime, owner, null, stypeName, bModalLess); }
		public DialogResult ShowOptionDialog(OptionDialogMode optionDialogMode, IWin32Window owner) { return Show(optionDialogMode, true, owner, null, null, false); }
		public DialogResult ShowOptionDialog(OptionDialogMode optionDialogMode, IWin32Window owner, bool bModalLess) { return Show(optionDialogMode, true, owner, null, null, bModalLess); }
		public DialogResult ShowOptionDialog(OptionDialogMode optionDialogMode, bool bRuntime, IWin32Window owner) { return Show(optionDialogMode, bRuntime, owner, null, null, false); }
		public DialogResult ShowOptionDialog(OptionDialogMode optionDialogMode, bool bRuntime, IWin32Window owner, bool bModalLess) { return Show(optionDialogMode, bRuntime, owner, null, null, bModalLess); }
		public DialogResult ShowOptionDialog(OptionDialogMode optionDialogMode, bool bRuntime, IWin32Window owner, Type typeOptionControl) { return Show(optionDialogMode, bRuntime, owner, typeOptionControl, null, false); }
		public DialogResult ShowOptionDialog(OptionDialogMode optionDialogMode, bool bRuntime, IWin32Window owner, Type typeOptionControl, bool bModalLess) { return Show(optionDialogMode, bRuntime, owner, typeOptionControl, null, bModalLess); }
		public DialogResult ShowOptionDialog(OptionDialogMode optionDialogMode, bool bRuntime, IWin32Window owner, string stypeName) { return Show(optionDialogMode, bRuntime, owner, null, stypeName, false); }
		public DialogResult ShowOptionDialog(OptionDialogMode optionDialogMode, bool bRuntime, IWin32Window owner, string stypeName, bool bModalLess) { return Show(optionDialogMode, bRuntime, owner, null, stypeName, bModalLess); }

		/// <summary>
		/// Shows the one option dialog, opened on the page asked for; a dialog open already is
		/// brought to the front instead. A modeless dialog returns None at once.
		/// </summary>
		private DialogResult Show(OptionDialogMode mode, bool bRuntime, IWin32Window owner, Type typeOptionControl, string sTypeName, bool bModalLess)
		{
			// A second request while a dialog is open only activates it. Its mode, page and
			// runtime flag stay as they were.
			if (m_dialog != null)
			{
				m_dialog.Activate();
				return DialogResult.None;
			}
			m_eDialogMode = mode;
			// The dialog gets the parameters loaded at this moment and the client's current
			// switch; later changes show only after it is reopened.
			m_dialog = new OptionDialog(Parameters, mode, bRuntime, m_clientParameter.Switch);
			m_dialog.SelectPage(typeOptionControl, sTypeName);
			// Clearing m_dialog lets the next Show build a fresh dialog. For a modal dialog this
			// runs before the using block disposes it.
			m_dialog.FormClosed += delegate
			{
				m_dialog = null;
				m_eDialogMode = OptionDialogMode.OkCancel;
			};
			if (bModalLess)
			{
				// The dialog stays in m_dialog until closed, so later calls reach it through
				// Activate.
				m_dialog.Show(owner);
				return DialogResult.None;
			}
			// WinForms does not dispose a form closed after ShowDialog, so the using block
			// disposes it here.
			using (OptionDialog dialog = m_dialog)
				return dialog.ShowDialog(owner);
		}
		#endregion
	}
}
