using Siemens.Runtime;

namespace Siemens.OptiClient.Plugins
{
  using System;
  using System.Collections.Generic;
  using System.IO;
  using System.Reflection;
  using System.Collections.Specialized;
  using System.Drawing;
  using System.ComponentModel;
  using Siemens.Diagnostics;
  using Siemens.OptiClient.Serialization;
  using Siemens.OptiClient.Plugins.Dependencies;
  using Siemens.Runtime.Serialization;
  using Siemens.OptiClient.Common;

  /// <summary>
  /// Represents a type of a plugin.
  /// A plugin is a class that inherits from Siemens.OptiClient.Plugins.Plugin. All its instances are embedded in
  /// the OptiClient.
  /// At design time - to install a plugin, all we need is its assembly file name. The PluginType class takes this
  /// information in GetTypesFromFile(path) and creates an array of PluginType items. The PluginExplorer
  /// uses these PluginTypes that represent a list of available plugins in the Assembly-File to display this list,
  /// load the plugin etc.
  /// </summary>
  /// 
  public class PluginType
  {
    #region TextResources
    /// <summary>
    /// Format slots: {0} receives the assembly path; only the last text also uses {1}, the full
    /// type name.
    /// </summary>
    private static readonly string l_sFileNotFound = Lng.GetString("PluginType", "msgboxFileNotFound", "Die Datei '{0}' konnte nicht gefunden werden.");
    private static readonly string l_sInvalidFileFormat = Lng.GetString("PluginType", "msgboxFileFrmatWrong", "Die Datei '{0}' hat ein ungültiges Format.");
    private static readonly string l_sSecurityReasons = Lng.GetString("PluginType", "msgboxSecurityReasons", "Aufgrund von Sicherheitsbestimmungen kann die Datei '{0}' nicht geladen werden.");
    private static readonly string l_sCannotLoadPluginType = Lng.GetString("PluginType", "msgboxCannotLoadPluginType", "Das Modul '{1}' konnte nicht aus der Datei '{0}' geladen werden.");
    #endregion

    /// <summary>
    /// The Type of the plugin. This is a representation of a .Net class.
    /// </summary>
    private Type m_type;

    /// <summary>
    /// Stays null unless the type carries exactly one PluginDescriptionAttribute.
    /// DescriptionAttribute and ReloadImage read this field.
    /// </summary>
    private PluginDescriptionAttribute m_description;

    /// <summary>
    /// The Name of the plugin - usually the TYPE name.
    /// </summary>
    private string m_sName;

    /// <summary>
    /// The text of the plugin which is displayed to the user.
    /// </summary>
    private string m_sText;

    /// <summary>
    /// Image which is displayed to the user.
    /// </summary>
    private Image m_image;

    /// <summary>
    /// The help context id of the plugin.
    /// </summary>
    private int m_iPluginHelpContectId;

    /// <summary>
    /// The help context id of the options of the plugin.
    /// </summary>
    private int m_iOptionsHelpContectId;

    /// <summary>
    /// A flag whether the plugin should be loaded by default.
    /// </summary>
    private bool m_bIsDefaultLoaded = false;

    /// <summary>
    /// The priority of the plugin.
    /// </summary>
    private int m_iPriority;

    /// <summary>
    /// A collection with the ids of all indications of the plugin.
    /// </summary>
    private StringCollection m_stringcollectionIndications = new StringCollection();
    
    /// <summary>
    /// A collection with the ids of all requirements (dependencies) of the plugin.
    /// </summary>
    private StringCollection m_stringcollectionRequirements = new StringCollection();
    
    /// <summary>
    /// A collection with the ids of all exclusions of the plugin.
    /// </summary>
    private StringCollection m_stringcollectionExclusions = new StringCollection();

