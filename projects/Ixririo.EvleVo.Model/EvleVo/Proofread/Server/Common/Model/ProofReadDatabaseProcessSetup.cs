/*
 * Describes one process program made of several values: its integer ID, its name, strings for the
 * supported bibliography types and languages, and the ProgramSet and ClassName strings. The class
 * is marked [Serializable], so runtime serialization writes its private fields. Renaming any of
 * these fields therefore changes the serialized form.
 */
using System;


namespace EvleVo.Proofread.Server.Common.Model
{
    [Serializable]
    public class ProofReadDatabaseProcessSetup
    { 
        int databasepPocessprogramID;

        public int DatabasepPocessprogramID
        {
            get { return databasepPocessprogramID; }
            set { databasepPocessprogramID = value; }
        }
        string processPragramName;

        public string ProcessPragramName
        {
            get { return processPragramName; }
            set { processPragramName = value; }
        }

        string bibTypeSupported;

        public string BibTypeSupported
        {
            get { return bibTypeSupported; }
            set { bibTypeSupported = value; }
        }

        string languangeSupported;

        public string LanguangeSupported
        {
            get { return languangeSupported; }
            set { languangeSupported = value; }
        }
        string programSet;

        public string ProgramSet
        {
            get { return programSet; }
            set { programSet = value; }
        }
        string className;

        public string ClassName
        {
            get { return className; }
            set { className = value; }
        }
    }
}
