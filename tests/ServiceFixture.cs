using Dapper;
using ResourceAccess.Common;
using ServiceInterface.Common.MessageContracts;
using ServiceInterface.UsrManager;
using ServiceInterface.UsrManager.DataContracts;
using ServiceInterface.UsrManager.MessageContracts;
using ServiceInterface.UsrManager.ServiceContracts;
using System;
using System.ServiceModel;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace UsrManager.Tests
{
    /// <summary>
    /// Hosts the service on its own port, as Main does, and talks to it over HTTP as a client.
    /// </summary>
    public class ServiceFixture : IDisposable
    {
        public const string ADDRESS = "http://localhost:8765/UsrManager";
        public const string ADMIN = "admin";
        public const string PASSWORD = "Admin.2026";

        private readonly ServiceHost m_oHost;
        private readonly ChannelFactory<IUsrManagerService> m_oFactory;

        public IUsrManagerService Service { get; private set; }
        public string Token { get; private set; }

        public ServiceFixture()
        {
            m_oHost = Program.CreateHost(ADDRESS);
            m_oHost.Open();
            m_oFactory = new ChannelFactory<IUsrManagerService>(new BasicHttpBinding(), ADDRESS);
            Service = m_oFactory.CreateChannel();
            Token = Login(ADMIN, PASSWORD).SessionToken;
        }

        public LoginResponse Login(string pUsrId, string pUsrPwd)
        {
            return Service.Login(new LoginRequest { UsrId = pUsrId, UsrPwd = pUsrPwd, ToolId = "tests" });
        }

        /// <summary>
        /// The request as sent by the seeded SUPERADMIN, or by the user and token given.
        /// </summary>
        public T As<T>(T poRequest, string pUsrId = ADMIN, string pToken = null) where T : AuthenticatedRequestBase
        {
            poRequest.UsrId = pUsrId;
            poRequest.SessionToken = pToken ?? Token;
            return poRequest;
        }

        public static string NewId(string pszPrefix)
        {
            return pszPrefix + Guid.NewGuid().ToString("N").Substring(0, 10);
        }

        /// <summary>
        /// A new user with password "pwd", member of the unit, with the profile as login default.
        /// </summary>
        public string AddUser(string pOrgId, string pUoId, string pProfId)
        {
            string szUsrId = NewId("u");

            Service.UsrAdd(As(new AddUsrRequest { ProfId = "SUPERADMIN", User = new User { UsrId = szUsrId, UsrPwd = "pwd" } }));
            Service.UserAddToUoByOrg(As(new AddUsrToUoRequest { ProfId = "SUPERADMIN", OrgId = pOrgId, UoId = pUoId, UsrIdUo = szUsrId, Activo = true }));
            Service.UsrSetLoginDefault(As(new UsrSetLoginDefaultRequest { ProfId = "SUPERADMIN", pOrgId = pOrgId, pUoId = pUoId, pProfId = pProfId, pUsrId = szUsrId }));
            return szUsrId;
        }

        /// <summary>
        /// First column of the first row of a query straight to the database.
        /// </summary>
        public static T Sql<T>(string pszSql, object poParameters = null)
        {
            using (var connection = BaseDAC.GetConnection())
            {
                return connection.ExecuteScalar<T>(pszSql, poParameters);
            }
        }

        public void Dispose()
        {
            m_oFactory.Close();
            m_oHost.Close();
        }
    }

    [CollectionDefinition("service")]
    public class ServiceCollection : ICollectionFixture<ServiceFixture>
    {
    }
}
