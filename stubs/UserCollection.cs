// Stand-in for the outside entities library that ProfUsersBL.cs imports: a plain collection of users
// with their organizations, units and verticals, holding only the members this project uses.
using System.Collections.Generic;

namespace JALREVIK.BPMSuite.Common.Entities.UserManagerUserOrgUo
{
    /// <summary>
    /// Users handed between the business and data layers.
    /// </summary>
    public class UserCollection : List<User>
    {
    }

    /// <summary>
    /// One user.
    /// </summary>
    public class User
    {
        public string UsrId { get; set; }
        public string UsrFirstName { get; set; }
        public string UsrLastName { get; set; }
        public string UsrEMail { get; set; }
        public string UsrGender { get; set; }
        public string UsrValidate { get; set; }
        public List<UserOrg> Orgs { get; set; }
        public List<UserVertical> Verticals { get; set; }
    }

    /// <summary>
    /// An organization of a user, with the ids of its units.
    /// </summary>
    public class UserOrg
    {
        public string OrgId { get; set; }
        public List<string> UoIds { get; set; }
    }

    /// <summary>
    /// A vertical of a user.
    /// </summary>
    public class UserVertical
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string UserSecondaryProfile { get; set; }
    }
}
