/*
 * Wraps a native library that converts RTF text or RTF files into note files, reads named entries
 * out of a note file, and moves note content to and from a rich-text control by window handle. The
 * static constructor initialises the library before any member of the class is used. A read opens
 * a handle, looks up the entry's index and length by name, copies its bytes into one shared static
 * buffer, and closes the handle. Both readers take the same lock because they share that buffer.
 * ConvertSaveNoteContent moves an existing note file aside as a .old backup before converting,
 * then deletes or restores the backup according to the native result.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Security;
using System.IO;
using System.Security.Policy;

namespace EvleVo.KMS.Clients
{
    /// <summary>
    /// Skips the runtime's security stack walk on each call from these imports into native code.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    public static class NoteNativeMethods
    {
        
        /// <summary>
        /// Called once from the static constructor with a header string, a headLength of 0 and a
        /// TimeOut of 1000.
        /// </summary>
        [DllImport("NodeConvertNative.dll")]
        public static extern void InitNotefileLib([MarshalAs(UnmanagedType.LPStr)]string fileHead, UInt32 headLength, UInt32 TimeOut);

        /// <summary>
        /// rtf转换到note
        /// </summary>
        /// <param name="rtfData">rtf数据</param>
        /// <param name="length">rtf数据长度</param>
        /// <param name="destPath">note文件路径</param>
        /// <param name="pathLength">note文件路径长度</param>
        [DllImport("NodeConvertNative.dll")]
        public static extern UInt32 Convert([MarshalAs(UnmanagedType.LPStr)]string rtfData, UInt32 length, [MarshalAs(UnmanagedType.LPStr)]string destPath, UInt32 pathLength);

        [DllImport("NodeConvertNative.dll")]
        public static extern UInt32 SafeConvert([MarshalAs(UnmanagedType.LPStr)]string rtfData, UInt32 length, [MarshalAs(UnmanagedType.LPStr)]string destPath, UInt32 pathLength);

        /// <summary>
        /// rtf文件转换到note
        /// </summary>
        /// <param name="rtfFile">rtf数据</param>
        /// <param name="length">rtf数据长度</param>
        /// <param name="destPath">note文件路径</param>
        /// <param name="pathLength">note文件路径长度</param>
        [DllImport("NodeConvertNative.dll")]
        public static extern UInt32 ConvertFileSouce([MarshalAs(UnmanagedType.LPStr)]string rtfFile, UInt32 length, [MarshalAs(UnmanagedType.LPStr)]string destPath, UInt32 pathLength);

        [DllImport("NodeConvertNative.dll")]
        public static extern UInt32 SafeConvertFileSouce([MarshalAs(UnmanagedType.LPStr)]string rtfFile, UInt32 length, [MarshalAs(UnmanagedType.LPStr)]string destPath, UInt32 pathLength);

        /// <summary>
        /// 转换Note文件到richtext控件
        /// </summary>
        /// <param name="richHandle">控件的Handle值</param>
        [DllImport("NodeConvertNative.dll")]
        public static extern int LoadNoteRtfToRichText(IntPtr handle,IntPtr richHandle);

        /// <summary>
        /// 打开Note文件，并返回指向该文件的指针句柄
        /// </summary>
        /// <param name="filePath">文件路经</param>
        /// <returns>指向该文件的内存句柄</returns>
        [DllImport("NodeConvertNative.dll")]
        public static extern IntPtr OpenNoteFile([MarshalAs(UnmanagedType.LPStr)]string filePath);

        /// <summary>
        /// 查找Note中的固定文件，返回该文件的序号，Note没有该文件则返回-1
        /// </summary>
        /// <param name="handle">Note文件的内存句柄</param>
        /// <param name="fileName">要查找的文件名</param>
        /// <param name="length">返回该文件的长度</param>
        [DllImport("NodeConvertNative.dll")]
        public static extern UInt32 FindNoteInnerFile(IntPtr handle, [MarshalAs(UnmanagedType.LPStr)]string fileName, out UInt32 length);

        /// <summary>
        /// Copies the entry at fileIndex into memBuffer, which must hold bufferSize bytes. The
        /// readers below pass the length reported by FindNoteInnerFile as bufferSize and treat the
        /// return value as the number of bytes written.
        /// </summary>
        [DllImport("NodeConvertNative.dll")]
        public static extern unsafe UInt32 LoadNoteInnerFileData(IntPtr handle, UInt32 fileIndex,void* memBuffer,UInt32 bufferSize);

        /// <summary>
        /// 关闭Note文件的句柄
        /// </summary>
        [DllImport("NodeConvertNative.dll")]
        public static extern bool CloseNoteFileHandle(IntPtr handle);

        /// <summary>
        /// 保存RichText控件到Note文件
        /// </summary>
        /// <param name="fileName">Note文件的路径</param>
        /// <param name="filenameLength">Note文件的路径的长度</param>
        /// <param name="richHandle">RichText控件的句柄</param>
        [DllImport("NodeConvertNative.dll")]
        public static extern int SaveRichTextToNoteFile(string fileName, UInt32 filenameLength, IntPtr richHandle);

        [DllImport("NodeConvertNative.dll")]
        public static extern int PacketDirToFile([MarshalAs(UnmanagedType.LPStr)]string folderPath, [MarshalAs(UnmanagedType.LPStr)] string filePath);

        /// <summary>
        /// Unlike most imports here, this one takes its length arguments as int rather than UInt32.
        /// </summary>
        [DllImport("NodeConvertNative.dll")]
        public static extern int ExportFileToDir([MarshalAs(UnmanagedType.LPStr)]string sourceFile,int sourceFileLength, [MarshalAs(UnmanagedType.LPStr)] string allExportDir,int allExportDirFileLength);

        /// <summary>
        /// A handle equal to -1 is treated as not opened and is never passed to
        /// CloseNoteFileHandle.
        /// </summary>
        private static IntPtr InvlidIntPtr = new IntPtr(-1);

        /// <summary>
        /// The starting value of the handles in the readers, so finally skips closing when
        /// OpenNoteFile throws before assigning one.
        /// </summary>
        private static IntPtr NuIntPtr = IntPtr.Zero;

        /// <summary>
        /// Runs once, before the first access to any static member, so InitNotefileLib runs before
        /// any wrapper or import in this class is called.
        /// </summary>
        static NoteNativeMethods()
        {
            // The fixed RTF header is passed with headLength 0 and TimeOut 1000.
            InitNotefileLib(@"{\rtf1\ansi\ansicpg936\deff0\deflang1033\deflangfe2052{\fonttbl{\f0\fmodern\fprq6\fcharset134 \'cb\'ce\'cc\'e5;}}
{\colortbl ;\red255\green0\blue0;}
{\*\generator Msftedit 5.41.21.2500;}\viewkind4\uc1\pard\cf1\lang2052\f0\fs20\'b4\'cb\'b0\'e6\'b1\'be\'cc\'ab\'b5\'cd\'b2\'bb\'d6\'a7\'b3\'d6\'b1\'ca\'bc\'c7\'c4\'da\'c8\'dd\'b5\'c4\'cf\'d4\'ca\'be\cf0\par
}", 0, 1000);
        }

        /// <summary>
        /// 是否是新note格式
        /// </summary>
        public static bool IsNewNoteContent(string rtfData)
        {
            // Null is treated as old format.
            if (rtfData == null)
                return false;
            // Text of 4096 characters or fewer is always old format.
            if (rtfData.Length > 4096)
            {
                string str = rtfData.Substring(0, 4096);
                // UTF-8 encodes each char to at least one byte, so indices up to 4095 stay within
                // the array.
                byte[] bytes = Encoding.UTF8.GetBytes(str);
                // Looks for the first byte in positions 4000 to 4095 that is neither CR (13) nor
                // LF (10).
                for (int i = 4000; i < 4096; i++)
                {
                    if (bytes[i] != 13 && bytes[i] != 10)
                    {
                        // New format means positions 4000 to 4080 are all line breaks. For
                        // example, a first content byte at 4090 gives true, and one at 4050 gives
                        // false.
                        if (i > 4080)
                            return true;
                        else
                            return false;
                    }
                }
                // All 96 scanned bytes are CR or LF.
                return true;
            }
            return false;
        }

        /// <summary>
        /// A 1,048,576-byte scratch buffer reused across reads. It is replaced by a larger array
        /// when an entry is longer, and the larger size then stays. The stream overload also
        /// replaces it with its encoded message.
        /// </summary>
        private static Byte[] NoteContentBytes = new Byte[1048576];//Note超过4个文件后，会触发第二次64k分配上限

        /// <summary>
        /// Guards NoteContentBytes. Each LoadNoteContent overload holds it for its whole open, read
        /// and close sequence.
        /// </summary>
        private static readonly object NoteContentLock = new object();

        /// <summary>
        /// 读取note文件，得到其中指定文件的内容
        /// </summary>
        /// <param name="noteFilePath">文件路径</param>
        /// <param name="fileName">要读取的文件名</param>
        /// <returns>文件内容，失败时返回null</returns>
        public static Byte[] LoadNoteContent(string noteFilePath,string fileName)
        {
            lock (NoteContentLock)
            {
                IntPtr fileHandle = IntPtr.Zero;
                try
                {
                    fileHandle = OpenNoteFile(noteFilePath);
                    UInt32 fileLen = 0;
                    UInt32 fileIndex = FindNoteInnerFile(fileHandle, fileName, out fileLen);
                    // A missing entry is reported as -1, which reads as UInt32.MaxValue here.
                    if (fileLen == UInt32.MaxValue || fileIndex == UInt32.MaxValue)
                    {
                        return null;
                    }
                    else
                    {
                        // Grows the shared buffer so the native copy of fileLen bytes fits. For
                        // example, a 2,000,000-byte entry replaces the 1,048,576-byte array.
                        if (fileLen > NoteContentBytes.Length)
                            NoteContentBytes = new Byte[fileLen];
                        unsafe
                        {
                            // Pins the array so the garbage collector cannot move it while native
                            // code writes through p.
                            fixed (Byte* p = NoteContentBytes)
                            {
                                UInt32 Index = LoadNoteInnerFileData(fileHandle, fileIndex, p, fileLen);
                                // Copies only the Index bytes actually written, so stale bytes
                                // from earlier reads in the shared buffer are not returned.
                                Byte[] writeBytes = new Byte[Index];
                                Array.Copy(NoteContentBytes, writeBytes, writeBytes.Length);
                                return writeBytes;
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    // Any exception becomes a null result.
                    return null;
                }
                finally
                {
                    // Runs on the success, not-found and exception paths alike.
                    if (fileHandle != InvlidIntPtr && fileHandle != NuIntPtr)
                        CloseNoteFileHandle(fileHandle);
                }
            }
        }

        /// <summary>
        /// 读取note文件，将其中指定文件的内容写入流
        /// </summary>
        /// <param name="noteFilePath">文件路径</param>
        /// <param name="fileName">要读取的文件名</param>
        /// <param name="stream">写入内容的流</param>
        public static void LoadNoteContent(string noteFilePath, string fileName, Stream stream)
        {
            lock (NoteContentLock)
            {
                IntPtr fileHandle = IntPtr.Zero;
                try
                {
                    fileHandle = NoteNativeMethods.OpenNoteFile(noteFilePath);
                    UInt32 fileLen = 0;
                    UInt32 fileIndex = FindNoteInnerFile(fileHandle, fileName, out fileLen);
                    if (fileLen == UInt32.MaxValue || fileIndex == UInt32.MaxValue)
                    {
                        // A missing entry writes a fixed message, encoded with Encoding.Default,
                        // into the stream instead of failing. This shrinks the shared buffer to
                        // that message's size, so a later larger entry reallocates it.
                        NoteContentBytes = Encoding.Default.GetBytes("该笔记内容已删除或丢失！");
                        stream.Write(NoteContentBytes, 0, NoteContentBytes.Length);
                        return;
                    }
                    else
                    {
                        if (fileLen > NoteContentBytes.Length)
                            NoteContentBytes = new Byte[fileLen];
                        unsafe
                        {
                            fixed (Byte* p = NoteContentBytes)
                            {
                                UInt32 Index = LoadNoteInnerFileData(fileHandle, fileIndex, p, fileLen);
                                // Writes only the bytes the native copy reported.
                                stream.Write(NoteContentBytes, 0, (int)Index);
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // Unlike the byte-array overload, exceptions reach the caller.
                    throw e;
                }
                finally
                {
                    if (fileHandle != InvlidIntPtr && fileHandle != NuIntPtr)
                        CloseNoteFileHandle(fileHandle);
                    // Forces a garbage collection after every read while the lock is still held.
                    GC.Collect();
                }
            }
        }

        #region new update saveConvert

        /// <summary>
        /// 从数据库中的note保存到相应的Note文件
        /// </summary>
        public static int ConvertSaveNoteContent(Ixririo.EvleVo.Model.Note note, string noteFilePath)
        {
            // Returns 5 for a null note, 2 for content that is not converted, 1 for success or
            // content already in the new format, 6 when Convert returns 100, and 4 for any other
            // native result or an exception.
            try
            {
                lock (noteFilePath)
                {
                    if (note == null)
                    {
                        return 5;
                    }
                    // The comparison ignores case, so "PDF" or "NotProcess" also return 2.
                    if (string.IsNullOrEmpty(note.Content) || note.Content.ToLower() == "pdf" || note.Content.ToLower() == "notprocess")
                    {
                        return 2;
                    }
                    // New-format content returns 1 without touching any file.
                    if (!IsNewNoteContent(note.Content))
                    {
                        FileInfo fileInfo = new FileInfo(noteFilePath + ".old");
                        FileInfo fileInfo2 = new FileInfo(noteFilePath);
                        // Backs up the current note only when no .old file exists yet, so an
                        // earlier backup is kept. Refresh updates fileInfo.Exists after the move.
                        if (fileInfo2.Exists && !fileInfo.Exists)
                        {
                            fileInfo2.MoveTo(fileInfo.FullName);
                            fileInfo.Refresh();
                        }
                        // Both lengths are character counts of the strings.
                        uint result = Convert(note.Content, (uint)note.Content.Length, noteFilePath, (uint)noteFilePath.Length);
                        if (result == 0u)
                        {
                            // On result 0 the backup is discarded.
                            if (fileInfo.Exists)
                            {
                                fileInfo.Delete();
                            }
                            return 1;
                        }
                        else if (result == 100u)
                        {
                            // On any nonzero result the backup is moved back to noteFilePath.
                            if (fileInfo.Exists)
                            {
                                fileInfo.MoveTo(noteFilePath);
                            }
                            return 6;
                        }
                        else
                        {
                            if (fileInfo.Exists)
                            {
                                fileInfo.MoveTo(noteFilePath);
                            }
                            return 4;
                        }
                    }
                    else
                    {
                        return 1;
                    }
                }
            }
            catch (Exception)
            {
                // Exceptions from the file moves also end up here.
                return 4;
            }
        }

        /// <summary>
        /// Opens the note file and passes its handle, together with the rich-text control handle,
        /// to the native loader, returning the loader's result. It returns -1 if any call throws,
        /// and the note handle is closed in finally unless it is -1 or zero.
        /// </summary>
        public static int LoadNoteRtfToRichTextNet(IntPtr rtfIntPtr, string noteFilePath)
        {
            IntPtr ptrFile = NuIntPtr;
            try
            {
                ptrFile = OpenNoteFile(noteFilePath);
                return LoadNoteRtfToRichText(ptrFile, rtfIntPtr);
            }
            catch
            {
                return -1;
            }
            finally
            {
                if (ptrFile != InvlidIntPtr && ptrFile != NuIntPtr)
                    CloseNoteFileHandle(ptrFile);
                GC.Collect();
            }
        }

        #endregion
    }
}
