namespace Velviza.Gps.Strings
{
   /// <summary>
   /// Possible directions of latitudes and longitudes.
   /// </summary>
   public enum Direction
   {
      North = 0,
      South,
      East,
      West,
      Unknown
   }
}
