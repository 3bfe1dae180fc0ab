// Stands in for Resco's NumericUpDown UpDownAlignment (Windows CE): where the up/down buttons of a numeric item
// sit. DetailView's ItemNumeric draws its buttons by it.
namespace Resco.Controls.NumericUpDown
{
    /// <summary>
    /// Where the up and down buttons of a numeric field sit: both at the left, both at the right, or down at
    /// the left and up at the right.
    /// </summary>
    public enum UpDownAlignment
    {
        Right,
        Left,
        Both
    }
}
