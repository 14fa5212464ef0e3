/*
 * Groups a role's id and name with the array of licenses attached to that role.
 */
using System;

namespace Ixririo.EvleVo.Model
{
    [Serializable]
    public class RoleDataModel
    {
        public string RoleId { get; set; }

        public string Role { get; set; }

        public NFLicense[] Licenses { get; set; }

    }
}
