namespace Velviza.Gps.Strings
{
   /// <summary>
   /// Possible GSA mode 2 values: the fix type.
   /// </summary>
   public enum Mode2
   {
      NotAvailable = 0,
      TwoDimensional,
      ThreeDimensional,
      Unknown,

      /// <summary>
      /// Field Layout's names for the values above.
      /// </summary>
      NoFixAvailable = NotAvailable,
      Mode2D = TwoDimensional,
      Mode3D = ThreeDimensional
   }
}
