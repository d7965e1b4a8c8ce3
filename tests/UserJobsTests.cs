/*
 * Runs the user-management operations end to end, mostly as the seeded SUPERADMIN: adding,
 * deleting and updating users, setting the login default, listing users by the caller's scope,
 * reading one user and reading a user's organization, unit and profile tree. Answers are checked
 * both through the service's own reads, via GetOne, and through direct table queries with
 * ServiceFixture.Sql, so a test sees what was stored and not only what was answered. Each test
 * works on users made with NewId or AddUser, so rows left by other tests do not change its counts.
 */
using ServiceInterface.UsrManager.DataContracts;
using ServiceInterface.UsrManager.MessageContracts;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace UsrManager.Tests
{
    [Collection("service")]
    public class UserJobsTests
    {
        private readonly ServiceFixture F;

        public UserJobsTests(ServiceFixture poFixture)
        {
            F = poFixture;
        }

        /// <summary>
        /// Returns the User of the response; the tests take null as "no such user".
        /// </summary>
        private User GetOne(string pUsrId)
        {
            return F.Service.GetOneUser(F.As(new GetOneUsrRequest { ProfId = "SUPERADMIN", UserId = pUsrId })).User;
        }

        [Fact]
        public void UsrAdd_WithAndWithoutVerticals()
        {
            // NewId appends the first 10 hex digits of a GUID, so "p" yields an 11-character id.
            string szPlain = ServiceFixture.NewId("p"), szVertical = ServiceFixture.NewId("v");

            Assert.True(F.Service.UsrAdd(F.As(new AddUsrRequest { ProfId = "SUPERADMIN", User = new User { UsrId = szPlain, UsrFirstName = "Ana" } })).Result);
            Assert.True(F.Service.UsrAdd(F.As(new AddUsrRequest
            {
                ProfId = "SUPERADMIN",
                User = new User { UsrId = szVertical, UsrFirstName = "Luis" },
                Verticals = new List<Vertical> { new Vertical { Id = "V1", Description = "Salud", UserType = "T1" } }
            })).Result);

            Assert.Equal("Ana", GetOne(szPlain).UsrFirstName);
            Assert.Equal("Luis", GetOne(szVertical).UsrFirstName);
            // The user added without verticals must have no USR_UserVertical row, the other one
            // row carrying the UserType sent.
            Assert.Equal(0, ServiceFixture.Sql<int>("SELECT COUNT(*) FROM USR_UserVertical WHERE UsrId = @id", new { id = szPlain }));
            Assert.Equal("T1", ServiceFixture.Sql<string>("SELECT UserType FROM USR_UserVertical WHERE UsrId = @id AND VerticalId = 'V1'", new { id = szVertical }));
        }

        [Fact]
        public void UsrDelete_RemovesTheUserAndWhatHangsOnIt()
        {
            string szUsrId = F.AddUser("ORG1", "UO12", "ADMIN");

            Assert.True(F.Service.UsrDelete(F.As(new UsrDeleteRequest { ProfId = "SUPERADMIN", pUsrId = szUsrId })).Result);

            Assert.Null(GetOne(szUsrId));
            // The sum is zero only if neither the unit memberships nor the profile rows of the
            // user remain.
            Assert.Equal(0, ServiceFixture.Sql<int>("SELECT COUNT(*) FROM USR_UserUo WHERE UsrId = @id", new { id = szUsrId })
                + ServiceFixture.Sql<int>("SELECT COUNT(*) FROM USR_UserProfile WHERE UsrId = @id", new { id = szUsrId }));
        }

        [Fact]
        public void UsrUpdateProperties_AnswersWithTheStoredUser()
        {
            string szUsrId = F.AddUser("ORG1", "UO12", "ADMIN");

            // Only the first name and e-mail are sent; the answer must carry the stored user.
            User oUser = F.Service.UsrUpdateProperties(F.As(new UsrUpdateRequest
            {
                ProfId = "SUPERADMIN",
                User = new User { UsrId = szUsrId, UsrFirstName = "Eva", UsrEMail = "eva@example.org" }
            })).User;

            Assert.Equal(szUsrId, oUser.UsrId);
            Assert.Equal("eva@example.org", oUser.UsrEMail);
            Assert.Equal("Eva", GetOne(szUsrId).UsrFirstName);
            // Login still succeeds with the password AddUser set, though the update sent none; 36
            // is the length of a GUID in its hyphenated form.
            Assert.Equal(36, F.Login(szUsrId, "pwd").SessionToken.Length);
        }

        [Fact]
        public void UsrSetLoginDefault_IsWhatTheNextLoginReturns()
        {
            string szUsrId = F.AddUser("ORG2", "UO21", "USER");

            // The user joined UO21 as USER; the default moves to UO22 as ADMIN, a unit AddUser did
            // not join, and login must report the new default.
            F.Service.UsrSetLoginDefault(F.As(new UsrSetLoginDefaultRequest { ProfId = "SUPERADMIN", pOrgId = "ORG2", pUoId = "UO22", pProfId = "ADMIN", pUsrId = szUsrId }));

            UserInfo oInfo = F.Login(szUsrId, "pwd").User;
            Assert.Equal("ORG2", oInfo.DefaultOrganization.OrgId);
            Assert.Equal("UO22", oInfo.DefaultOperationalUnit.UoId);
            Assert.Equal("ADMIN", oInfo.DefaultProfile.Id);
        }

        [Fact]
        public void GetUsrs_AllForSuperadmin_OnlyTheCallersOrganizationsOtherwise()
        {
            // Both users are in ORG2, in different units; only the first, with profile ADMIN,
            // calls GetUsrs.
            string szAdmin = F.AddUser("ORG2", "UO21", "ADMIN"), szColleague = F.AddUser("ORG2", "UO22", "USER");
            string szToken = F.Login(szAdmin, "pwd").SessionToken;

            List<string> oAll = F.Service.GetUsrs(F.As(new GetUsrRequest { ProfId = "SUPERADMIN" })).Users.Select(p => p.UsrId).ToList();
            List<string> oOwn = F.Service.GetUsrs(F.As(new GetUsrRequest { ProfId = "ADMIN" }, szAdmin, szToken)).Users.Select(p => p.UsrId).ToList();

            Assert.Contains(ServiceFixture.ADMIN, oAll);
            Assert.Contains(szColleague, oAll);
            Assert.Contains(szColleague, oOwn);
            // The seeded admin is listed for SUPERADMIN but not for an ADMIN of ORG2, so the
            // filter goes by the caller's organizations.
            Assert.DoesNotContain(ServiceFixture.ADMIN, oOwn);
        }

        [Fact]
        public void GetOneUser_NoUserWhenAbsent()
        {
            Assert.Equal("Super", GetOne(ServiceFixture.ADMIN).UsrFirstName);
            // An id never added yields a null User, not a fault.
            Assert.Null(GetOne(ServiceFixture.NewId("none")));
        }

        [Fact]
        public void GetOrgUoProfByUser_TreeWithTheLoginDefault()
        {
            string szUsrId = F.AddUser("ORG2", "UO21", "USER");
            F.Service.UsrSetLoginDefault(F.As(new UsrSetLoginDefaultRequest { ProfId = "SUPERADMIN", pOrgId = "ORG2", pUoId = "UO22", pProfId = "ADMIN", pUsrId = szUsrId }));

            // Setting the default in UO22 adds that unit to the tree, so the one organization must
            // list UO21 with USER and UO22 with ADMIN, in that order, and only the login default
            // profile has Default set.
            OrgUoProf oOrg = Assert.Single(F.Service.GetOrgUoProfByUser(F.As(new GetOrgUoProfRequest { ProfId = "SUPERADMIN", pUsrId = szUsrId })).ListOrgUoProf);

            Assert.Equal("Organización Dos", oOrg.OrgDescription);
            Assert.Equal(new[] { "UO21", "UO22" }, oOrg.UnidOperProfiles.Select(p => p.UoId));
            Profile oUser = Assert.Single(oOrg.UnidOperProfiles[0].Profiles);
            Profile oAdmin = Assert.Single(oOrg.UnidOperProfiles[1].Profiles);
            Assert.Equal("USER", oUser.Id);
            Assert.False(oUser.Default);
            Assert.Equal("ADMIN", oAdmin.Id);
            Assert.True(oAdmin.Default);
        }
    }
}