    /// <summary>
    /// The passed attribute supplies the displayed values. The type's own attributes are read again
    /// for m_description and the dependency lists.
    /// </summary>
    protected PluginType(PluginDescriptionAttribute pluginDescriptionAttribute, Type type)
    {
      m_type                   = type;
      m_sName                  = pluginDescriptionAttribute.Name;
      m_sText                  = pluginDescriptionAttribute.Description;
      m_image                  = pluginDescriptionAttribute.Image;
      m_iPluginHelpContectId   = pluginDescriptionAttribute.PluginHelpContextId;
      m_iOptionsHelpContectId  = pluginDescriptionAttribute.OptionsHelpContextId;
      m_iPriority              = pluginDescriptionAttribute.Priority;

      // read the Description
      object[] attributes = type.GetCustomAttributes(typeof(PluginDescriptionAttribute), false) as PluginDescriptionAttribute[];

      // GetCustomAttributes with an attribute type returns an array of that type, so the cast
      // holds. Zero or several attributes are only reported and leave m_description null.
      if (attributes == null || attributes.Length != 1)
      {
        Failure.DoDevelopmentRequest("the class '"+type.Name+"' needs an plugin-description-attribute", "");
      }
      else
      {
        this.m_description = (PluginDescriptionAttribute)attributes[0];
      }

      // Attributes derived from Dependency (Indication, Exclusion, Requirement) are included. A type
      // without any gives an empty array, and the loop does nothing.
      Dependency[] dependencyAttributes = type.GetCustomAttributes(typeof(Dependency), false) as Dependency[];
      foreach(Dependency pluginDependencyAttribute in dependencyAttributes)
      {
        // Each id is stored once per list; a repeated Indication or Exclusion id is skipped.
        if (pluginDependencyAttribute is Indication && !this.m_stringcollectionIndications.Contains(pluginDependencyAttribute.Id))
        {
          this.m_stringcollectionIndications.Add(pluginDependencyAttribute.Id);
          continue;
        }
        if (pluginDependencyAttribute is Exclusion && !this.m_stringcollectionExclusions.Contains(pluginDependencyAttribute.Id))
        {
          this.m_stringcollectionExclusions.Add(pluginDependencyAttribute.Id);
          continue;
        }
        if (pluginDependencyAttribute is Requirement && !this.m_stringcollectionRequirements.Contains(pluginDependencyAttribute.Id))
        {
          this.m_stringcollectionRequirements.Add(pluginDependencyAttribute.Id);
        }
      }
    }

    /// <summary>
    /// These return the live collections, so changes made by callers alter this PluginType.
    /// </summary>
    internal StringCollection Indications
    { 
      get 
      {
        return this.m_stringcollectionIndications;
      }
    }
    internal StringCollection Requirements
    { 
      get 
      {
        return this.m_stringcollectionRequirements;
      }
    }
    internal StringCollection Exclusions
    { 
      get 
      {
        return this.m_stringcollectionExclusions;
      }
    }

    /// <summary>
    /// Null when the type does not carry exactly one PluginDescriptionAttribute.
    /// </summary>
    internal PluginDescriptionAttribute DescriptionAttribute { get => m_description;}

    /// <summary>
    /// The type of the plugin.
    /// </summary>
    public Type Type
    {
      get
      {
        return m_type;
      }
    }

    /// <summary>
    /// The full name of the type.
    /// </summary>
    public string FullTypeName
    {
      get
      {
        return m_type.FullName;
      }
    }

    // file-name of plugin
    public string AssemblyFile
    {
      get
      {
        // Location of the loaded assembly, made absolute.
        return Path.GetFullPath(m_type.Assembly.Location);
      }
    }

    public string Name
    {
      get
      {
        return m_sName;
      }
    }

    public string Text
    {
      get
      {
        return m_sText;
      }
    }

    public Image Image
    {
      get
      {
        return this.m_image;
      }
    }

    public int PluginHelpContextId
    {
      get
      {
        return m_iPluginHelpContectId;
      }
    }

    public int OptionsHelpContextId
    {
      get
      {
        return m_iOptionsHelpContectId;
      }
    }

    public bool IsDefaultLoaded
    {
      get
      {
        return m_bIsDefaultLoaded;
      }
      // Defaults to false; only code in this assembly can set it.
      internal set
      {
        m_bIsDefaultLoaded = value;
      }
    }

    /// <summary>
    /// The initial value comes from the description attribute; derived plugin types may override
    /// it.
    /// </summary>
    public virtual int Priority
    {
      get
      {
        return m_iPriority;
      }
    }

