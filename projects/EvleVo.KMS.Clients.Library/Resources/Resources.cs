/*
 * Serves the client's shared resources through static properties. Text entries come from one
 * lazily built ResourceManager and are looked up in the Culture property's culture. Data files are
 * read from manifest resources embedded in this assembly, and the Excel interop file is read from
 * disk beside the assembly. The icon is the system's application icon, and every bitmap property
 * returns a newly made 16×16 blank bitmap. Only the ResourceManager is cached: the byte, text and
 * bitmap properties do their work again on each read.
 */
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Resources;

namespace EvleVo.KMS.Clients.Resources
{
    /// <summary>
    /// The client's shared resources: texts and data files from Resources.resx; the images are
    /// blank placeholders.
    /// </summary>
    public class Resources
    {
        /// <summary>
        /// Cache for the ResourceManager property. It stays null until the first string lookup, and
        /// after that every lookup shares this one instance.
        /// </summary>
        private static ResourceManager resourceMan;

        public static ResourceManager ResourceManager
        {
            get
            {
                // There is no lock here. If two threads reach this check at once, each may build a
                // manager and the last assignment is kept; both managers read the same compiled
                // resources.
                if (resourceMan == null)
                {
                    // The base name is the namespace plus the class name, so it matches the
                    // resources compiled from Resources.resx into this assembly. The string
                    // properties below all go through this manager.
                    resourceMan = new ResourceManager("EvleVo.KMS.Clients.Resources.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// Passed to every GetString call. While it is null, ResourceManager uses the calling
        /// thread's CurrentUICulture. Once it is set, each text property is looked up in that
        /// culture and falls back to the neutral resources when an entry is absent.
        /// </summary>
        public static CultureInfo Culture { get; set; }

        /// <summary>Common words that the title casing must not take for abbreviations, one a line.</summary>
        public static string FamiliarWords { get { return ResourceManager.GetString("FamiliarWords", Culture); } }

        /// <summary>The page the browser extension shows (BrowserExt\IEExtractor.htm).</summary>
        public static string IEExtractor { get { return ResourceManager.GetString("IEExtractor", Culture); } }

        /// <summary>The note editor's style sheet.</summary>
        public static string HE_DefaultStyle { get { return ResourceManager.GetString("HE_DefaultStyle", Culture); } }

        /// <summary>Full-width to half-width characters: one pair a line (sbctodbc.txt).</summary>
        public static byte[] sbctodbc
        {
            // Reads the whole embedded file again on each access, so every caller gets its own
            // array and may change it freely.
            get
            {
                // The manifest name is the default namespace plus the folder and file name.
                // GetManifestResourceStream returns null when no resource has that name, and the
                // CopyTo call below then throws.
                using (Stream stream = typeof(Resources).Assembly.GetManifestResourceStream("EvleVo.KMS.Clients.Resources.sbctodbc.txt"))
                using (MemoryStream data = new MemoryStream())
                {
                    // CopyTo copies from the stream's current position, which is the start for a
                    // freshly opened stream, to the end.
                    stream.CopyTo(data);
                    // ToArray returns exactly the bytes written, not the MemoryStream's larger
                    // internal buffer. It runs before the using blocks dispose both streams.
                    return data.ToArray();
                }
            }
        }

        /// <summary>The title a reference gets when it is saved without one.</summary>
        public static string Str_Temp_DefaultBibliographyTitle { get { return ResourceManager.GetString("Str_Temp_DefaultBibliographyTitle", Culture); } }

        /// <summary>Proper nouns that proofreading keeps as written, one a line.</summary>
        public static string ProperNoun { get { return ResourceManager.GetString("ProperNoun", Culture); } }

        /// <summary>The field mappings of the import and export formats (EvleVo.KMS.Clients.ImportOrExport), one element a reference type.</summary>
        public static string BibTex { get { return DataText("BibTex.xml"); } }
        /// <summary>
        /// Like BibTex, each of these three properties reads its embedded XML again through
        /// DataText on every access; nothing is cached.
        /// </summary>
        public static string NoteExpress { get { return DataText("NoteExpress.xml"); } }
        public static string RefWorks { get { return DataText("RefWorks.xml"); } }
        public static string EndNoteExport { get { return DataText("EndNoteExport.xml"); } }

        /// <summary>
        /// Builds the manifest name by putting the namespace in front of the file name. For
        /// example, "BibTex.xml" becomes "EvleVo.KMS.Clients.Resources.BibTex.xml". The whole file
        /// is returned as one string.
        /// </summary>
        private static string DataText(string name)
        {
            // A name with no matching resource gives a null stream, and the StreamReader
            // constructor then throws ArgumentNullException.
            using (Stream stream = typeof(Resources).Assembly.GetManifestResourceStream("EvleVo.KMS.Clients.Resources." + name))
            using (StreamReader reader = new StreamReader(stream))
            {
                // The text is read again on every call. A caller that parses a mapping several
                // times should keep the string rather than read the property repeatedly.
                return reader.ReadToEnd();
            }
        }

        /// <summary>The Excel interop assembly that ExcelFile puts beside the program.</summary>
        public static byte[] Microsoft_Office_Interop_Excel
        {
            // Unlike the other data, this comes from disk: the DLL must be in the folder where
            // this assembly was loaded from. If it is absent, File.ReadAllBytes throws
            // FileNotFoundException. The whole file is read on each access.
            get { return File.ReadAllBytes(Path.Combine(Path.GetDirectoryName(typeof(Resources).Assembly.Location), "Microsoft.Office.Interop.Excel.dll")); }
        }

        /// <summary>
        /// SystemIcons.Application is a shared system icon, not a copy made for this call.
        /// </summary>
        public static Icon EvleVo { get { return SystemIcons.Application; } }

        /// <summary>
        /// Each call makes a new 16×16 bitmap in the default 32-bit ARGB format. Its pixels start
        /// as zero, which is fully transparent. The caller owns the returned object and is
        /// responsible for disposing it.
        /// </summary>
        private static Bitmap Blank()
        {
            // Two reads of the same property give two distinct objects, so reference comparison
            // between images returned from here never finds them equal.
            return new Bitmap(16, 16);
        }

        /// <summary>
        /// Every Bitmap property from here to the end of the class returns Blank(); none loads
        /// image data.
        /// </summary>
        public static Bitmap AboutEvleVo { get { return Blank(); } }
        public static Bitmap AddAttachment { get { return Blank(); } }
        public static Bitmap AddFileInactive { get { return Blank(); } }
        public static Bitmap AddTag { get { return Blank(); } }
        public static Bitmap AddTagInactive { get { return Blank(); } }
        public static Bitmap AddTagMouseMove { get { return Blank(); } }
        public static Bitmap AddTagSelected { get { return Blank(); } }
        public static Bitmap AddText { get { return Blank(); } }
        public static Bitmap AddTextEnableFalse { get { return Blank(); } }
        public static Bitmap AddTextMove { get { return Blank(); } }
        public static Bitmap AddTextSelected { get { return Blank(); } }
        public static Bitmap AddWenJianMouseMove { get { return Blank(); } }
        public static Bitmap AddWenJianSelected { get { return Blank(); } }
        public static Bitmap Ancient { get { return Blank(); } }
        public static Bitmap Archive { get { return Blank(); } }
        public static Bitmap Bib { get { return Blank(); } }
        public static Bitmap BibMouseMove { get { return Blank(); } }
        public static Bitmap BibSelected { get { return Blank(); } }
        public static Bitmap BibliographySearch { get { return Blank(); } }
        /// <summary>
        /// The sixteen status-flag images, numbered 0 to 15, are declared in string order, so 10 to
        /// 15 come between 1 and 2. Callers that build the name from a number still reach each one.
        /// </summary>
        public static Bitmap BibliographyStatusFlags_Image_0 { get { return Blank(); } }
        public static Bitmap BibliographyStatusFlags_Image_1 { get { return Blank(); } }
        public static Bitmap BibliographyStatusFlags_Image_10 { get { return Blank(); } }
        public static Bitmap BibliographyStatusFlags_Image_11 { get { return Blank(); } }
        public static Bitmap BibliographyStatusFlags_Image_12 { get { return Blank(); } }
        public static Bitmap BibliographyStatusFlags_Image_13 { get { return Blank(); } }
        public static Bitmap BibliographyStatusFlags_Image_14 { get { return Blank(); } }
        public static Bitmap BibliographyStatusFlags_Image_15 { get { return Blank(); } }
        public static Bitmap BibliographyStatusFlags_Image_2 { get { return Blank(); } }
        public static Bitmap BibliographyStatusFlags_Image_3 { get { return Blank(); } }
        public static Bitmap BibliographyStatusFlags_Image_4 { get { return Blank(); } }
        public static Bitmap BibliographyStatusFlags_Image_5 { get { return Blank(); } }
        public static Bitmap BibliographyStatusFlags_Image_6 { get { return Blank(); } }
        public static Bitmap BibliographyStatusFlags_Image_7 { get { return Blank(); } }
        public static Bitmap BibliographyStatusFlags_Image_8 { get { return Blank(); } }
        public static Bitmap BibliographyStatusFlags_Image_9 { get { return Blank(); } }
        public static Bitmap Book { get { return Blank(); } }
        public static Bitmap Collect { get { return Blank(); } }
        public static Bitmap CollectDatabase { get { return Blank(); } }
        public static Bitmap Collection { get { return Blank(); } }
        public static Bitmap Conference { get { return Blank(); } }
        public static Bitmap CreateFolder { get { return Blank(); } }
        public static Bitmap CreateTiLuInactive { get { return Blank(); } }
        public static Bitmap CreateTiLuMouseMove { get { return Blank(); } }
        public static Bitmap CreateTiLuSelected { get { return Blank(); } }
        public static Bitmap DBIMG { get { return Blank(); } }
        public static Bitmap Database { get { return Blank(); } }
        public static Bitmap Degree { get { return Blank(); } }
        public static Bitmap DeleteAll { get { return Blank(); } }
        /// <summary>
        /// Complete and RecyleBin sit among the D names, out of alphabetical order. They behave
        /// exactly like the others and return a fresh blank bitmap on each read.
        /// </summary>
        public static Bitmap Complete { get { return Blank(); } }
        public static Bitmap RecyleBin { get { return Blank(); } }
        public static Bitmap DeleteFromAll { get { return Blank(); } }
        public static Bitmap DeleteFromCurrent { get { return Blank(); } }
        public static Bitmap EBulletin { get { return Blank(); } }
        public static Bitmap EditBibliography { get { return Blank(); } }
        public static Bitmap Exit { get { return Blank(); } }
        public static Bitmap ExportBibliography { get { return Blank(); } }
        public static Bitmap FolderStatistics { get { return Blank(); } }
        public static Bitmap Folders { get { return Blank(); } }
        public static Bitmap GeRenKongJian_JiHuo { get { return Blank(); } }
        public static Bitmap GeRenKongJian_JinYong { get { return Blank(); } }
        public static Bitmap GeRenKongJian_Move { get { return Blank(); } }
        public static Bitmap GeRenKongJian_Normal { get { return Blank(); } }
        public static Bitmap General { get { return Blank(); } }
        public static Bitmap Group_FenXiangTongJi { get { return Blank(); } }
        public static Bitmap Group_InviteMember { get { return Blank(); } }
        public static Bitmap Group_ShareBib { get { return Blank(); } }
        public static Bitmap Group_ShareCard { get { return Blank(); } }
        public static Bitmap Group_ShareFile { get { return Blank(); } }
        public static Bitmap Group_ShengJi { get { return Blank(); } }
        public static Bitmap Home { get { return Blank(); } }
        public static Bitmap ImportBibInactive { get { return Blank(); } }
        public static Bitmap ImportTiLuMouseMove { get { return Blank(); } }
        public static Bitmap ImportTiLuselected { get { return Blank(); } }
        public static Bitmap InMessage_JiHuo { get { return Blank(); } }
        public static Bitmap InMessage_Move { get { return Blank(); } }
        public static Bitmap InMessage_Normal { get { return Blank(); } }
        public static Bitmap InsertToWord { get { return Blank(); } }
        public static Bitmap InsertToWordInactive { get { return Blank(); } }
        public static Bitmap InsertToWordMouseMove { get { return Blank(); } }
        public static Bitmap InsertToWordSelected { get { return Blank(); } }
        public static Bitmap Journal { get { return Blank(); } }
        public static Bitmap Mark { get { return Blank(); } }
        public static Bitmap Navigate { get { return Blank(); } }
        public static Bitmap NewBibliography { get { return Blank(); } }
        public static Bitmap NewMessage_JiHuo { get { return Blank(); } }
        public static Bitmap NewMessage_Move { get { return Blank(); } }
        public static Bitmap NewMessage_Normal { get { return Blank(); } }
        public static Bitmap Newspaper { get { return Blank(); } }
        public static Bitmap Note { get { return Blank(); } }
        public static Bitmap NoteMouseMove { get { return Blank(); } }
        public static Bitmap NoteSelected { get { return Blank(); } }
        public static Bitmap Options { get { return Blank(); } }
        public static Bitmap OwnCG_Move { get { return Blank(); } }
        public static Bitmap OwnCG_Normal { get { return Blank(); } }
        public static Bitmap OwnCG_Select { get { return Blank(); } }
        public static Bitmap Patent { get { return Blank(); } }
        public static Bitmap PersonalPage { get { return Blank(); } }
        public static Bitmap PrivateFolder { get { return Blank(); } }
        public static Bitmap PublicFolder { get { return Blank(); } }
        public static Bitmap Reference { get { return Blank(); } }
        public static Bitmap RegisterSoftware { get { return Blank(); } }
        public static Bitmap Report { get { return Blank(); } }
        public static Bitmap RssSource { get { return Blank(); } }
        public static Bitmap Search { get { return Blank(); } }
        public static Bitmap SearchResult { get { return Blank(); } }
        public static Bitmap SetSearchCriteria { get { return Blank(); } }
        public static Bitmap ShareCount_JiHuo { get { return Blank(); } }
        public static Bitmap ShareCount_JinYong { get { return Blank(); } }
        public static Bitmap ShareCount_Move { get { return Blank(); } }
        public static Bitmap ShareCount_Normal { get { return Blank(); } }
        public static Bitmap ShareFolder { get { return Blank(); } }
        public static Bitmap ShareMouseMove { get { return Blank(); } }
        public static Bitmap ShareToInactive { get { return Blank(); } }
        public static Bitmap ShareToSelected { get { return Blank(); } }
        public static Bitmap Software { get { return Blank(); } }
        public static Bitmap Standard { get { return Blank(); } }
        /// <summary>
        /// Star1 to Star5 are five separate properties. Code that chooses one by a rating has to
        /// map the number to the property name itself.
        /// </summary>
        public static Bitmap Star1 { get { return Blank(); } }
        public static Bitmap Star2 { get { return Blank(); } }
        public static Bitmap Star3 { get { return Blank(); } }
        public static Bitmap Star4 { get { return Blank(); } }
        public static Bitmap Star5 { get { return Blank(); } }
        public static Bitmap StyleCreate { get { return Blank(); } }
        public static Bitmap StyleDel { get { return Blank(); } }
        public static Bitmap StyleManager { get { return Blank(); } }
        public static Bitmap StyleSearch { get { return Blank(); } }
        public static Bitmap StyleUpdate { get { return Blank(); } }
        public static Bitmap ToolMenuBack { get { return Blank(); } }
        public static Bitmap UserRegister { get { return Blank(); } }
        public static Bitmap Waitting { get { return Blank(); } }
        /// <summary>
        /// The lower-case names from here on follow the same rule as the capitalised ones: a fresh
        /// 16×16 transparent bitmap per access.
        /// </summary>
        public static Bitmap arrow_down { get { return Blank(); } }
        public static Bitmap arrow_left { get { return Blank(); } }
        public static Bitmap arrow_up { get { return Blank(); } }
        public static Bitmap askMember { get { return Blank(); } }
        public static Bitmap askMemberEnableFalse { get { return Blank(); } }
        public static Bitmap askMemberMove { get { return Blank(); } }
        public static Bitmap askMemberSelect { get { return Blank(); } }
        public static Bitmap createGroup { get { return Blank(); } }
        public static Bitmap createGroupEnableFalse { get { return Blank(); } }
        public static Bitmap createGroupMove { get { return Blank(); } }
        public static Bitmap createGroupSelect { get { return Blank(); } }
        public static Bitmap cusOnLineHelp_JiHuo { get { return Blank(); } }
        public static Bitmap cusOnLineHelp_JiYong { get { return Blank(); } }
        public static Bitmap cusOnLineHelp_Move { get { return Blank(); } }
        public static Bitmap cusOnLineHelp_Normal { get { return Blank(); } }
        public static Bitmap cus_SystemMessageJiHuo { get { return Blank(); } }
        public static Bitmap cus_SystemMessageJinYong { get { return Blank(); } }
        public static Bitmap cus_SystemMessageMove { get { return Blank(); } }
        public static Bitmap cus_SystemMessageNormal { get { return Blank(); } }
        public static Bitmap help { get { return Blank(); } }
        public static Bitmap help2 { get { return Blank(); } }
        public static Bitmap helpP { get { return Blank(); } }
        public static Bitmap loading7 { get { return Blank(); } }
        public static Bitmap shareBibliography { get { return Blank(); } }
        public static Bitmap shareBibliographyEnableFalse { get { return Blank(); } }
        public static Bitmap shareBibliographyMove { get { return Blank(); } }
        public static Bitmap shareBibliographySelect { get { return Blank(); } }
        public static Bitmap shareCard { get { return Blank(); } }
        public static Bitmap shareCardEnableFalse { get { return Blank(); } }
        public static Bitmap shareCardMove { get { return Blank(); } }
        public static Bitmap shareCardSelect { get { return Blank(); } }
        public static Bitmap shareFile { get { return Blank(); } }
        public static Bitmap shareFileEnableFalse { get { return Blank(); } }
        public static Bitmap shareFileMove { get { return Blank(); } }
        public static Bitmap shareFileSelect { get { return Blank(); } }
        public static Bitmap slave { get { return Blank(); } }
        public static Bitmap slaveMouseMove { get { return Blank(); } }
        public static Bitmap slaveSelected { get { return Blank(); } }
        public static Bitmap systemMessage { get { return Blank(); } }
        public static Bitmap systemMessageEnableFalse { get { return Blank(); } }
        public static Bitmap systemMessageMove { get { return Blank(); } }
        public static Bitmap systemMessageSelect { get { return Blank(); } }
        public static Bitmap templateWord { get { return Blank(); } }
        public static Bitmap templateWps { get { return Blank(); } }
        public static Bitmap tlBtnAddWenJian_Image { get { return Blank(); } }
        public static Bitmap tlBtnCreateTiLu_Image { get { return Blank(); } }
        public static Bitmap tlBtnImportTiLu_Image { get { return Blank(); } }
        public static Bitmap tlBtnInsertToWord_Image { get { return Blank(); } }
        /// <summary>
        /// Last of the image properties. Each one allocates a GDI+ bitmap, so a caller that reads
        /// these in a loop, for example while painting rows, creates a new object every time unless
        /// it keeps the result.
        /// </summary>
        public static Bitmap tlBtnShare_Image { get { return Blank(); } }
    }
}
