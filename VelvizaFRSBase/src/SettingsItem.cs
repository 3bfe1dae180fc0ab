using System;

namespace Velviza.FRS.Base
{
  /// <summary>
  /// Defines an item in the Settings PropertyGrid
  /// and a document/help section in the Settings UpdatePanel.
  /// </summary>
  public class SettingsItem
  {
    /// <summary>
    /// Name of setting, typically with spaces
    /// e.g. Map Setting.
    /// </summary>
    public String Text { get; set; }

    /// <summary>
    /// Set value of setting (no enums are available).
    /// </summary>
    public Object Value { get; set; }

    /// <summary>
    /// Description of setting.
    /// </summary>
    public String Description { get; set; }

    /// <summary>
    /// Indicates secondary visibility,
    /// but not primary visibility.
    /// Primary visibility determined by
    /// the UpdatePanel in the parent.
    /// </summary>
    public bool IsVisible { get; set; }
  }
}
