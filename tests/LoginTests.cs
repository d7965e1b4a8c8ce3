/*
 * Checks Login. A correct password returns a 36-character token and the user's default language,
 * organization, unit and profile, each with its description. A wrong password is a fault whose
 * message follows the request's language.
 */
using ServiceInterface.UsrManager.MessageContracts;
using System.ServiceModel;
using Xunit;

namespace UsrManager.Tests
{
    [Collection("service")]
    public class LoginTests
    {
        private readonly ServiceFixture F;

        public LoginTests(ServiceFixture poFixture)
        {
            F = poFixture;
        }

        [Fact]
        public void Login_ReturnsTokenAndDefaults()
        {
            LoginResponse oResponse = F.Login(ServiceFixture.ADMIN, ServiceFixture.PASSWORD);

            Assert.Equal(36, oResponse.SessionToken.Length);
            Assert.Equal("es", oResponse.User.DefaultLanguage.LanguageId);
            Assert.Equal("ORG1", oResponse.User.DefaultOrganization.OrgId);
            Assert.Equal("Organización Uno", oResponse.User.DefaultOrganization.OrgDescription);
            Assert.Equal("UO11", oResponse.User.DefaultOperationalUnit.UoId);
            Assert.Equal("Unidad Uno de la Organización Uno", oResponse.User.DefaultOperationalUnit.UoDescription);
            Assert.Equal("SUPERADMIN", oResponse.User.DefaultProfile.Id);
            Assert.Equal("Superadministrador", oResponse.User.DefaultProfile.Description);
        }

        [Fact]
        public void Login_WrongPassword_IsAFault()
        {
            // The LoginRequest is built here and sent straight to the service. LanguageId "en"
            // selects the English text asserted below, and ThrowsAny also accepts types derived
            // from FaultException.
            FaultException oFault = Assert.ThrowsAny<FaultException>(() => F.Service.Login(
                new LoginRequest { UsrId = ServiceFixture.ADMIN, UsrPwd = "admin.2026", ToolId = "tests", LanguageId = "en" }));

            Assert.Equal("Wrong user or password.", oFault.Message);
        }
    }
}
