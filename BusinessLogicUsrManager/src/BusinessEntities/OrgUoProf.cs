using System.Collections.Generic;

namespace BusinessEntities.UsrManager.OrgUoProf
{
    /// <summary>
    /// Organization of a user with the units where the user holds profiles.
    /// </summary>
    public class OrgUoProfBE
    {
        public string OrgId { get; set; }
        public string OrgDescription { get; set; }
        public List<UoProfBE> ListUoProfBE { get; set; }
    }

    /// <summary>
    /// Operational unit with the profiles the user holds there.
    /// </summary>
    public class UoProfBE
    {
        public string UoId { get; set; }
        public string UoDescription { get; set; }
        public List<ProfBE> ListProfBE { get; set; }
    }

    /// <summary>
    /// Profile; Default marks the user's login default.
    /// </summary>
    public class ProfBE
    {
        public string ProfID { get; set; }
        public string ProfDescription { get; set; }
        public bool Default { get; set; }
    }
}
