namespace Velviza.Gps.Strings
{
   /// <summary>
   /// Possible mode indicators of GLL, RMC and VTG sentences.
   /// </summary>
   public enum Mode
   {
      Autonomous = 0,
      Dgps,
      Dr,
      NotValid,
      Unknown
   }
}
