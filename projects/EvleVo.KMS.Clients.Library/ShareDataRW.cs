/*
 * Keeps three service ports and a window handle in one 1024-byte named shared memory block, so
 * that separate processes can read and write the same values. The static constructor creates or
 * opens the mapping once, maps a view, and gives each port that is still zero a default. Each
 * property copies the whole struct out of the view, and a setter changes one field and writes the
 * struct back.
 */
using System;




using System.Runtime.InteropServices;




namespace EvleVo.KMS.Clients
{
    public class ShareDataRW
    {
        public const int SECTION_QUERY = 0x0001;
        public const int SECTION_MAP_WRITE = 0x0002;
        public const int SECTION_MAP_READ = 0x0004;
        public const int SECTION_MAP_EXECUTE = 0x0008;
        public const int SECTION_EXTEND_SIZE = 0x0010;
        public const int STANDARD_RIGHTS_REQUIRED = 0x000F0000;
        /// <summary>
        /// Combines the standard rights with all five section bits: 0xF0000 | 0x1F = 0xF001F.
        /// MapViewOfFile below receives this value.
        /// </summary>
        public const int SECTION_ALL_ACCESS = (STANDARD_RIGHTS_REQUIRED | SECTION_QUERY | SECTION_MAP_WRITE | SECTION_MAP_READ | SECTION_MAP_EXECUTE | SECTION_EXTEND_SIZE);

        [DllImport("kernel32.dll")]
        public static extern IntPtr CreateFileMappingA(IntPtr hFile, IntPtr lpFileMappingAttributes, int flProtect, int dwMaximumSizeHigh, int dwMaximumSizeLow, string lpName);


        [DllImport("kernel32.dll")]
        public static extern IntPtr MapViewOfFile(IntPtr hFileMappingObject, int dwDesiredAccess, int dwFileOffsetHigh, int dwFileOffsetLow, int dwNumberOfBytesToMap);

        

        private static IntPtr Handle = IntPtr.Zero;

        private static IntPtr ShareDataMemoryPoint = IntPtr.Zero;

        private static Type ShareDataType;

        const string ShareDataMapName = "Local\\EvleVoShare_Memory";

        /// <summary>
        /// The field order is the byte layout in shared memory: four ints, 16 bytes at the start of
        /// the block. Reordering the fields changes what other processes read.
        /// </summary>
        private struct ShareData
        {
            public int ClientServicesPort;
            public int OfficeAddinServicesPort;
            public int WpsAddinServicesPort;
            public int MainWindowsHandle;
        }
        static ShareDataRW()
        {

            try
            {
                // A handle of -1 asks for a mapping backed by the paging file, and 4 is
                // PAGE_READWRITE. If a mapping with this name already exists, Windows returns a
                // handle to that same block.
                Handle = CreateFileMappingA(new IntPtr(-1), IntPtr.Zero, 4, 0, 1024, ShareDataMapName);
            }
            catch (TypeLoadException)
            {
                // No kernel32 (Mono off Windows): the block is a file that the user's processes map.
                Handle = ShareDataMemoryPoint = MapSharedFile();
            }

            // When the mapping fails, the constructor maps nothing and writes no defaults.
            if (Handle == IntPtr.Zero)
            {
                return;
            }

            // The file fallback has already set the pointer, so only the kernel32 path maps a view
            // here.
            if (ShareDataMemoryPoint == IntPtr.Zero)
            {
                ShareDataMemoryPoint = MapViewOfFile(Handle, SECTION_ALL_ACCESS, 0, 0, 1024);
            }

            // This must be set before the port checks below, because each property read passes it
            // to PtrToStructure.
            ShareDataType = typeof(ShareData);



            // A new block is zero-filled, so zero means unset. The first process writes 5130, and
            // later processes read 5130 back and keep it.
            if (ClientServicesPort == 0)
            {
                ClientServicesPort = 5130;
            }


            if (OfficeAddinServicesPort == 0)
            {
                OfficeAddinServicesPort = 4211;
            }

            if (WpsAddinServicesPort == 0)
            {
                WpsAddinServicesPort = 4311;
            }
        }

        private static unsafe IntPtr MapSharedFile()
        {
            string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "EvleVoShare_Memory");
            // The file in the temp folder has a fixed 1024-byte capacity, which matches the size
            // of the kernel32 mapping.
            var view = System.IO.MemoryMappedFiles.MemoryMappedFile.CreateFromFile(path, System.IO.FileMode.OpenOrCreate, null, 1024).CreateViewAccessor(0, 1024);
            byte* pointer = null;
            view.SafeMemoryMappedViewHandle.AcquirePointer(ref pointer);
            return new IntPtr(pointer);
        }

        private static ShareData ReadShareDataStruct()
        {
            // This returns a copy, so changing the result has no effect until the copy is written
            // back.
            return (ShareData)System.Runtime.InteropServices.Marshal.PtrToStructure(ShareDataMemoryPoint, ShareDataType);
        }

        private static void WriteReadShareDataStruct(ShareData data)
        {
            // Passing false skips freeing old contents, which holds no references because the
            // struct has only ints.
            Marshal.StructureToPtr(data, ShareDataMemoryPoint, false);
        }

        public static int ClientServicesPort
        {
            get
            {

                var data = ReadShareDataStruct();
                return data.ClientServicesPort;
            }
            set
            {

                // The setter reads the current block first so that the other three fields keep
                // their values.
                var data = ReadShareDataStruct();
                data.ClientServicesPort = value;
                WriteReadShareDataStruct(data);
            }
        }

        public static int OfficeAddinServicesPort
        {
            get
            {

                var data = ReadShareDataStruct();
                return data.OfficeAddinServicesPort;
            }
            set
            {

                var data = ReadShareDataStruct();
                data.OfficeAddinServicesPort = value;
                WriteReadShareDataStruct(data);
            }
        }

        public static int WpsAddinServicesPort
        {
            get
            {

                var data = ReadShareDataStruct();
                return data.WpsAddinServicesPort;
            }
            set
            {

                var data = ReadShareDataStruct();
                data.WpsAddinServicesPort = value;
                WriteReadShareDataStruct(data);
            }
        }


        public static int MainWindowsHandle
        {
            get
            {

                var data = ReadShareDataStruct();
                return data.MainWindowsHandle;

            }
            set
            {

                var data = ReadShareDataStruct();
                data.MainWindowsHandle = value;
                WriteReadShareDataStruct(data);
            }
        }
    }
}
