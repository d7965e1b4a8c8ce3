/*
 * Exercises the organization, unit, profile and profile-vertical operations against data that
 * holds ORG1 and ORG2 with two units each. The read tests pin both content and order. The write
 * tests make fresh users, apply a change, and confirm it through the service and through direct
 * SQL on USR_UserUo and USR_UserVertical. The last test checks that callers outside the target
 * organization are refused and that nothing is stored.
 */
using ServiceInterface.UsrManager.DataContracts;
using ServiceInterface.UsrManager.MessageContracts;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using Xunit;

namespace UsrManager.Tests
{
    [Collection("service")]
    public class OrgUoProfJobsTests
    {
        private readonly ServiceFixture F;

        public OrgUoProfJobsTests(ServiceFixture poFixture)
        {
            F = poFixture;
        }

        /// <summary>
        /// Places the user in one organization and one unit with one vertical named Finanzas. The
        /// same object then serves as both a user entry and a vertical entry in assignment
        /// requests.
        /// </summary>
        private static User UserIn(string pUsrId, string pOrgId, string pUoId, string pVerticalId)
        {
            return new User
            {
                UsrId = pUsrId,
                oListOrg = new List<Org> { new Org { OrgId = pOrgId, oListUnidOper = new List<UnidOper> { new UnidOper { UoId = pUoId } } } },
                ListVertical = new List<Vertical> { new Vertical { Id = pVerticalId, Name = "Finanzas" } }
            };
        }

        private List<string> UsersOf(string pProfId)
        {
            return F.Service.GetUserByProf(F.As(new GetUserByProfRequest { ProfId = pProfId })).Users.Select(p => p.UsrId).ToList();
        }

        [Fact]
        public void GetOrgs_AllOrganizations()
        {
            List<Org> oOrgs = F.Service.GetOrgs(F.As(new GetOrgRequest { ProfId = "ADMIN" })).Orgs;

            // Order matters: ORG1 comes before ORG2.
            Assert.Equal(new[] { "ORG1", "ORG2" }, oOrgs.Select(p => p.OrgId));
            Assert.Equal("Organización Dos", oOrgs[1].OrgDescription);
        }

        [Fact]
        public void GetUos_GetUosByOrg_GetUosOrg()
        {
            // GetUos returns all four units, and GetUosByOrg narrows the list to ORG2's two.
            Assert.Equal(new[] { "UO11", "UO12", "UO21", "UO22" }, F.Service.GetUos(F.As(new GetUoRequest { ProfId = "ADMIN" })).Uos.Select(p => p.UoId));
            Assert.Equal(new[] { "UO21", "UO22" }, F.Service.GetUosByOrg(F.As(new GetUoRequest { ProfId = "ADMIN", OrgId = "ORG2" })).Uos.Select(p => p.UoId));

            // The second unit of ORG1 also carries its organization's description.
            UnidOperOrg oUo = F.Service.GetUosOrg(F.As(new GetUosOrgRequest { OrgId = "ORG1" })).Uos[1];
            Assert.Equal("UO12", oUo.UoId);
            Assert.Equal("Unidad Dos de la Organización Uno", oUo.UoDescription);
            Assert.Equal("Organización Uno", oUo.OrgUoDescription);
        }

        [Fact]
        public void GetProfsByOrgUo_TheProfilesOfferedInTheUnit()
        {
            // UO11 of ORG1 offers three profiles in this order. UO21 of ORG2 offers two, which are
            // compared by description.
            Assert.Equal(new[] { "ADMIN", "SUPERADMIN", "USER" },
                F.Service.GetProfsByOrgUo(F.As(new GetProfRequest { ProfId = "ADMIN", OrgId = "ORG1", UoId = "UO11" })).Profs.Select(p => p.Id));
            Assert.Equal(new[] { "Administrador", "Usuario" },
                F.Service.GetProfsByOrgUo(F.As(new GetProfRequest { ProfId = "ADMIN", OrgId = "ORG2", UoId = "UO21" })).Profs.Select(p => p.Description));
        }

