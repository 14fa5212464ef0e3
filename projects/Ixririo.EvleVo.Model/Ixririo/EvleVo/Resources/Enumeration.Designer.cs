namespace Ixririo.EvleVo.Resources {
    using System;
    
    
    /// <summary>
    ///   一个强类型的资源类，用于查找本地化的字符串等。
    /// </summary>
    // 此类是由 StronglyTypedResourceBuilder
    // 类通过类似于 ResGen 或 Visual Studio 的工具自动生成的。
    // 若要添加或移除成员，请编辑 .ResX 文件，然后重新运行 ResGen
    // (以 /str 作为命令选项)，或重新生成 VS 项目。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Enumeration {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Enumeration() {
        }
        
        /// <summary>
        ///   返回此类使用的缓存的 ResourceManager 实例。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Ixririo.EvleVo.Resources.Enumeration", typeof(Enumeration).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   对于使用此强类型资源类的所有资源查找
        ///   执行重写当前线程的 CurrentUICulture 属性。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string Ixririo_EvleVo_Model_AutoOpen_NoSet {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.AutoOpen.NoSet", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_AutoOpen_NotOpen {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.AutoOpen.NotOpen", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_AutoOpen_Open {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.AutoOpen.Open", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_BibliographyType_Ancient {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.BibliographyType.Ancient", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_BibliographyType_Archive {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.BibliographyType.Archive", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_BibliographyType_Book {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.BibliographyType.Book", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_BibliographyType_Collection {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.BibliographyType.Collection", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_BibliographyType_Conference {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.BibliographyType.Conference", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_BibliographyType_Database {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.BibliographyType.Database", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_BibliographyType_Degree {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.BibliographyType.Degree", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_BibliographyType_EBulletin {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.BibliographyType.EBulletin", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_BibliographyType_General {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.BibliographyType.General", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_BibliographyType_Journal {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.BibliographyType.Journal", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_BibliographyType_Newspaper {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.BibliographyType.Newspaper", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_BibliographyType_Patent {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.BibliographyType.Patent", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_BibliographyType_Reference {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.BibliographyType.Reference", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_BibliographyType_Report {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.BibliographyType.Report", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_BibliographyType_Software {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.BibliographyType.Software", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_BibliographyType_Standard {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.BibliographyType.Standard", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_ContainJournal_All {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.ContainJournal.All", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_ContainJournal_NoSet {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.ContainJournal.NoSet", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_ContainJournal_Part {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.ContainJournal.Part", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_CorrectHistoryResult_Accept {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.CorrectHistoryResult.Accept", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_CorrectHistoryResult_Refuse {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.CorrectHistoryResult.Refuse", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_CorrectHistoryResult_Untreated {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.CorrectHistoryResult.Untreated", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_CorrectHistoryTable_Bibliography {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.CorrectHistoryTable.Bibliography", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_CorrectHistoryTable_Conference {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.CorrectHistoryTable.Conference", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_CorrectHistoryTable_Journal {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.CorrectHistoryTable.Journal", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_Education_Bachelor {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.Education.Bachelor", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_Education_Doctor {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.Education.Doctor", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_Education_ElementarySchool {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.Education.ElementarySchool", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_Education_JuniorColleage {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.Education.JuniorColleage", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_Education_JuniorHighSchool {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.Education.JuniorHighSchool", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_Education_Master {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.Education.Master", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_Education_NoSet {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.Education.NoSet", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_Education_Other {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.Education.Other", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_Education_Postdoctoral {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.Education.Postdoctoral", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_Education_Secondary {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.Education.Secondary", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_Education_SeniorHighSchool {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.Education.SeniorHighSchool", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_Enumerations_ImpactFactor_NoSet {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.Enumerations.ImpactFactor.NoSet", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_FieldMatchMode_Multiple {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.FieldMatchMode.Multiple", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_FieldMatchMode_Single {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.FieldMatchMode.Single", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_FieldProcessing_None {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.FieldProcessing.None", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_FieldProcessing_RemoveHtml {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.FieldProcessing.RemoveHtml", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_Gender_Female {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.Gender.Female", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_Gender_Male {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.Gender.Male", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_Gender_NoSet {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.Gender.NoSet", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_Gender_Other {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.Gender.Other", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_GroupType_FieldGroup {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.GroupType.FieldGroup", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_GroupType_KeywordGroup {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.GroupType.KeywordGroup", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_GroupType_OrganizationGroup {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.GroupType.OrganizationGroup", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_GroupType_PrivateGroup {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.GroupType.PrivateGroup", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_Layout_Custom {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.Layout.Custom", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_Layout_General {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.Layout.General", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_Layout_Misc {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.Layout.Misc", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_Layout_NF {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.Layout.NF", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_MediaType_Archive {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.MediaType.Archive", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_MediaType_CD {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.MediaType.CD", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_MediaType_DataSheet {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.MediaType.DataSheet", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_MediaType_Degree {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.MediaType.Degree", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_MediaType_Journal {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.MediaType.Journal", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_MediaType_Meeting {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.MediaType.Meeting", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_MediaType_MK {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.MediaType.MK", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_MediaType_Online {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.MediaType.Online", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_MediaType_Other {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.MediaType.Other", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_MediaType_Print {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.MediaType.Print", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_NewsType_CompanyDynamic {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.NewsType.CompanyDynamic", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_NewsType_ItemDeclare {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.NewsType.ItemDeclare", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_NewsType_PolicyCode {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.NewsType.PolicyCode", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_NewsType_SynthesizeReport {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.NewsType.SynthesizeReport", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_OnlineDatabaseType_CN {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.OnlineDatabaseType.CN", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_OnlineDatabaseType_EN {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.OnlineDatabaseType.EN", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_OnlineDatabaseType_NoSet {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.OnlineDatabaseType.NoSet", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_OpenAccessLevel_Choice {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.OpenAccessLevel.Choice", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_OpenAccessLevel_Fee {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.OpenAccessLevel.Fee", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_OpenAccessLevel_Noncommercial {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.OpenAccessLevel.Noncommercial", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_OpenAccessLevel_Postpone {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.OpenAccessLevel.Postpone", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_OpenAccessLevel_RealTime {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.OpenAccessLevel.RealTime", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_OpenAccessLevel_SelfArchiving {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.OpenAccessLevel.SelfArchiving", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_OpenAccessStatus_Choice {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.OpenAccessStatus.Choice", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_OpenAccessStatus_Delayed {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.OpenAccessStatus.Delayed", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_OpenAccessStatus_Fully {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.OpenAccessStatus.Fully", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_OpenAccessStatus_Green {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.OpenAccessStatus.Green", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_OpenAccessStatus_NonOpen {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.OpenAccessStatus.NonOpen", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_OpenAccessStatus_NoSet {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.OpenAccessStatus.NoSet", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_OperationKindType_EditUser {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.OperationKindType.EditUser", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_OperationKindType_EditUserPriority {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.OperationKindType.EditUserPriority", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_OperationKindType_EditUserRole {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.OperationKindType.EditUserRole", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_Periodical_Bimonthly {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.Periodical.Bimonthly", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_Periodical_Monthly {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.Periodical.Monthly", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_Periodical_Nonscheduled {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.Periodical.Nonscheduled", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_Periodical_NoSet {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.Periodical.NoSet", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_Periodical_OnceEveryTenDays {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.Periodical.OnceEveryTenDays", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_Periodical_Quarterly {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.Periodical.Quarterly", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_Periodical_Semiannually {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.Periodical.Semiannually", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_Periodical_Semimonthly {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.Periodical.Semimonthly", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_Periodical_Weekly {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.Periodical.Weekly", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_Periodical_Yearly {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.Periodical.Yearly", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_Profession_Business {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.Profession.Business", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_Profession_NoSet {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.Profession.NoSet", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_Profession_Other {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.Profession.Other", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_Profession_Projector {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.Profession.Projector", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_Profession_Researcher {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.Profession.Researcher", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_Profession_Student {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.Profession.Student", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_Profession_Teacher {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.Profession.Teacher", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_RefStyle_CaseStyleName_KeepOld {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.RefStyle.CaseStyleName.KeepOld", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_RefStyle_CaseStyleName_SentenceFirstLetterCap {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.RefStyle.CaseStyleName.SentenceFirstLetterCap", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_RefStyle_CaseStyleName_TermFirstLetterCap {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.RefStyle.CaseStyleName.TermFirstLetterCap", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_RefStyle_MiddleNameAndNameSeparator_NonSeparator {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.RefStyle.MiddleNameAndNameSeparator.NonSeparator", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_RefStyle_MiddleNameAndNameSeparator_SpacesSeparator {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.RefStyle.MiddleNameAndNameSeparator.SpacesSeparator", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_RefStyle_MiddleNameAndNameSeparator_UserDefined {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.RefStyle.MiddleNameAndNameSeparator.UserDefined", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_RefStyle_NameCapAndAbbre_AllCapitalization {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.RefStyle.NameCapAndAbbre.AllCapitalization", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_RefStyle_NameCapAndAbbre_AllLowerCase {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.RefStyle.NameCapAndAbbre.AllLowerCase", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_RefStyle_NameCapAndAbbre_NameCapitalization {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.RefStyle.NameCapAndAbbre.NameCapitalization", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_RefStyle_PageFormat_ShowFullPage {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.RefStyle.PageFormat.ShowFullPage", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_RefStyle_PageFormat_ShowPageAbbreviations {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.RefStyle.PageFormat.ShowPageAbbreviations", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_RefStyle_PageFormat_ShowStartPage {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.RefStyle.PageFormat.ShowStartPage", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_RefStyle_ParagraphUnit_Character {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.RefStyle.ParagraphUnit.Character", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_RefStyle_ParagraphUnit_Line {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.RefStyle.ParagraphUnit.Line", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_RefStyle_ParagraphUnit_Millimeter {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.RefStyle.ParagraphUnit.Millimeter", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_RefStyle_ParagraphUnit_Points {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.RefStyle.ParagraphUnit.Points", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_RefStyle_ReferenceSort_ASC {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.RefStyle.ReferenceSort.ASC", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_RefStyle_ReferenceSort_DESC {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.RefStyle.ReferenceSort.DESC", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_RefStyle_ReferenceSystem_AuthorYear {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.RefStyle.ReferenceSystem.AuthorYear", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_RefStyle_ReferenceSystem_CodeOrder {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.RefStyle.ReferenceSystem.CodeOrder", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_RefStyle_TitleCapitalType_KeepOld {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.RefStyle.TitleCapitalType.KeepOld", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_RefStyle_TitleCapitalType_SentenceFirstLetterCap {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.RefStyle.TitleCapitalType.SentenceFirstLetterCap", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_RefStyle_TitleCapitalType_TermFirstLetterCap {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.RefStyle.TitleCapitalType.TermFirstLetterCap", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_Source_Crawler {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.Source.Crawler", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_Source_Direct {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.Source.Direct", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_Source_EditorDirect {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.Source.EditorDirect", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_Source_Import {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.Source.Import", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_Source_NoSet {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.Source.NoSet", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_Source_PublishDirect {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.Source.PublishDirect", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_Source_Shared {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.Source.Shared", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_StyleOfPage_ByIssue {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.StyleOfPage.ByIssue", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_StyleOfPage_ByIssueByPager {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.StyleOfPage.ByIssueByPager", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_StyleOfPage_ByPager {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.StyleOfPage.ByPager", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_StyleOfPage_Other {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.StyleOfPage.Other", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_StyleType_Conference {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.StyleType.Conference", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_StyleType_Degree {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.StyleType.Degree", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_StyleType_Institute {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.StyleType.Institute", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_StyleType_Journal {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.StyleType.Journal", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_StyleType_NoSet {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.StyleType.NoSet", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_UrlMatchMode_Normal {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.UrlMatchMode.Normal", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_UrlMatchMode_Regex {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.UrlMatchMode.Regex", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_UserTitle_Intermediate {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.UserTitle.Intermediate", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_UserTitle_NoSet {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.UserTitle.NoSet", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_UserTitle_Primary {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.UserTitle.Primary", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Model_UserTitle_Senior {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Model.UserTitle.Senior", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Server_CorrectHistoryResult_Accept {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Server.CorrectHistoryResult.Accept", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Server_CorrectHistoryResult_Refuse {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Server.CorrectHistoryResult.Refuse", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Server_CorrectHistoryResult_Untreated {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Server.CorrectHistoryResult.Untreated", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Server_CorrectHistoryTable_Bibliography {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Server.CorrectHistoryTable.Bibliography", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Server_CorrectHistoryTable_Conference {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Server.CorrectHistoryTable.Conference", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Server_Mailer_Folder_Drafts {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Server.Mailer.Folder.Drafts", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Server_Mailer_Folder_Inbox {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Server.Mailer.Folder.Inbox", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Server_Mailer_Folder_Outbox {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Server.Mailer.Folder.Outbox", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Server_Mailer_Folder_RecycleBin {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Server.Mailer.Folder.RecycleBin", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Server_Mailer_Folder_Sent {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Server.Mailer.Folder.Sent", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Server_Mailer_Folder_Unspecified {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Server.Mailer.Folder.Unspecified", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Server_Mailer_Priority_High {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Server.Mailer.Priority.High", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Server_Mailer_Priority_Low {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Server.Mailer.Priority.Low", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Server_Mailer_Priority_Normal {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Server.Mailer.Priority.Normal", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Server_Mailer_RequestStatus_Completed {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Server.Mailer.RequestStatus.Completed", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Server_Mailer_RequestStatus_Ignored {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Server.Mailer.RequestStatus.Ignored", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Server_Mailer_RequestStatus_Pending {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Server.Mailer.RequestStatus.Pending", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Server_Mailer_VIA_Both {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Server.Mailer.VIA.Both", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Server_Mailer_VIA_Email {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Server.Mailer.VIA.Email", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Server_Mailer_VIA_Inner {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Server.Mailer.VIA.Inner", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Server_Model_AcceptedType_Accepted {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Server.Model.AcceptedType.Accepted", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Server_Model_AcceptedType_NotSet {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Server.Model.AcceptedType.NotSet", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Server_Model_AcceptedType_Pending {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Server.Model.AcceptedType.Pending", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Server_Model_AcceptedType_Refuse {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Server.Model.AcceptedType.Refuse", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Server_Model_PaymentStatusType_Fail {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Server.Model.PaymentStatusType.Fail", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Server_Model_PaymentStatusType_Pending {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Server.Model.PaymentStatusType.Pending", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Server_Model_PaymentStatusType_Success {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Server.Model.PaymentStatusType.Success", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Server_Model_PaymentStatusType_Untreated {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Server.Model.PaymentStatusType.Untreated", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Server_Model_ProcessStateType_Pending {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Server.Model.ProcessStateType.Pending", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Server_Model_ProcessStateType_Processed {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Server.Model.ProcessStateType.Processed", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Server_Model_ProcessStateType_Untreated {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Server.Model.ProcessStateType.Untreated", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Server_Model_Style_StyleType_Conference {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Server.Model.Style.StyleType.Conference", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Server_Model_Style_StyleType_Degree {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Server.Model.Style.StyleType.Degree", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Server_Model_Style_StyleType_Institute {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Server.Model.Style.StyleType.Institute", resourceCulture);
            }
        }
        
        public static string Ixririo_EvleVo_Server_Model_Style_StyleType_Journal {
            get {
                return ResourceManager.GetString("Ixririo.EvleVo.Server.Model.Style.StyleType.Journal", resourceCulture);
            }
        }
    }
}
