/*
 * Stores one environment setting for a process program. The setting holds its row Id, the
 * program's integer ID, and the setting name and value as strings. Each value sits behind a plain
 * get/set property.
 */
namespace EvleVo.Proofread.Server.Common.Model
{
	public class ProofReadDatabasesEnvironments
	{
        private int id;

        /// <summary>
        /// 对应库中的Id
        /// </summary>
        public int ID
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// Many settings can share one program ID. Nothing here requires KeyName to be unique
        /// within a program.
        /// </summary>
        private int _databasepPocessprogramID;

        /// <summary>
        /// 已提交校检引擎名称ID
        /// </summary>
        public int DatabasepPocessprogramID
        {
            get { return _databasepPocessprogramID; }
            set { _databasepPocessprogramID = value; }
        }

        private string keyName;

        /// <summary>
        /// 已提交校检引擎定义的环境设置变量名
        /// </summary>
        public string KeyName
        {
            get { return keyName; }
            set { keyName = value; }
        }

        private string keyValue;

        /// <summary>
        /// 已提交校检引擎定义的环境设置变量值
        /// </summary>
        public string KeyValue
        {
            get { return keyValue; }
            set { keyValue = value; }
        }
	}
}
