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
        internal static byte[] ToBytes(object model)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                new BinaryFormatter().Serialize(stream, model);
                return stream.ToArray();
            }
        }

        internal static object FromBytes(byte[] data)
        {
            using (MemoryStream stream = new MemoryStream(data))
            {
                return new BinaryFormatter().Deserialize(stream);
            }
        }

        internal static void Write(string path, object model)
        {
            File.WriteAllBytes(path, ToBytes(model));
        }

        internal static object Read(string path)
        {
            return FromBytes(File.ReadAllBytes(path));
        }
    }
}
