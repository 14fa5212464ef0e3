/*
 * Serializable holder for three arrays, of combo names, organization names and PersonalService
 * items; nothing ties their lengths together.
 */
using System;

namespace Ixririo.EvleVo.Model
{
    [Serializable]
    public class PersonalCombo
    {
        public string[] ComboName
        {
            get;
            set;
        }
        public string[] OrganizationName
        {
            get;
            set;
        }
        public PersonalService[] PersonalService
        {
            get;
            set;
        }
    }
}
