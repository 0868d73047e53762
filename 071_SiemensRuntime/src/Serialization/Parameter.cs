namespace Siemens.Runtime.Serialization
{
   using System;

   /// <summary>
   /// Base of a set of settings that a serializer reads and writes under the parameter's name.
   /// </summary>
   public class Parameter
   {
      #region Construction

      public Parameter()
      {
      }

      public Parameter(ISerializer serializer, string name)
      {
         m_serializer = serializer;
         m_sName = name;
      }

      #endregion

      #region Properties

      /// <summary>
      /// The key the settings are stored under.
      /// </summary>
      public string Name
      {
         get { return m_sName; }
         set { m_sName = value; }
      }

      public ISerializer Serializer
      {
         get { return m_serializer; }
         set { m_serializer = value; }
      }

      #endregion

      #region Methods

      /// <summary>
      /// Reads the stored values into this parameter.
      /// </summary>
      public virtual void Read()
      {
         if (m_serializer == null)
            throw new InvalidOperationException("Parameter '" + m_sName + "' has no serializer");
         m_serializer.Read(this);
      }

      /// <summary>
      /// Stores the values of this parameter.
      /// </summary>
      public virtual void Write()
      {
         if (m_serializer == null)
            throw new InvalidOperationException("Parameter '" + m_sName + "' has no serializer");
         m_serializer.Write(this);
      }

      public override string ToString()
      {
         return m_sName ?? GetType().FullName;
      }

      #endregion

      #region Fields

      ISerializer m_serializer;
      string m_sName;

      #endregion
   }
}
