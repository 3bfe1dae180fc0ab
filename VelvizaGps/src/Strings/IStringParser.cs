namespace Velviza.Gps.Strings
{
   /// <summary>
   /// A GPS sentence that can be parsed from its text.
   /// </summary>
   public interface IStringParser
   {
      void Parse(string gpsString);
   }
}
