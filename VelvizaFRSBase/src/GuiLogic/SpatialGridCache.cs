/*
 * Holds a cached text and byte style id with a settable Valid flag.
 */
namespace Velviza.FRS.Base.GuiLogic
{
  public class SpatialGridCache
  {
    public bool Valid { get; set; }

    public string Text { get; set; }

    public byte StyleId { get; set; }
  }
}
