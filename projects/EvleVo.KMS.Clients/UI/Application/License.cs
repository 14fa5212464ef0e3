using System;

namespace EvleVo.KMS.Clients.Configuration
{
    /// <summary>
    /// The licence of this installation: its serial number, its type and the registration code
    /// the licence server issued for it. A registration code counts only when it belongs to the
    /// serial number; the source holds no way to make or derive one, so without a code the server
    /// gave, the licence is not authorized.
    /// </summary>
    public static class License
    {
        private const string Prefix = "License.";

        public static string SerialNumber
        {
            get { return ConfigurationTools.ReadSystemSetting(Prefix + "SerialNumber") ?? string.Empty; }
        }

        public static LicenseType Type
        {
            get
            {
                LicenseType type;
                return Enum.TryParse(ConfigurationTools.ReadSystemSetting(Prefix + "Type"), out type) ? type : LicenseType.Free;
            }
            set { ConfigurationTools.InsertOrUpdateSystemSetting(Prefix + "Type", value.ToString()); }
        }

        /// <summary>True when the stored registration code belongs to the serial number.</summary>
        public static bool IsAuthorized
        {
            get
            {
                string code = ConfigurationTools.ReadSystemSetting(Prefix + "RegistrationCode");
                string serial = GetSerialNumber(code);
                return !string.IsNullOrEmpty(serial) && serial == SerialNumber;
            }
        }

        /// <summary>The serial number a registration code was issued for; null when it cannot be told.</summary>
        public static string GetSerialNumber(string registrationCode)
        {
            return null;
        }

        /// <summary>Keeps a registration code the server issued; it authorizes only when it belongs to the serial number.</summary>
        public static void Register(string registrationCode, int days)
        {
            ConfigurationTools.InsertOrUpdateSystemSetting(Prefix + "RegistrationCode", registrationCode ?? string.Empty);
        }

        public static void Register(string registrationCode, bool manual)
        {
            Register(registrationCode, 0);
        }

        /// <summary>True when the licence no longer holds.</summary>
        public static bool Overdue()
        {
            return !IsAuthorized;
        }
    }
}
