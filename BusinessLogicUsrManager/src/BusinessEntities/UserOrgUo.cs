/*
 * Plain data holders for a user, its organizations with their operational units, and its
 * verticals. UsrDAC sends only part of UserBE to storage, through GetUserParameters. UsrDAC.UsrAdd
 * also takes the verticals as a separate list instead of reading ListVerticalBE.
 */
using System;
using System.Collections.Generic;

namespace BusinessEntities.UsrManager.UserOrgUo
{
    /// <summary>
    /// User with its organizations and verticals.
    /// </summary>
    public class UserBE
    {
        /// <summary>
        /// GetUserParameters does not send UsrDate, UsrDateUtc, UsrLastUpdate, UsrLastUpdateUtc or
        /// UsrValidate, so UsrAdd and UsrUpdateProperties never store them.
        /// </summary>
        public DateTime UsrDate { get; set; }
        public DateTime UsrDateUtc { get; set; }
        public byte[] UsrDefinition { get; set; }
        public string UsrEMail { get; set; }
        public string UsrFirstName { get; set; }
        public string UsrGender { get; set; }
        public string UsrId { get; set; }
        public string UsrLastName { get; set; }
        public DateTime UsrLastUpdate { get; set; }
        public DateTime UsrLastUpdateUtc { get; set; }
        public string UsrPicContentType { get; set; }
        public byte[] UsrPicture { get; set; }
        public string UsrPwd { get; set; }
        public string UsrValidate { get; set; }
        /// <summary>
        /// UsrDAC reads neither list; the verticals to store reach UsrAdd as its own parameter.
        /// </summary>
        public List<OrgBE> ListOrgBE { get; set; }
        public List<VerticalBE> ListVerticalBE { get; set; }
    }

    /// <summary>
    /// Organization with its operational units.
    /// </summary>
    public class OrgBE
    {
        public string OrgId { get; set; }
        public string OrgDescription { get; set; }
        public string UsrIdParent { get; set; }
        public List<UnidOperBE> ListUnidOperBE { get; set; }
    }

    /// <summary>
    /// Operational unit.
    /// </summary>
    public class UnidOperBE
    {
        public string UoId { get; set; }
        public string UoDescription { get; set; }
    }

    /// <summary>
    /// Operational unit with the description of its organization.
    /// </summary>
    public class UnidOperOrgBE
    {
        public string UoId { get; set; }
        public string UoDescription { get; set; }
        public string OrgUoDescription { get; set; }
    }

    /// <summary>
    /// Vertical of a user.
    /// </summary>
    public class VerticalBE
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// UsrDAC.UsrAdd stores this value. ProfUsersDAC sends null in its place when it assigns
        /// verticals.
        /// </summary>
        public string UserType { get; set; }
        public string UserSecondaryProfile { get; set; }
    }
}
