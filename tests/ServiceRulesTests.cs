/*
 * Checks the rules the service applies around every operation: session tokens must belong to the
 * calling user, single operations can be switched off in the database, permission faults come in
 * the request's or the user's language, each call is logged even when it fails, and errors that
 * are not faults reach the client only as a generic fault. Every test calls the host shared
 * through the "service" collection, so tests that change tables restore them in a finally block,
 * keeping later tests unaffected even when an assertion fails.
 */
using ServiceInterface.UsrManager.MessageContracts;
using System;
using System.ServiceModel;
using Xunit;

namespace UsrManager.Tests
{
    [Collection("service")]
    public class ServiceRulesTests
    {
        private readonly ServiceFixture F;

        public ServiceRulesTests(ServiceFixture poFixture)
        {
            F = poFixture;
        }

        /// <summary>
        /// Runs the call and returns the message of the fault it must throw; ThrowsAny also accepts
        /// derived types such as FaultException&lt;T&gt;, and the test fails if the call returns
        /// normally.
        /// </summary>
        private static string FaultOf(Action poCall)
        {
            return Assert.ThrowsAny<FaultException>(poCall).Message;
        }

        [Fact]
        public void Session_TokenNotIssuedToTheUserIsRefused()
        {
            // This user exists only so that the admin's valid token can be presented under a user
            // it was not issued to.
            string szOther = F.AddUser("ORG1", "UO12", "ADMIN");

            // A random GUID was never issued, and LanguageId "en" selects English; the second call
            // sends no LanguageId and gets the Spanish text.
            Assert.Equal("The session is not valid.", FaultOf(() => F.Service.GetOrgs(F.As(new GetOrgRequest { ProfId = "ADMIN", LanguageId = "en" }, pToken: Guid.NewGuid().ToString()))));
            Assert.Equal("La sesión no es válida.", FaultOf(() => F.Service.GetUosOrg(F.As(new GetUosOrgRequest { OrgId = "ORG1" }, szOther))));
        }

        [Fact]
        public void OperationState_DisabledOperationIsRefused_OthersWork()
        {
            // The scalar result of the UPDATE is ignored; only the GetUsrs row is switched off.
            ServiceFixture.Sql<int>("UPDATE USR_OperationState SET Enabled = 0 WHERE OperationName = 'GetUsrs'");
            try
            {
                Assert.Contains("GetUsrs", FaultOf(() => F.Service.GetUsrs(F.As(new GetUsrRequest { ProfId = "ADMIN" }))));
                // GetOrgs still answering shows the switch is per operation, not global.
                Assert.NotEmpty(F.Service.GetOrgs(F.As(new GetOrgRequest { ProfId = "ADMIN" })).Orgs);
            }
            finally
            {
                ServiceFixture.Sql<int>("UPDATE USR_OperationState SET Enabled = 1 WHERE OperationName = 'GetUsrs'");
            }
        }

        [Fact]
        public void PermissionDenied_InTheRequestsOrTheUsersLanguage()
        {
            string szUsrId = F.AddUser("ORG1", "UO12", "USER");
            string szToken = F.Login(szUsrId, "pwd").SessionToken;

            Assert.Equal("Permission denied to execute the function.",
                FaultOf(() => F.Service.GetOrgs(F.As(new GetOrgRequest { ProfId = "USER", LanguageId = "en" }, szUsrId, szToken))));
            // No LanguageId here, so the message comes in the user's language; the third call asks
            // for "es" explicitly and gets the same text.
            Assert.Equal("Permiso denegado para ejecutar la función.",
                FaultOf(() => F.Service.GetUos(F.As(new GetUoRequest { ProfId = "USER" }, szUsrId, szToken))));
            Assert.Equal("Permiso denegado para ejecutar la función.",
                FaultOf(() => F.Service.GetProfsByOrgUo(F.As(new GetProfRequest { ProfId = "USER", OrgId = "ORG1", UoId = "UO12", LanguageId = "es" }, szUsrId, szToken))));
        }

        [Fact]
        public void ActivityLog_OneRowACall_AlsoWhenItFails()
        {
            string szUsrId = F.AddUser("ORG1", "UO12", "ADMIN");
            string szToken = F.Login(szUsrId, "pwd").SessionToken;

            F.Service.GetOrgs(F.As(new GetOrgRequest { ProfId = "ADMIN" }, szUsrId, szToken));
            // The token "bad" makes this call fail; it still has to leave a log row, and the fresh
            // user keeps other tests' rows out of the counts below.
            FaultOf(() => F.Service.GetUos(F.As(new GetUoRequest { ProfId = "ADMIN" }, szUsrId, "bad")));

            Assert.Equal(1, ServiceFixture.Sql<int>("SELECT COUNT(*) FROM USR_ActivityLog WHERE UsrId = @id AND RequestType = 'GetOrgRequest'", new { id = szUsrId }));
            Assert.Equal(1, ServiceFixture.Sql<int>("SELECT COUNT(*) FROM USR_ActivityLog WHERE UsrId = @id AND RequestType = 'GetUoRequest'", new { id = szUsrId }));
        }

        [Fact]
        public void ExceptionShielding_AnErrorThatIsNoFaultBecomesAGenericFault()
        {
            // With the activity log table gone, a call that writes its log row hits a database
            // error instead of a FaultException, which the client must only see as the generic
            // message.
            ServiceFixture.Sql<int>("RENAME TABLE USR_ActivityLog TO USR_ActivityLogOff");
            try
            {
                Assert.Equal("An error has occurred while processing the request.", FaultOf(() => F.Service.GetOrgs(F.As(new GetOrgRequest { ProfId = "ADMIN" }))));
            }
            finally
            {
                ServiceFixture.Sql<int>("RENAME TABLE USR_ActivityLogOff TO USR_ActivityLog");
            }
        }
    }
}