        [Fact]
        public void UserAddToUoByOrg_AddsThenUpdates()
        {
            string szUsrId = ServiceFixture.NewId("uo");
            F.Service.UsrAdd(F.As(new AddUsrRequest { ProfId = "SUPERADMIN", User = new User { UsrId = szUsrId } }));

            // Sends the same assignment twice, first active and then inactive. Both calls must
            // succeed.
            foreach (bool bActivo in new[] { true, false })
                Assert.True(F.Service.UserAddToUoByOrg(F.As(new AddUsrToUoRequest { ProfId = "ADMIN", OrgId = "ORG1", UoId = "UO12", UsrIdUo = szUsrId, Activo = bActivo })).Result);

            // One row remains and it holds the second value, so repeating an assignment updates
            // the row instead of inserting another.
            Assert.Equal(1, ServiceFixture.Sql<int>("SELECT COUNT(*) FROM USR_UserUo WHERE UsrId = @id", new { id = szUsrId }));
            Assert.False(ServiceFixture.Sql<bool>("SELECT Activo FROM USR_UserUo WHERE UsrId = @id", new { id = szUsrId }));
        }

        [Fact]
        public void UsersAddToProfileVertical_AssignsThenUnassigns_GetUserByProfFollows()
        {
            string szUsrId = ServiceFixture.NewId("pv");
            F.Service.UsrAdd(F.As(new AddUsrRequest { ProfId = "SUPERADMIN", User = new User { UsrId = szUsrId } }));
            List<User> oUser = new List<User> { UserIn(szUsrId, "ORG1", "UO12", "V7") };

            // Passing oUser as both AssignedUsers and AssignedVerticals assigns the profile and
            // stores vertical V7 with its name.
            Assert.True(F.Service.UsersAddToProfileVertical(F.As(new AddUsrToProfVertRequest { ProfId = "SUPERADMIN", UsrProfId = "ADMIN", AssignedUsers = oUser, AssignedVerticals = oUser })).Result);
            Assert.Contains(szUsrId, UsersOf("ADMIN"));
            Assert.Equal("Finanzas", ServiceFixture.Sql<string>("SELECT VerticalName FROM USR_UserVertical WHERE UsrId = @id AND VerticalId = 'V7'", new { id = szUsrId }));

            // The UnAssigned lists undo both changes: the user drops out of ADMIN and no vertical
            // row is left.
            F.Service.UsersAddToProfileVertical(F.As(new AddUsrToProfVertRequest { ProfId = "SUPERADMIN", UsrProfId = "ADMIN", UnAssignedUsers = oUser, UnAssignedVerticals = oUser }));
            Assert.DoesNotContain(szUsrId, UsersOf("ADMIN"));
            Assert.Equal(0, ServiceFixture.Sql<int>("SELECT COUNT(*) FROM USR_UserVertical WHERE UsrId = @id", new { id = szUsrId }));
        }

        [Fact]
        public void UsersAddToProfileVertical_ForeignOrganizationIsRefused()
        {
            string szAdmin = F.AddUser("ORG2", "UO21", "ADMIN"), szUsrId = F.AddUser("ORG2", "UO22", "USER");
            string szNoOrg = ServiceFixture.NewId("no");
            // This caller is created with only an id and a password, so it belongs to no
            // organization.
            F.Service.UsrAdd(F.As(new AddUsrRequest { ProfId = "SUPERADMIN", User = new User { UsrId = szNoOrg, UsrPwd = "pwd" } }));
            List<User> oUser = new List<User> { UserIn(szUsrId, "ORG1", "UO11", "V1") };

            // A caller of ORG2 alone, and a caller of no organization at all.
            foreach (string szCaller in new[] { szAdmin, szNoOrg })
            {
                string szToken = F.Login(szCaller, "pwd").SessionToken;
                // The request targets a user listed under ORG1, which neither caller belongs to.
                // LanguageId "en" fixes the English message.
                FaultException oFault = Assert.ThrowsAny<FaultException>(() => F.Service.UsersAddToProfileVertical(F.As(
                    new AddUsrToProfVertRequest { ProfId = "ADMIN", UsrProfId = "ADMIN", AssignedUsers = oUser, LanguageId = "en" }, szCaller, szToken)));

                Assert.Equal("The user's organization is not valid.", oFault.Message);
            }
            // Neither refused call stored anything: the user still does not hold ADMIN.
            Assert.DoesNotContain(szUsrId, UsersOf("ADMIN"));
        }
    }
}
