using System;
using System.Windows.Forms;
using System.ComponentModel;	// --- TypeConverter
using System.Drawing;			// --- Color
using System.Xml;
using System.Reflection;		// refection and running
using System.IO;


namespace Siemens.Windows.Serialization
{
	/// <summary>
	/// Deserializes the content of target assembly either from an XAML file, the assembly 
	/// itself or any .NET stream.
	/// </summary>
	public sealed class XamlSerializer
	{
		private XamlSerializer()
		{
		}

		#region Static methods

		/// <summary>
		/// Deserialize an GUI content from same naming XAML file.
		/// </summary>
		/// <returns>GUI content typed as control.</returns>
		public static Control Deserialze()
		{
			// GetCallingAssembly yields the caller's assembly, so the XAML is looked up beside it.
			return Deserialze(System.Reflection.Assembly.GetCallingAssembly());
		}

		/// <summary>
		/// Deserialize an GUI content from the specified XAML file.
		/// </summary>
		/// <param name="xamlFileName">Path and name of the XAML file.</param>
		/// <returns>GUI content typed as control.</returns>
		public static Control Deserialze(string xamlFileName)
		{
			try
			{
				// --- read file 

				// --- create stream
				FileStream stream = new FileStream( xamlFileName, FileMode.Open);

				// --- got stream ?
				if ( stream != null )
				{
					string currentDirectory = System.Environment.CurrentDirectory;
					// Relative values such as image paths resolve against the XAML file's folder.
					// The change is process-wide.
					System.Environment.CurrentDirectory = Path.GetDirectoryName(Path.GetFullPath(xamlFileName));

					// --- deserialize stream
					Control ret = XamlSerializer.Deserialze( stream );

					// --- close stream
					stream.Close();
	
					System.Environment.CurrentDirectory = currentDirectory;

					// --- done
					return ret;
				}
			}
			catch ( Exception e )
			{
				Trace.WriteLine("XamlSerializer.Deserialze(): exception: " + e.Message  );
			}

			return null;
		}

		/// <summary>
		/// Deserialize an GUI content from the XAML file that lies beside
		/// the specified assembly and carries its name.
		/// </summary>
		/// <returns>GUI content typed as control.</returns>
		public static Control Deserialze(System.Reflection.Assembly assembly)
		{
			try
			{
                // "bin\Tool.dll" gives "bin\Tool.xaml".
                string xamlFileName = Path.Combine(Path.GetDirectoryName(assembly.Location), Path.GetFileNameWithoutExtension(assembly.Location) + ".xaml");
				return Deserialze(xamlFileName);
			}
			catch ( Exception e )
			{
				Trace.WriteLine("XamlSerializer.Deserialze(): exception: " + e.Message  );
			}

            return null;
		}

		/// <summary>
		/// Deserialize an GUI content from the specified stream.
		/// </summary>
		/// <param name="stream">Stream type XAML content.</param>
		/// <returns>GUI content typed as control.</returns>
		public static Control Deserialze( System.IO.Stream stream )
		{
			Control ret = null;
			XmlDocument xmlDocument = new XmlDocument();

			Trace.WriteLine("XamlSerializer.Deserialze(): (E)");

			// --- create reader for content type XAML
			try
			{		
				// --- create reader to stream
				XmlTextReader reader = new XmlTextReader(stream);
				// A document with a DTD fails to load and is traced. Nothing external is fetched.
				reader.DtdProcessing = DtdProcessing.Prohibit;
				reader.XmlResolver = null;

				// --- load into xml dom
				xmlDocument.Load( reader );

				// Root factory; it compiles the generated code for the whole document.
				XamlControlFactory xcf	= new XamlControlFactory( xmlDocument.DocumentElement );
				ret = xcf.CreateObject() as Control;
			}
			catch ( Exception  e )
			{
				Trace.WriteLine("XamlSerializer.Deserialze() EXCEPTION: " + e.Message );
			}

			Trace.WriteLine("XamlSerializer.Deserialze(): (L)");

			return ret;
		}

		#endregion
	}
}