    /// <summary>
    /// Returns all single plugin types inside an assembly.
    /// </summary>
    /// <param name="sAssemblyFileName">The assembly file to search in.</param>
    /// <param name="typeToSearch">The type the classes of a new plugin should derived from.</param>
    /// <returns>
    ///   An array of PluginType items. If we get 2 plugin-classes inside the assembly file, there will be 2 elements in the array.
    /// </returns>
    /// <exception cref="System.BadImageFormatException"></exception>
    public static PluginType[] GetTypesFromFile(string sAssemblyFileName, Type typeToSearch)
    {
      if (Siemens.Diagnostics.Trace.Active)
        Trace.WriteLine("GetTypesFromFile: '"+sAssemblyFileName+"', TypeToSearch: "+typeToSearch.ToString());

      // make sure a rooted path is used (relative path causes System.BadImageFormatException)
      try
      {
        // A relative name loses its folder part and is resolved against the application folder.
        // For example, "plugins\Foo.dll" becomes AppPath\Foo.dll. An invalid name is left
        // unchanged.
        if (!Path.IsPathRooted(sAssemblyFileName))
        {
          sAssemblyFileName = Path.Combine(Siemens.Runtime.Application.AppPath, Path.GetFileName(sAssemblyFileName));
          if (Siemens.Diagnostics.Trace.Active)
          {
            Trace.WriteLine("GetTypesFromFile: Path was not rooted new Filename: '"+sAssemblyFileName+"'");
          }
        }
      }
      catch
      {
        // sometimes the file-name is not valid (Path.IsPathRooted causes ArgumentException)
      }

      // The reflection-only check runs first. A file without a concrete Plugin subclass is
      // therefore never loaded for execution and gives an empty array.
      if (!PluginType.IsPlugin(sAssemblyFileName))
        return new PluginType[0];
      
      // load the assembly
      Assembly assembly = null;
      // A missing file or a non-.NET file gives an empty array. Any other load error is traced and
      // rethrown.
      try
      {
        assembly = Assembly.LoadFrom(sAssemblyFileName);
      }
      catch(System.IO.FileNotFoundException eex)
      {
        if (Siemens.Diagnostics.Trace.Active)
          Trace.WriteLine("Error while loading assembly '"+sAssemblyFileName+"' - "+eex.Message);
        return new PluginType[0];
      }
      catch(BadImageFormatException imf)
      {
        if (Siemens.Diagnostics.Trace.Active)
          Trace.WriteLine("Error while loading assembly '"+sAssemblyFileName+"' - This is not a .NET-assembly (BadImageFormatException) - "+imf.Message);
        return new PluginType[0];
      }
      catch(Exception exx)
      {
        if (Siemens.Diagnostics.Trace.Active)
          Trace.WriteLine("Error while loading assembly '" + sAssemblyFileName + "'Exception: " + exx.Message);

        throw exx;
      }
      
      // get the class that stands for the plugin
      System.Collections.Generic.List<Type> foundTypes = null;
      
      // load available plugins (e.g. all classes, which inherit 
      //                         from Siemens.OptiClient.Plugins.Plugin
      //                         inside the given assembly )
      if (assembly != null)
      {
        try
        {
          foundTypes = new System.Collections.Generic.List<Type>();
          // IsSubclassOf excludes typeToSearch itself, and abstract classes are skipped, so only
          // creatable classes are kept.
          foreach (Type type in assembly.GetTypes())
          {
            if (type.IsSubclassOf(typeToSearch))
            {
              if (type.IsAbstract == false) 
              {
                if (Siemens.Diagnostics.Trace.Active)
                {
                  Trace.WriteLine("Type '"+type.FullName+"' was found");
                }
                foundTypes.Add(type);
              }
            }
          }
          
        }
        // workaround:
        // this exception is some usefull as we can't see 
        // the skipped plugins in the plugin manager
        catch (System.Reflection.ReflectionTypeLoadException exFullLoad)
        {
          // Each loader exception is reported before rethrowing, so one unloadable type makes the
          // whole file fail.
          Trace.WriteLine("Error while loading assembly '"+sAssemblyFileName+"'ReflectionTypeLoadException: "+exFullLoad.Message);
          foreach (Exception ex in exFullLoad.LoaderExceptions)
            Failure.DoDevelopmentRequest(ex);
          throw exFullLoad;
        }
        catch
        {
          throw;
        }
      }
      
      if (null != foundTypes)
      {
        // create plugins from types
        System.Collections.Generic.List<PluginType> foundPlugins = new System.Collections.Generic.List<PluginType>();
        foreach (Type type in foundTypes)
        {
          // A type that throws or yields null is skipped; the remaining types are still returned.
          try
          {
            PluginType pluginType = PluginType.FromType(type);
            if (pluginType != null)
            {
              foundPlugins.Add(pluginType);
            }
          }
          catch (Exception ex)
          {
            Siemens.Diagnostics.Failure.DoException(ex, "Error while creating an instance of plugin type '"+type.FullName+"'");
            continue;
          }
        }
              
        return foundPlugins.ToArray();
      }
      else
      {
        return new PluginType[0];
      }
    }


