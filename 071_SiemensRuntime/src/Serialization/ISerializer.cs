namespace Siemens.Runtime.Serialization
{
   /// <summary>
   /// Stores the [Serialize] members of a parameter under its name and reads them back.
   /// </summary>
   public interface ISerializer
   {
      /// <summary>
      /// Sets the parameter's members to the values stored under its name; members with no
      /// stored value keep their values.
      /// </summary>
      void Read(Parameter parameter);

      /// <summary>
      /// Stores the parameter's members under its name.
      /// </summary>
      void Write(Parameter parameter);
   }
}
