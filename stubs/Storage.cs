// Stand-in for the console's storage (its hard drive), which MonoGame does not have: the
// device is always connected, and a container is a folder under the user's local
// application data, <LocalApplicationData>/<entry assembly name>/<container name>.
using System;
using System.IO;
using System.Reflection;

namespace Microsoft.Xna.Framework.Storage
{
    public class StorageDevice
    {
        public bool IsConnected { get { return true; } }

        public StorageContainer OpenContainer(string titleName)
        {
            string folder = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), Assembly.GetEntryAssembly().GetName().Name, titleName);
            Directory.CreateDirectory(folder);
            return new StorageContainer(folder);
        }
    }

    public class StorageContainer : IDisposable
    {
        internal StorageContainer(string path) { Path = path; }

        public string Path { get; private set; }

        /// <summary>
        /// Files are written straight to the folder, so there is nothing to commit.
        /// </summary>
        public void Dispose() { }
    }
}
