/*
 * Compiles C# or Visual Basic source text into an in-memory library assembly with the CodeDom
 * compilers, and offers reflection helpers to load assemblies and find methods. Source comes as
 * one string, one file, or several files compiled in one batch. The file-based overloads read the
 * text, take the language from the extension and the assembly name from the file name. Every
 * compile path gets its compiler from GetCompiler. Failures are traced and reported as a null
 * result instead of being thrown.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Security.Policy;

namespace Siemens.Windows.Serialization
{

	internal class AssemblyFactory
	{
		#region static methods

		/// <summary>
		/// Compiles one source string and returns null if the compiler reports any error or
		/// anything throws. The process-wide current directory is switched for the compile, so
		/// other threads see the changed directory meanwhile.
		/// </summary>
		public static Assembly CreateAssembly( string source, string language, ArrayList references, string compilerOptions, string assemblyName )
		{
			if ( Diagnostics.Trace.Active )
			{
				Trace.WriteLine("AssemblyFactory.CreateAssembly: (E)");
			}

			Assembly generatedAssembly = null;

			string currentWorkingDirectory = System.Environment.CurrentDirectory;

			try
			{
				// GetCallingAssembly is called from here, so it yields the assembly holding this
				// class, and relative file paths during compilation are taken from that assembly's
				// folder.
				System.Environment.CurrentDirectory = Path.GetDirectoryName(AssemblyFactory.GetCallingAssembly().Location);

				ICodeCompiler compiler = GetCompiler(language);

				CompilerParameters options = new CompilerParameters();
				options.CompilerOptions						= "/target:library " + compilerOptions;
				options.GenerateExecutable					= false;
				options.GenerateInMemory					= true;
				options.IncludeDebugInformation				= false;
				options.OutputAssembly						= assemblyName;
				// mscorlib and System go in first, so the Contains check below skips them if they
				// appear again in references.
				options.ReferencedAssemblies.Add("mscorlib.dll");
				options.ReferencedAssemblies.Add("System.dll");
	
				if ( references != null && references.Count > 0 )
				{
					foreach ( string referenceFilename in references )
					{
						// --- add reference if not already there
						if ( !options.ReferencedAssemblies.Contains( referenceFilename ) )
						{
							if ( Diagnostics.Trace.Active )
							{
								Trace.WriteLine("AssemblyFactory.CreateAssembly: add reference <" + referenceFilename + ">" );
							}
							options.ReferencedAssemblies.Add( referenceFilename );
						}
					}
				}
	
				CompilerResults cr = compiler.CompileAssemblyFromSource(options, source);

				// Numbering starts at 1 and advances only while tracing is active, because the
				// increment sits inside the trace call.
				int i = 1;
				if (cr.Errors.Count > 0 ) 
				{
					// --- Display compilation errors.
					foreach ( CompilerError ce in cr.Errors )
					{
						// --- trace error message
						if ( Diagnostics.Trace.Active )
						{
							Trace.WriteLine( "AssemblyFactory.CreateAssembly: compiler error #" + (i++).ToString() + " :" + ce.ErrorText );
						}
					}
				}
				else 
				{ 
					generatedAssembly = cr.CompiledAssembly;
					Trace.WriteLine("AssemblyFactory.CreateAssembly: - generatedAssembly = " + generatedAssembly.ToString() );
				}
			}
			catch ( Exception  e )
			{
				if ( Diagnostics.Trace.Active )
				{
					Trace.WriteLine("CreateAssembly: Exception: " + e.Message);
				}
			}

			// This runs after the catch too, since every exception is swallowed above, so the
			// saved directory is restored on success and on failure.
			System.Environment.CurrentDirectory =  currentWorkingDirectory;

			if ( Diagnostics.Trace.Active )
			{
				Trace.WriteLine("AssemblyFactory.CreateAssembly: (L)");
			}

			return generatedAssembly;
		}

		public static Assembly CreateAssembly( string filename )
		{
			return CreateAssembly( filename, new ArrayList() );
		}
		
		/// <summary>
		/// For Form1.cs the language is ".cs", whose dot GetCompiler strips, and the assembly name
		/// is Form1; an unreadable file or a failed compile gives null.
		/// </summary>
		public static Assembly CreateAssembly( string filename, ArrayList references )
		{
			Assembly generatedAssembly = null;
			
			try
			{
				TextReader tr	= new StreamReader( filename );
				string source = tr.ReadToEnd();

				// --- Get language
				string language = Path.GetExtension(filename);
				string assemblyName = Path.GetFileNameWithoutExtension(filename);

				tr.Close();
			
				generatedAssembly = CreateAssembly( source, language, references, "", assemblyName );
			}
			catch ( Exception  e )
			{
				if ( Diagnostics.Trace.Active )
				{
					Trace.WriteLine("CreateAssembly: Exception: " + e.Message);
				}
			}

			return generatedAssembly;
		}

		/// <summary>
		/// All files must share the first file's extension, and the first mismatch returns null at
		/// once. The first file names the assembly, so A.cs plus B.cs gives A. An empty list leaves
		/// language null, the compiler lookup then throws inside the batch overload, and null comes
		/// back.
		/// </summary>
		public Assembly CreateAssembly( ArrayList filenames )
		{
			// define the output assembly name
			string language			= null;
			string assemblyName		= null;
			ArrayList sources		= new ArrayList();

			try
			{
				// --- read all sources
				foreach ( string filename in filenames )
				{
					// --- Get language
					string currentLanguage = Path.GetExtension(filename);

					if ( language == null )
					{
						language = currentLanguage;
					}
					else
					{
						// --- check if languages are the same
						if ( language != currentLanguage )
						{
							// --- no, something wrong
							return null;
						}
					}

					if ( assemblyName == null )
					{
						assemblyName = Path.GetFileNameWithoutExtension(filename);
					}

					TextReader tr = new StreamReader( filename );
					string source = tr.ReadToEnd();

					tr.Close();
					sources.Add(source);
				}

				return CreateAssembly( (string[])sources.ToArray( typeof(string) ), language, new ArrayList(), "", assemblyName );
			}
			catch ( Exception  e )
			{
				if ( Diagnostics.Trace.Active )
				{
					Trace.WriteLine("CreateAssembly: Exception: " + e.Message);
				}
			}

			return null;
		}
		
		/// <summary>
		/// Compiles several sources in one batch with /optimize. Besides the given references, it
		/// adds the entry assembly (this library when there is none) and each assembly that one
		/// references. These are appended to the caller's list, so the call changes that list.
		/// </summary>
		public Assembly CreateAssembly( string[] sources, string language, ArrayList references, string compilerOptions, string assemblyName )
		{
			Assembly generatedAssembly = null;

			if ( Diagnostics.Trace.Active )
			{
				Trace.WriteLine("AssemblyFactory.CreateAssembly: (E)");
			}

			try
			{
				ICodeCompiler compiler = GetCompiler(language);

				CompilerParameters options = new CompilerParameters();
				options.CompilerOptions					= "/target:library /optimize " + compilerOptions;
				options.GenerateExecutable				= false;
				options.GenerateInMemory				= true;
				options.IncludeDebugInformation			= false;
				options.OutputAssembly					= assemblyName;
				options.ReferencedAssemblies.Add("mscorlib.dll");
				options.ReferencedAssemblies.Add("System.dll");

				// --- Setup standard references

				if ( references == null )
				{
					references = new ArrayList();
				}

				Assembly entry = System.Reflection.Assembly.GetEntryAssembly();
				if ( entry == null )
				{
					entry = System.Reflection.Assembly.GetExecutingAssembly();
				}

				if ( entry != null )
				{
					references.Add(entry.Location);

					AssemblyName [] assemblyNames = entry.GetReferencedAssemblies();
					foreach ( AssemblyName tmp in assemblyNames )
					{
						string fullName = tmp.FullName;
						// Keeps the part of the full name before its first comma, so "System.Xml,
						// Version=..., Culture=neutral" becomes "System.Xml.dll".
						fullName = fullName.Substring(0, fullName.IndexOf(',')) + ".dll";
						references.Add(fullName);
					}
				}

				// --- Add references

				if ( references != null && references.Count > 0 )
				{
					foreach ( string reference in references )
					{
						// Skips duplicates, including repeats of the standard entries added above,
						// so each file is passed once.
						if ( false == options.ReferencedAssemblies.Contains( reference ) )
						{
							options.ReferencedAssemblies.Add( reference );
						}
					}
				}

				// --- Compile

				System.CodeDom.Compiler.CompilerResults results = compiler.CompileAssemblyFromSourceBatch(options, sources);

				if (results.Errors.Count > 0 ) 
				{
					// --- Display compilation errors.
					if ( Diagnostics.Trace.Active )
					{
						Trace.WriteLine("AssemblyFactory.CreateAssembly: Compiler errors:" );
					}
				
					foreach ( CompilerError ce in results.Errors )
					{
						if ( Diagnostics.Trace.Active )
						{
							Trace.WriteLine("\t"+ ce.ErrorText );
						}
					}

				} else { 
					generatedAssembly = results.CompiledAssembly;

					if ( Diagnostics.Trace.Active )
					{
						Trace.WriteLine("AssemblyFactory.CreateAssembly: - generatedAssembly = " + generatedAssembly.ToString() );
					}
				}
			}
			catch ( Exception  e )
			{
				if ( Diagnostics.Trace.Active )
				{
					Trace.WriteLine("CreateAssembly: Exception: " + e.Message);
				}
			}

			return generatedAssembly;
		}
		
		/// <summary>
		/// The argument is used unchanged as the assembly name, which works only where namespace
		/// and assembly name match; Load failures reach the caller.
		/// </summary>
		public static Assembly GetAssembly( string nameSpaceName )
		{
			return Assembly.Load( nameSpaceName );
		}
		
		/// <summary>
		/// Takes the first type, across the loaded modules, that has a public method of that name.
		/// GetMethod throws when the name is overloaded; that failure is traced and gives null, and
		/// so does finding no match.
		/// </summary>
		public static MethodInfo InstantiateMethod( string methodName, Assembly assembly )
		{
			try
			{
				Type typeFound = null;

				foreach ( Module module in assembly.GetLoadedModules() )
				{
					foreach ( Type type in module.GetTypes() )
					{
						MethodInfo mi = type.GetMethod( methodName );
						if ( mi != null )
						{
							typeFound = type;
							break;
						}
					}
					if ( typeFound != null )
						break;
				}

				// --- found type with method ?
				if ( typeFound != null )
				{
					return InstantiateMethod( typeFound, methodName );
				}
			}
			catch ( Exception  e )
			{
				if ( Diagnostics.Trace.Active )
				{
					Trace.WriteLine("InstantiateMethod: EXCEPTION: " + e.Message );
				}
			}
			return null;
		}
			
		/// <summary>
		/// Creates an instance with the parameterless constructor only to read its runtime type.
		/// The instance is not returned, so callers must supply their own target when invoking the
		/// MethodInfo.
		/// </summary>
		public static MethodInfo InstantiateMethod( Type type, string methodName )
		{
			try
			{
				if ( type != null )
				{
					object o = Activator.CreateInstance( type );
					if ( o != null )
					{
						return o.GetType().GetMethod( methodName );
					}
				}
			}
			catch ( Exception exception )
			{
				Diagnostics.Failure.DoException( exception );
			}
			return null;
		}
			

		#endregion

		#region Private methods

		/// <summary>
		/// Accepts "C#" exactly, or "cs"/"vb" in any case, with or without a leading dot, so file
		/// extensions work directly. Any other value leaves provider null, CreateCompiler then
		/// throws, and the CreateAssembly overloads turn that into null.
		/// </summary>
		private static ICodeCompiler GetCompiler(string language)
		{
			// create compiler
			CodeDomProvider provider = null;

			// --- file extensions come with a leading dot
			language = language.TrimStart('.');

			// --- Srt language for parsing
			if ( language == "C#" || language.ToUpper() == "CS" )
			{
				provider = new Microsoft.CSharp.CSharpCodeProvider();
			}
			else if ( language.ToUpper() == "VB" )
			{
				provider = new Microsoft.VisualBasic.VBCodeProvider();
			}

			return provider.CreateCompiler();
		}

		private static Evidence GetEvidence( string fileName )
		{
		    System.Security.Policy.Evidence	evidence		= new System.Security.Policy.Evidence(); 
		    evidence.AddHost( Zone.CreateFromUrl( Path.Combine( Environment.CurrentDirectory, fileName ) ) );    

			return evidence;
		}

		/// <summary>
		/// Returns the assembly of the method that called this helper; called from CreateAssembly,
		/// that is the assembly holding AssemblyFactory.
		/// </summary>
		public static Assembly GetCallingAssembly()
		{
			Assembly callingAssembly = Assembly.GetCallingAssembly();

			return  callingAssembly;
		}

		#endregion
	}
}
