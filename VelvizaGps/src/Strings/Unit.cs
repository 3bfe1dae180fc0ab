namespace Velviza.Gps.Strings
{
   /// <summary>
   /// The two possible units for depth readings.
   /// </summary>
   public enum Unit
   {
      /// <summary>
      /// Feet.
      /// </summary>
      Feet = 0,

      /// <summary>
      /// Meters.
      /// </summary>
      Meters,

      /// <summary>
      /// The unit is unknown.
      /// </summary>
      Unknown
   }
}
