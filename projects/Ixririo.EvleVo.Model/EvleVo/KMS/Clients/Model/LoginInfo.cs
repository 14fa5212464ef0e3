/*
 * Carries the values a login needs: the Guid of the resolver being logged into, a user name and a
 * password, plus one spare int and one spare string. Each is a private field behind a plain
 * get/set, with no checks.
 */
using System;

namespace EvleVo.KMS.Clients.Model
{
    /// <summary>
    /// 登录时需要的信息
    /// </summary>
    public class LoginInfo
    {
        /// <summary>
        /// 解析器Id
        /// </summary>
        private Guid resolverID;

        /// <summary>
        /// Starts as Guid.Empty until a caller sets it.
        /// </summary>
        public Guid ResolverID
        {
            get { return resolverID; }
            set { resolverID = value; }
        }

        /// <summary>
        /// 用户名
        /// </summary>
        private string userName;

        public string UserName
        {
            get { return userName; }
            set { userName = value; }
        }

        /// <summary>
        /// 密码
        /// </summary>
        private string password;

        public string Password
        {
            get { return password; }
            set { password = value; }
        }

        /// <summary>
        /// 整数
        /// </summary>
         private int holdDataInt;

        /// <summary>
        /// The spare values start at 0 and null and have no fixed meaning here.
        /// </summary>
        public int HoldDataInt
        {
            get { return holdDataInt; }
            set { holdDataInt = value; }
        }

        /// <summary>
        /// 字符
        /// </summary>
        private string holdDataString;

        public string HoldDataString
        {
            get { return holdDataString; }
            set { holdDataString = value; }
        }
    }
}