    /// <summary>
    /// Reloads the imag from the embedded plugin descriptor.
    /// </summary>
    /// <returns>The reloaded image. If there is not image, 'null' will be returned.</returns>
    public Image ReloadImage()
    {
      // Replaces the cached image, so Image returns the reloaded one afterwards.
      this.m_image = this.m_description.ReloadImage();
      return this.m_image;
    }

    /// <summary>
    /// Check if an assembly is an OptiClient plugin.
    /// </summary>
    /// <remarks>
    /// ReflectionOnlyLoad can only called once-per-assemblyFile
    /// during the whole lifecylce of the app-domain.
    /// </remarks>
    /// <returns>
    /// True, if it is a plugin-assembly.
    /// </returns>
    /// <param name='assemblyFile'>
    /// File name of the assembly - if it is no full-path,
    /// we try to find the assembly in the 'main-folder' of
    /// OptiClient.
    /// </param>
    public static bool IsPlugin(string assemblyFile)
    {
      // A null or empty name is never a plugin.
      if (string.IsNullOrEmpty(assemblyFile))
        return false;
      
      // Null means the file or name could not be loaded in the reflection-only context.
      Assembly loadedAssembly = PluginType.ReflectionOnlyLoadFrom(assemblyFile);

      if (loadedAssembly == null) {
        if (Siemens.Diagnostics.Trace.Active)
          Trace.WriteLine("IsPlugin = false - ["+assemblyFile+"] couldn't loaded");
        return false;
      }
      
      try
      {
        // Types in the reflection-only context are distinct from their runtime counterparts. The
        // Plugin base type must therefore come from that context too; a comparison with
        // typeof(Plugin) would never match.
        Assembly parentAssembly = PluginType.ReflectionOnlyLoadFrom(typeof(Plugin).Assembly.FullName);
        Type parentType = parentAssembly.GetType(typeof(Plugin).FullName);
          
        // GetTypes can throw when types fail to load, and any exception counts as "not a plugin".
        // The first concrete Plugin subclass found gives true.
        foreach (Type type in loadedAssembly.GetTypes())
        {
          if (type.IsSubclassOf(parentType))
          {
            if (type.IsAbstract == false) 
            {
              if (Siemens.Diagnostics.Trace.Active)
              {
                Trace.WriteLine("IsPlugin = true ["+assemblyFile+"]");
              }
              return true;
            }
          }
        }
      }
      catch (Exception ex)
      {
        if (Siemens.Diagnostics.Trace.Active)
        {
          Trace.WriteLine ("IsPlugin = false - ["+assemblyFile+"] "+ex.Message);
        }
        return false;
      }
      if (Siemens.Diagnostics.Trace.Active)
      {
        Trace.WriteLine ("IsPlugin = false - ["+assemblyFile+"] no typeof(Plugin) defined");
      }
      return false;
    }
    
