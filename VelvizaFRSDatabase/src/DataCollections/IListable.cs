namespace Velviza.FRS.Database.DataCollections
{
    /// <summary>
    /// An item the Datalink lists with a check box (maps and identifiers on the export page).
    /// </summary>
    public interface IListable
    {
    }
}
