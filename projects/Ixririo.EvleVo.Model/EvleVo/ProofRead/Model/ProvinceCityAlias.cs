namespace EvleVo.ProofRead.Model
{
    public class ProvinceCityAlias
    {
        #region property
        public string ProvinceOrCityAlias { get; set; }

        public int ProvinceCityID { get; set; }

        /// <summary>
        /// Bool flag telling whether ProvinceCityID refers to a province or a city.
        /// </summary>
        public bool ProvinceOrCity { get; set; }
        #endregion
    }
}