    /// <summary>
    /// Loads into the reflection-only context: an existing file by its path, anything else as an
    /// assembly display name. Referenced assemblies are loaded recursively so their types resolve
    /// during GetTypes. Errors are traced, and the result is then null.
    /// </summary>
    private static Assembly ReflectionOnlyLoadFrom(string assemblyFile)
    {
      
      Assembly loadedAssembly = null;
      System.Collections.Generic.List<string> loadedAssemblies = new System.Collections.Generic.List<string>();
      
      // Snapshot of the assemblies already loaded reflection-only. These are not loaded again,
      // which also ends the recursion on circular references.
      foreach (Assembly ass in AppDomain.CurrentDomain.ReflectionOnlyGetAssemblies())
      {
        loadedAssemblies.Add(ass.FullName);
      }
      
      try
      {
        if (File.Exists(assemblyFile))
          loadedAssembly = Assembly.ReflectionOnlyLoadFrom(assemblyFile);
        else
          loadedAssembly = Assembly.ReflectionOnlyLoad(assemblyFile);
        
        // make sure to load all required assemblies
        // we need this to retrieve the parent-assembly
        // (typeof(Plugin).Assembly.FullName
        foreach (AssemblyName childAssParentName in loadedAssembly.GetReferencedAssemblies())
        {
          // A failed reference load is traced inside the recursive call and does not change the
          // returned assembly.
          if (!loadedAssemblies.Contains(childAssParentName.FullName))
          {
            PluginType.ReflectionOnlyLoadFrom(childAssParentName.FullName);
          }
        }
      }
      catch (BadImageFormatException imf)
      {
        if (Siemens.Diagnostics.Trace.Active)
          Trace.WriteLine("Error while loading assembly '"+assemblyFile+"' - This is not a .NET-assembly (BadImageFormatException) - "+imf.Message);
      }
      catch (Exception exBisher){
        if (Siemens.Diagnostics.Trace.Active)
          Trace.WriteLine("Error while loading assembly '"+assemblyFile+"' :"+exBisher.Message);
      }
      
      return loadedAssembly;
      
    }


    /// <summary>
    /// Returns the type of the plugin inside an assembly.
    /// </summary>
    /// <param name="sAssemblyFileName">The assembly file to search in.</param>
    /// <param name="sFullTypeName">The full name of the class of the plugin.</param>
    /// <returns>
    ///   The found PluginType instance.
    /// </returns>
    /// <exception cref="System.BadImageFormatException"></exception>
    /// <exception cref="PluginException">An error occured while loading the type.</exception>
    public static PluginType GetTypeFromFile(string sAssemblyFileName, string sFullTypeName)
    {
      if (Siemens.Diagnostics.Trace.Active)
        Trace.WriteLine("GetTypeFromFile: '"+sAssemblyFileName+"', FullTypeName: "+sFullTypeName);

      // make sure a rooted path is used (relative path causes System.BadImageFormatException)
      try
      {
        // Same path rooting as in GetTypesFromFile.
        if (!Path.IsPathRooted(sAssemblyFileName))
        {
          sAssemblyFileName = Path.Combine(Siemens.Runtime.Application.AppPath, Path.GetFileName(sAssemblyFileName));
          if (Siemens.Diagnostics.Trace.Active)
          {
            Trace.WriteLine("GetTypesFromFile: Path was not rooted new Filename: '"+sAssemblyFileName+"'");
          }
        }
      }
      catch
      {
        // sometimes the file-name is not valid (Path.IsPathRooted causes ArgumentException)
      }

      // load the assembly
      Assembly assembly = null;
      // Unlike GetTypesFromFile, there is no IsPlugin check and no empty result. Every load
      // failure becomes a PluginException with a localized message.
      try
      {
        if (Siemens.Diagnostics.Trace.Active)
        {
          Trace.WriteLine("GetTypeFromFile, loading assembly '"+sAssemblyFileName+"'");
        }

        assembly = Assembly.LoadFrom(sAssemblyFileName);
      }
      catch(FileNotFoundException fnfex)
      {
        if (Siemens.Diagnostics.Trace.Active)
        {
          Trace.WriteLine("Error loading type '"+sFullTypeName+"' - assembly file '"+sAssemblyFileName+"' not found");
        }
        throw new PluginException(String.Format(l_sFileNotFound, sAssemblyFileName), fnfex);
      }
      catch(BadImageFormatException ex)
      {
        if (Siemens.Diagnostics.Trace.Active)
        {
          Trace.WriteLine("Error loading type '"+sFullTypeName+"' - bad image format in '"+sAssemblyFileName+"'");
        }
        throw new PluginException(String.Format(l_sInvalidFileFormat, sAssemblyFileName), ex);
      }
      catch(System.Security.SecurityException sex)
      {
        if (Siemens.Diagnostics.Trace.Active)
        {
          Trace.WriteLine("Error loading type '"+sFullTypeName+"' - security exception '"+sex.Message+"'");
        }
        throw new PluginException(String.Format(l_sSecurityReasons, sAssemblyFileName), sex);
      }
      catch ( Exception ex )
      {
        if (Siemens.Diagnostics.Trace.Active)
        {
          Trace.WriteLine("Error loading type '"+sFullTypeName+"' - '"+ex.Message+"')");
        }
        throw new PluginException(String.Format(l_sCannotLoadPluginType, sAssemblyFileName, sFullTypeName), ex);
      }

      // GetType with throwOnError true turns a missing class into an exception, wrapped like load
      // errors. The result is null when FromType rejects the type.
      try
      {

        // create an instance of the type
        Type type = assembly.GetType(sFullTypeName, true);

        return PluginType.FromType(type);
      
      }
      catch ( Exception ex )
      {
        throw new PluginException(String.Format(l_sCannotLoadPluginType, sAssemblyFileName, sFullTypeName), ex);
      }
    }


