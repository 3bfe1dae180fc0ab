namespace Velviza.Gps.Strings
{
   /// <summary>
   /// Possible GSA mode 1 values: how 2D/3D is chosen.
   /// </summary>
   public enum Mode1
   {
      Automatic = 0,
      Manual,
      Unknown
   }
}
