/*
 * Names the datalink menu entries; with no explicit values, they number from zero in declaration
 * order.
 */
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace Velviza.FRS.Datalink
{
    public enum DatalinkMenuItem
    {
        MapExplorer,
        CreateMap,
        SaveMapData,
        RetrieveBackupLogs,
        DeleteMapData,
        CreateTraits,
        SaveTraits,
        BackupMapsToFolder,
        RestoreMapsFromFolder,
        DeleteDataFromMaps,
        AppsManager,
        CopyCabs
    }
}