    /// <summary>
    /// Requires exactly one PluginDescriptionAttribute. Failures are reported and give null instead
    /// of throwing.
    /// </summary>
    internal static PluginType FromType(Type type)
    {
      string sAssemblyFileName = Path.GetFullPath(type.Assembly.FullName);
      object[] attributes = type.GetCustomAttributes(typeof(PluginDescriptionAttribute), false) as object[];

      if (attributes.Length != 1)
      {
        Failure.DoFailure("The Description-attribute was not found for plugin type '"+type.FullName+"'");
        return null;
      }

      PluginDescriptionAttribute pluginDescriptionAttribute = attributes[0] as PluginDescriptionAttribute;

      PluginType pluginType = null;
      // Exceptions from the PluginType constructor are reported and turned into null.
      try
      {
        if (Siemens.Diagnostics.Trace.Active)
          Trace.WriteLine("Creating plugin description class - based on the found Text attribute");
        pluginType = new PluginType(pluginDescriptionAttribute, type);
      }
      catch (Exception exDescr)
      {
        Failure.DoException(exDescr, "Error while creating plugin description class for plugin type '"+type.FullName+"'");
        return null;
      }

      return pluginType;
    }


    /// <summary>
    /// Creates a parameter from the plugin type.
    /// </summary>
    /// <param name="serializer">The serializer to use.</param>
    /// <exception cref="System.ApplicationException">If the type of defined as ParameterAttribute of the plugin type is wrong.</exception>
    /// <returns>The new parameter.</returns>
    public Siemens.OptiClient.Serialization.Parameter CreateParameter(ISerializer serializer)
    {
      // Only Plugin subclasses get a parameter object.
      if (!m_type.IsSubclassOf(typeof(Plugin)))
      {
        throw new ApplicationException(String.Format
          ("The type '"+m_type.FullName+"' is not a subclass of '"+typeof(Plugin).FullName+"'"));
      }

      object[] attributes = m_type.GetCustomAttributes(typeof(ParameterAttribute), false);

      // Exactly one ParameterAttribute must name the parameter class.
      if (attributes.Length != 1)
      {
        throw new ApplicationException("no unique ParameterAttribute found");
      }

      ParameterAttribute attribute = attributes[0] as ParameterAttribute;

      Type typeParam = attribute.ParameterType;
      // The parameter class needs a public parameterless constructor.
      System.Reflection.ConstructorInfo constructor = typeParam.GetConstructor(new Type[0]);
      
      if (constructor == null)
        throw new ApplicationException("type has no compatible constructor");

      if (!constructor.IsPublic)
        throw new ApplicationException("the constructor of type isn't public");

      Siemens.OptiClient.Serialization.Parameter result = null;

      try
      {
        result = Activator.CreateInstance(typeParam, new object[0]) as Siemens.OptiClient.Serialization.Parameter;
        if (result == null)
          throw new ApplicationException("CreateParamter: parameter = null");
      
        // Name and Serializer must be set before Read(). The name is the plugin's full type name,
        // so all instances of one plugin class share it.
        result.Name = m_type.FullName;
        result.Serializer = serializer;

        result.Read();

        if (Siemens.Diagnostics.Trace.Active)
        {
          Trace.WriteLine("CreateParamter: '"+result.ToString()+"' created");
        }
      }
      catch (Exception ex)
      {
        // Everything inside the try, including a null result, surfaces as an ApplicationException
        // with the cause as inner exception.
        throw new ApplicationException("CreateParamter: error creating instance of parameters '"+typeParam.FullName+"'", ex);
      }

      return result;
    }

