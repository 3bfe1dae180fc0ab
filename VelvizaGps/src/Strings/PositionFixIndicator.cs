namespace Velviza.Gps.Strings
{
   /// <summary>
   /// Possible positional fix indicators defined in GPGGA strings.
   /// </summary>
   public enum PositionFixIndicator
   {
      /// <summary>
      /// Fix is not available.
      /// </summary>
      FixUnavailable = 0,

      /// <summary>
      /// Fix is available, not SBAS.
      /// </summary>
      GpsSpsFix,

      /// <summary>
      /// Fix is a differential fix.
      /// </summary>
      DifferentialFix,

      /// <summary>
      /// Fix is a dead reckon fix.
      /// </summary>
      DeadReckoningFix = 6,

      /// <summary>
      /// Field Layout's names for the three fixes above.
      /// </summary>
      Gps = GpsSpsFix,
      Differential = DifferentialFix,
      DeadReckoning = DeadReckoningFix,

      /// <summary>
      /// Fix type is unknown.
      /// </summary>
      Unknown
   }
}
