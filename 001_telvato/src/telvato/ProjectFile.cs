using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace telvato
{
    /// <summary>
    /// The one file format of project files, page export and import, auto-recovery and projects
    /// recovered from a unit: the model serialized as it stands.
    /// </summary>
    internal static class ProjectFile
    {
        internal static void Write(string path, object model)
        {
            using (FileStream stream = File.Create(path))
            {
                new BinaryFormatter().Serialize(stream, model);
            }
        }

        internal static object Read(string path)
        {
            using (FileStream stream = File.OpenRead(path))
            {
                return new BinaryFormatter().Deserialize(stream);
            }
        }
    }
}
