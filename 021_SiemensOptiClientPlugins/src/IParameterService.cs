/*
 * Service contract for getting and creating Parameter objects by type, and for opening the option
 * dialog. The ShowOptionDialog overloads combine these inputs: an optional OptionDialogMode, a
 * runtime flag, an owner window, an optional option control given as a Type or a type name, and a
 * modeless flag. Every overload returns a DialogResult.
 */
using System;
using Siemens.OptiClient.Serialization;
using System.Windows.Forms;
using Siemens.PluginModel;


namespace Siemens.OptiClient.Plugins
{
    public interface IParameterService : IService
    {
        /// <summary>
        /// Returns an OptionDialogMode, the same type that the mode-taking ShowOptionDialog
        /// overloads accept.
        /// </summary>
        OptionDialogMode GetCurrentoptionDialogMode();

        Parameter GetParameter(Type parameterType);

        /// <summary>
        /// Takes a name as well as the type, unlike GetParameter, which takes only the type.
        /// </summary>
        Parameter CreateParameter(Type parameterType, string sParameterName);

        DialogResult ShowOptionDialog(IWin32Window owner);

        DialogResult ShowOptionDialog(IWin32Window owner, bool bModalLess);

        DialogResult ShowOptionDialog(bool bRuntime, IWin32Window owner);

        DialogResult ShowOptionDialog(bool bRuntime, IWin32Window owner, bool bModalLess);

        DialogResult ShowOptionDialog(bool bRuntime, IWin32Window owner, Type typeOptionControl);
        DialogResult ShowOptionDialog(bool bRuntime, IWin32Window owner, Type typeOptionControl, bool bModalLess);

        DialogResult ShowOptionDialog(bool bRuntime, IWin32Window owner, string stypeName);
        DialogResult ShowOptionDialog(bool bRuntime, IWin32Window owner, string stypeName, bool bModalLess);

        DialogResult ShowOptionDialog(OptionDialogMode optionDialogMode, IWin32Window owner);
        DialogResult ShowOptionDialog(OptionDialogMode optionDialogMode, IWin32Window owner, bool bModalLess);
        DialogResult ShowOptionDialog(OptionDialogMode optionDialogMode, bool bRuntime, IWin32Window owner);
        DialogResult ShowOptionDialog(OptionDialogMode optionDialogMode, bool bRuntime, IWin32Window owner, bool bModalLess);
        DialogResult ShowOptionDialog(OptionDialogMode optionDialogMode, bool bRuntime, IWin32Window owner, Type typeOptionControl);
        DialogResult ShowOptionDialog(OptionDialogMode optionDialogMode, bool bRuntime, IWin32Window owner, Type typeOptionControl, bool bModalLess);

        DialogResult ShowOptionDialog(OptionDialogMode optionDialogMode, bool bRuntime, IWin32Window owner, string stypeName);
        DialogResult ShowOptionDialog(OptionDialogMode optionDialogMode, bool bRuntime, IWin32Window owner, string stypeName, bool bModalLess);
    }
}
