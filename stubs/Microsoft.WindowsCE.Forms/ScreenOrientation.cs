// Stand-in for Microsoft.WindowsCE.Forms.ScreenOrientation (.NET Compact Framework).
// Desktop WinForms has its own System.Windows.Forms.ScreenOrientation; projects that import both namespaces
// name this one with <Using Include="Microsoft.WindowsCE.Forms.ScreenOrientation" Alias="ScreenOrientation" />.
namespace Microsoft.WindowsCE.Forms
{
    /// <summary>
    /// The rotation of the screen from its natural (portrait) orientation, in degrees.
    /// </summary>
    public enum ScreenOrientation
    {
        Angle0 = 0,
        Angle90 = 90,
        Angle180 = 180,
        Angle270 = 270
    }
}
