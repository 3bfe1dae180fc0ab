namespace Velviza.Gps.Strings
{
   /// <summary>
   /// The types of GPS sentences.
   /// </summary>
   public enum GpsString
   {
      Gga = 0,
      Gll,
      Gsa,
      Gsv,
      Mss,
      Rmc,
      Vtg,
      Zda,
      Psrf150,
      Unknown
   }
}
