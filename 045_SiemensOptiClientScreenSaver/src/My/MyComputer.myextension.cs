/*
 * Declares the generated MyComputer class, which adds nothing to the Visual Basic Computer base
 * class and so exposes its device helpers through a My namespace type.
 */
namespace Siemens.OptiClient.ScreenSaver.My {
    
    
    /// <summary>
    ///Provides properties and methods for working with this computer.
    ///</summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("MyTemplate", "10.0.0.0")]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
    internal class MyComputer : global::Microsoft.VisualBasic.Devices.Computer {
        
        /// <summary>
        /// Only calls the base constructor, and DebuggerHidden keeps the debugger from stepping
        /// into it.
        /// </summary>
        [global::System.Diagnostics.DebuggerHidden()]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        public MyComputer() : 
                base() {
        }
    }
}
