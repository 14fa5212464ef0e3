// Stand-in for the update SDK's packet: files with their type (DLL, Data, Function) and their data, saved as gzip + BinaryFormatter.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Runtime.Serialization.Formatters.Binary;

namespace UpdateSDK
{
    [Serializable]
    public class PacketFile
    {
        public string FileName { get; set; }
        /// <summary>DLL, Data or Function.</summary>
        public string FileType { get; set; }
        public string DataName { get; set; }
    }

    [Serializable]
    public class PacketData
    {
        public string Name { get; set; }
        public byte[] Value { get; set; }
    }

    /// <summary>The data of the packet by name; a name not held gives null.</summary>
    [Serializable]
    public class PacketDataCollection : List<PacketData>
    {
        public PacketData this[string name]
        {
            get { return Find(d => d.Name == name); }
        }
    }

    [Serializable]
    public class Packet
    {
        public List<PacketFile> Files = new List<PacketFile>();
        public PacketDataCollection Datas = new PacketDataCollection();

        /// <summary>A packet of the files of a folder: Function.txt is the new functions' text (data name ""),
        /// assemblies, programs and databases are DLL, all else Data.</summary>
        public static Packet FromFolder(string folder)
        {
            Packet packet = new Packet();
            string[] paths = Directory.GetFiles(folder);
            Array.Sort(paths, StringComparer.Ordinal);
            foreach (string path in paths)
            {
                string name = Path.GetFileName(path);
                string ext = Path.GetExtension(name).ToLowerInvariant();
                string type = name == "Function.txt" ? "Function" : ext == ".dll" || ext == ".exe" || ext == ".nfdb" ? "DLL" : "Data";
                string dataName = type == "Function" ? "" : name;
                packet.Files.Add(new PacketFile { FileName = name, FileType = type, DataName = dataName });
                packet.Datas.Add(new PacketData { Name = dataName, Value = File.ReadAllBytes(path) });
            }
            return packet;
        }

        /// <summary>The packet as the update file holds it: BinaryFormatter in gzip.</summary>
        public byte[] ToArray()
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (GZipStream zip = new GZipStream(ms, CompressionMode.Compress))
                    new BinaryFormatter().Serialize(zip, this);
                return ms.ToArray();
            }
        }
    }
}