    /// <summary>
    /// Creates an instance of the plugin according to the plugin type.
    /// </summary>
    /// <param name="constructorArgs">Arguments to be used with plugin constructor.</param>
    /// <exception cref="PluginException">If an instace of the plugin could not be created.</exception>
    /// <returns>The new plugin instance.</returns>
    internal Plugin CreatePlugin(object[] constructorArgs)
    {
      if (!m_type.IsSubclassOf(typeof(Plugin)))
      {
        throw new Exception(String.Format
          ("type '"+m_type.FullName+"' is not a subclass of '"+typeof(Plugin).FullName+"'"));
      }

      // get argument types
      Type[] constructorArgTypes = new Type[constructorArgs.Length];
      // The constructor is looked up by the arguments' runtime types, so no argument may be null.
      for (int i=0; i<constructorArgs.Length; i++)
        constructorArgTypes[i] = constructorArgs[i].GetType();

      // get constructor with the given args
      System.Reflection.ConstructorInfo constructor = m_type.GetConstructor(constructorArgTypes);
      if (constructor == null)
        throw new Exception("plugin-type has no compatible constructor");

      // make sure the constructor of our plugin type is public
      if (!constructor.IsPublic)
        throw new Exception("The constructor of plugin-type is not public");

      // create an instance of our type
      Plugin plugin = null;
      
      try
      {
        // An exception from a plugin constructor arrives wrapped in TargetInvocationException. It
        // is unwrapped so callers see the plugin's own message, and a PluginException stays a
        // PluginException.
        plugin = Activator.CreateInstance(m_type, constructorArgs) as Plugin;
        if (plugin == null)
        {
          // Caught by the general handler below and rethrown as Exception.
          throw new Exception();
        }
        
      }
      catch (System.Reflection.TargetInvocationException tiex)
      {
        if (Siemens.Diagnostics.Trace.Active)
          Trace.WriteLine("Error while creating an instance of plugin '"+m_type.FullName+"' - '"+tiex.Message+"'");
        
        if (tiex.InnerException is PluginException)
          throw new PluginException(tiex.InnerException.Message, tiex.InnerException);
        
        if (tiex.InnerException != null)
          throw new Exception(tiex.InnerException.Message, tiex.InnerException);
        
        throw new Exception(tiex.Message, tiex);
        
      }
      catch (Exception ex)
      {
        if (Siemens.Diagnostics.Trace.Active)
          Trace.WriteLine("Error while creating an instance of plugin '"+m_type.FullName+"' - '"+ex.Message+"'");
        
        throw new Exception(ex.Message, ex);
      }
      return plugin;
    }

    /// <summary>
    /// The parameter becomes the first constructor argument: additionalArgs {a, b} gives {param, a,
    /// b}. Plugin constructors must accept it in first position.
    /// </summary>
    internal Plugin CreatePlugin(Siemens.OptiClient.Serialization.Parameter param, object[] additionalArgs)
    {
      object[] args = new object[additionalArgs.Length +1];
      additionalArgs.CopyTo(args, 1);
      args[0] = param;

      Plugin plugin = CreatePlugin(args);
      plugin.Parameter = param;
      return plugin;
    }

    /// <summary>
    /// Only writes the plugin's parameter back; the plugin itself is not disposed here. A null
    /// plugin or a null parameter is ignored.
    /// </summary>
    internal void DestroyPlugin(Plugin plugin)
    {
      if (null == plugin)
        return;
      
      Siemens.OptiClient.Serialization.Parameter p = plugin.Parameter;
      if (null != p)
        p.Write();
    }
  }
}
