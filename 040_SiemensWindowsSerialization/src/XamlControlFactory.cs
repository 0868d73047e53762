/*
 * Turns a tree of XamlElement nodes into a Windows Forms control tree. The root factory generates
 * one C# class with a public field per element plus all embedded code, compiles it in memory and
 * instantiates it once. Child factories reach that assembly and instance through the parent chain
 * instead of compiling again. Each factory takes its control from the instance field named after
 * its element, applies values, binds events to methods of the generated class and recurses into
 * children.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Reflection;		// refection and running
using System.Xml;				// XmlElement
using System.ComponentModel;


namespace Siemens.Windows.Serialization
{
	internal class XamlControlFactory : ObjectFactory
	{
		private const string tagClass		= "public class ";
		private const string tagNamespace	= "namespace ";

		#region Private fields

        private XamlElement         xamlElement;
        /// <summary>
        /// assembly and rootInstance are filled only on the root by CreateAssembly; children read
        /// them through the Assembly and RootInstance properties, which walk up parent.
        /// </summary>
        private Assembly            assembly;
        private object              rootInstance;
		private XamlControlFactory	parent;

		#endregion

		public XamlControlFactory( XmlElement xamlNode )
		{
			xamlElement = new XamlElement( xamlNode );
		}

		/// <summary>
		/// XamlElement builds nested elements before styles are handed down, so assigning the
		/// parent's collection here is what resolves this element's style attribute.
		/// </summary>
		public XamlControlFactory( XamlElement xamlElement, XamlControlFactory parent )
		{
			this.parent				= parent;

			// --- viewer to node
			this.xamlElement		= xamlElement;

			// --- --- inherit styles from parent
			this.xamlElement.XamlStyles		= parent.xamlElement.XamlStyles;
		}

		#region Public methods

		/// <summary>
		/// Returns null when there is no element or compiling failed. If a later step throws, the
		/// catch keeps the control already fetched, so it may come back only partly configured.
		/// </summary>
		public override object CreateObject()
		{
			// --- no node, don't care
			if ( xamlElement == null ) 
			{
				return null;
			}

            Control control = null;

            try
            {
                // --- create assembly to xaml
                CreateAssembly();
            
                if ( Assembly == null )
                {
                    Trace.WriteLine("CreateObject: (L) - no assembly, returning <null>");
                    return null;
                }
       
                // The control is the object created by the generated class's field initializer, so
                // embedded code that names the field works on the same control that ends up in the
                // tree.
                control = GetControlFromAssembly( xamlElement.Name ); 

                if ( control == null )
                {
                    Trace.WriteLine("CreateObject: (L) - no control created returning <null>");
                    return null;
                }

                control.SuspendLayout();
            
                // --- set properties to control
                SetProperties( control, xamlElement );
            
                //  --- set event handler
                SetEventHandler( control, xamlElement );
            
                XamlElement [] childXamlElements = xamlElement.Elements;
            
                // --- go for all child nodes
                foreach ( XamlElement childXamlElement in childXamlElements )
                {
                    XamlControlFactory childSequenceViewer = new XamlControlFactory( childXamlElement, this );
                    Control childControl = childSequenceViewer.CreateObject() as Control;
                    if(childControl != null)
                    {
                        control.Controls.Add(childControl);
                    }
                }
            
                control.ResumeLayout();
            }
            catch(Exception e)
            {
                Trace.WriteLine("CreateObject: EXCEPTION: " + e.Message);
            }
            
            return control;
		}

		#endregion

		#region Private methods

		/// <summary>
		/// For &lt;Form Name="Main"&gt; in XML namespace System.Windows.Forms the text reads
		/// namespace System.Windows.Forms { public class Main_class { public
		/// System.Windows.Forms.Form Main = new System.Windows.Forms.Form(); ... public
		/// Main_class() { Main.Disposed += ...; } ...code... } }, compiled as assembly Main. The
		/// XML namespace must therefore be a CLR namespace.
		/// </summary>
		private void CreateAssembly()
		{
			// --- already done
			if ( xamlElement == null || Assembly != null )
			{
				return;
			}

			Trace.WriteLine("XamlControlFactory.CreateAssembly: (E)");


			try
			{
				// --- creaste class definition
				string header = tagNamespace + xamlElement.Namespace 
					+ System.Environment.NewLine
					+ " {"
					+ System.Environment.NewLine;

				header += tagClass + xamlElement.Name + "_class"
					+ System.Environment.NewLine
					+ " {"
					+ System.Environment.NewLine;

				string footer = System.Environment.NewLine + "}" + System.Environment.NewLine + "}";
				string source = "";
				GetDeclarations( xamlElement, ref source );
				source += System.Environment.NewLine + "\tpublic " + xamlElement.Name + "_class()" 
					+ System.Environment.NewLine + "\t{" 
					+ System.Environment.NewLine;
				source += "\t\t" + xamlElement.Name + ".Disposed += new System.EventHandler(Root_Disposed);" + System.Environment.NewLine;
				source += "\t}" + System.Environment.NewLine;
				source += "\tprivate void Root_Disposed(object sender, System.EventArgs e){}";

				GetSources( xamlElement, ref source );

				source = header + source + footer;

				ArrayList references	= new ArrayList();
				// Windows Forms plus the Reference entries of Code sections, which XamlElement
				// pools on the root element.
				references.Add("System.Windows.Forms.dll");

				// --- add local references
				foreach ( string refererence in xamlElement.References )
				{
					references.Add( refererence );
				}

				// --- compile code
				assembly = AssemblyFactory.CreateAssembly( source, "cs" , references, "", xamlElement.Name );
				if ( assembly != null )
				{
					// Constructing the class runs every field initializer, so all controls of the
					// tree exist from here on; the name must match the header built above.
					rootInstance = assembly.CreateInstance( xamlElement.Namespace + "." + xamlElement.Name + "_class" );
				}
				else
				{
					Trace.WriteLine("XamlControlFactory.CreateAssembly: assembly creation failed");
				}
			}
			catch ( Exception  e )
			{
				Trace.WriteLine("XamlControlFactory.CreateAssembly: EXCEPTION: " + e.Message );
			}
			
			Trace.WriteLine("XamlControlFactory.CreateAssembly: (L)");
		}

		private void GetDeclarations( XamlElement xamlElement, ref string source )
		{
			// Code never returns null, so a field is declared for every element of the tree, typed
			// by its qualified name and named by its Name.
			if ( xamlElement.Code == null ) 
			{
				return;
			}

			source += "\tpublic " + xamlElement.QualifiedName + " " + xamlElement.Name + " = new " + xamlElement.QualifiedName + "();" + System.Environment.NewLine;

			// --- child elements
			XamlElement [] childXamlElements	= xamlElement.Elements;

			foreach ( XamlElement childXamlElement in childXamlElements )
			{
				GetDeclarations( childXamlElement, ref source );
			}
		}

		private void GetSources( XamlElement xamlElement, ref string source )
		{
			// All code blocks are joined into one class, so their members share one scope and must
			// not clash by name.
			if ( xamlElement.Code != null && xamlElement.Code != "" )
			{
				// --- add code to source
				source += System.Environment.NewLine + xamlElement.Code;
			}

			// --- child elements
			XamlElement [] childXamlElements	= xamlElement.Elements;

			foreach ( XamlElement childXamlElement in childXamlElements )
			{
				GetSources( childXamlElement, ref source );
			}
		}

		private Control GetControlFromAssembly( string controlName )
		{
            if(RootInstance == null) return null;

            Control control = null;

            try
            {
                // A missing field leaves fieldInfo null, GetValue throws, and null is returned
                // after tracing.
                FieldInfo fieldInfo = RootInstance.GetType().GetField(controlName, BindingFlags.Instance | BindingFlags.Public);
                control = fieldInfo.GetValue(RootInstance) as Control;
            }
            catch(Exception e)
            {
                Trace.WriteLine("GetControlFromAssembly: EXCEPTION: " + e.Message);
            }

            return control;
		}

		/// <summary>
		/// For each public property: the type's default property takes the element's text;
		/// otherwise an attribute or style value is used; otherwise a DefaultValueAttribute value
		/// is passed through its string form. The default property is set even when there is no
		/// text, so the text beats a same-named attribute. Each SetProperty catches its own
		/// failure.
		/// </summary>
		private void SetProperties( Control control, XamlElement xamlElement )
		{
			try
			{
				// --- get control type
				Type controlType = control.GetType();

				// --- get properties, functions and events of that type
				PropertyInfo[]	xamlElementPropertyInfo	= controlType.GetProperties();

				// --- if control has DefaultProperty set it to DefaultValue
				AttributeCollection defaultControlAttributes = TypeDescriptor.GetAttributes(control);
				DefaultPropertyAttribute defaultProperty =
					(DefaultPropertyAttribute) defaultControlAttributes[typeof(DefaultPropertyAttribute)];

				foreach ( PropertyInfo property in xamlElementPropertyInfo )
				{
					if (defaultProperty != null && property.Name == defaultProperty.Name)
						SetProperty( control, property, xamlElement.DefaultValue );
					else if ( xamlElement[ property.Name] != null )
					{
						SetProperty( control, property, xamlElement[ property.Name] );
					}
					else
					{
						// .. given from attribute of the control type
						AttributeCollection attributeCollection = TypeDescriptor.GetProperties(control)[property.Name]?.Attributes;
						if (attributeCollection != null)
						{
							DefaultValueAttribute defaultValueAttribute = 
								(DefaultValueAttribute) attributeCollection[typeof(DefaultValueAttribute)];
							if ( defaultValueAttribute != null && defaultValueAttribute.Value != null )
							{
								SetProperty( control, property, defaultValueAttribute.Value.ToString() );
							}
						}
					}
				}
			}
			catch ( Exception  e )
			{
				Trace.WriteLine("XamlControlFactory.SetProperties: EXCEPTION: " + e.Message );
			}
		}

		private void SetEventHandler( Control control, XamlElement xamlElement )
		{
			try
			{
				// --- get control type
				Type controlType = control.GetType();

				// --- get events of that type
				EventInfo[]		eventInfo	= controlType.GetEvents();

				// --- for all events, set event handler
				foreach ( EventInfo ev in eventInfo )
				{
					if ( xamlElement[ ev.Name ] != null )
					{
						SetEventHandler( control, ev, xamlElement[ ev.Name ] );
					}
				}
			}
			catch ( Exception  e )
			{
				Trace.WriteLine("SetEventHandler: EXCEPTION: " + e.Message );
			}
		}

  		private void SetEventHandler( object obj, EventInfo eventToSet, string eventHandlerName )
		{
			try
			{
				// Binds a named instance method of the generated class: Click="OnOk" needs a
				// method OnOk in a Code section with the event's signature. A mismatch is traced
				// and the event stays unbound.
				Delegate eventHandler = Delegate.CreateDelegate( eventToSet.EventHandlerType, RootInstance, eventHandlerName );
				eventToSet.AddEventHandler( obj, eventHandler );
			}
			catch ( Exception  e )
			{
				Trace.WriteLine("SetEventHandler: EXCEPTION: " + e.Message );
			}
		}

        private Assembly Assembly
        {
            get
            {
                if(assembly != null) return assembly;
                if(parent != null) return parent.Assembly;
                return null;
            }
        }

        private object RootInstance
        {
            get
            {
                if(rootInstance != null) return rootInstance;
                if(parent != null) return parent.RootInstance;
                return null;
            }
        }

        #endregion
    } // ~XamlControlFactory
}
