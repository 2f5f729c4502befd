using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

/// <summary>
/// Writes and reads the GlobalSaveWrapper of a save slot or the autosave at a .dat path.
/// </summary>
public static class DataPersistance
{
    public static void Save(string path, GlobalSaveWrapper wrapper)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        using (FileStream file = File.Create(path))
        {
            new BinaryFormatter().Serialize(file, wrapper);
        }
    }

    /// <summary>
    /// The save's name is already part of its path.
    /// </summary>
    public static void Save(string path, string name, GlobalSaveWrapper wrapper)
    {
        Save(path, wrapper);
    }

    /// <summary>
    /// Null where no save file is.
    /// </summary>
    public static GlobalSaveWrapper Load(string path)
    {
        if (!SaveExists(path)) return null;
        using (FileStream file = File.OpenRead(path))
        {
            return (GlobalSaveWrapper)new BinaryFormatter().Deserialize(file);
        }
    }

    public static bool SaveExists(string path)
    {
        return File.Exists(path);
    }

    /// <summary>
    /// Deletes the save file, and its folder once that is empty.
    /// </summary>
    public static void RemoveSave(string path)
    {
        if (!SaveExists(path)) return;
        File.Delete(path);
        string folder = Path.GetDirectoryName(path);
        if (Directory.GetFileSystemEntries(folder).Length == 0) Directory.Delete(folder);
    }
}
