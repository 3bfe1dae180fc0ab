namespace Velviza.Gps.Strings
{
   /// <summary>
   /// Possible status types sentences can report.
   /// </summary>
   public enum Status
   {
      /// <summary>
      /// Status is valid.
      /// </summary>
      Valid = 0,

      /// <summary>
      /// Status is invalid.
      /// </summary>
      Invalid,

      /// <summary>
      /// Status is unknown.
      /// </summary>
      Unknown
   }
}
