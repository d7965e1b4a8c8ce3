/*
 * Exercises extended properties through the service. One test sets them for a user and reads
 * single values back. The other sets them for a profile and checks the stored rows with direct
 * SQL. The "service" xUnit collection keeps this class from running in parallel with the other
 * classes in it.
 */
using ServiceInterface.UsrManager.DataContracts;
using ServiceInterface.UsrManager.MessageContracts;
using System.Collections.Generic;
using Xunit;

namespace UsrManager.Tests
{
    [Collection("service")]
    public class ExtPropsTests
    {
        private readonly ServiceFixture F;

        public ExtPropsTests(ServiceFixture poFixture)
        {
            F = poFixture;
        }

        /// <summary>
        /// Builds two groups: G1 holds Tel with the given value and a description, and G2 holds
        /// Pais fixed to CL. A second call therefore changes only Tel.
        /// </summary>
        private static List<ExtProp> Props(string pszValue)
        {
            return new List<ExtProp>
            {
                new ExtProp { GrpId = "G1", GrpDescription = "Contacto", ItemCollection = new List<Item> { new Item { ItemId = "Tel", ItemValue = pszValue } } },
                new ExtProp { GrpId = "G2", ItemCollection = new List<Item> { new Item { ItemId = "Pais", ItemValue = "CL" } } }
            };
        }

        /// <summary>
        /// Reads one value by user, group and item, asking as profile ADMIN.
        /// </summary>
        private string Get(string pUsrId, string pGroupId, string pItemId)
        {
            return F.Service.AddPropsGetByUser(F.As(new AddPropsGetByUserRequest { ProfId = "ADMIN", pUsrId = pUsrId, GroupId = pGroupId, ItemId = pItemId })).AddPropValue;
        }

        [Fact]
        public void AddPropsSetByUser_ThenGet_ReplacesTheValue()
        {
            string szUsrId = F.AddUser("ORG1", "UO12", "USER");

            Assert.True(F.Service.AddPropsSetByUser(F.As(new AddPropsProfRequest { ProfId = "ADMIN", pUsrId = szUsrId, ListExtProp = Props("111") })).Result);
            Assert.Equal("111", Get(szUsrId, "G1", "Tel"));
            Assert.Equal("CL", Get(szUsrId, "G2", "Pais"));

            // Setting 222 must replace Tel rather than add a second value. An item never set, Fax,
            // reads as an empty string, not null.
            F.Service.AddPropsSetByUser(F.As(new AddPropsProfRequest { ProfId = "ADMIN", pUsrId = szUsrId, ListExtProp = Props("222") }));
            Assert.Equal("222", Get(szUsrId, "G1", "Tel"));
            Assert.Equal("", Get(szUsrId, "G1", "Fax"));
        }

        [Fact]
        public void AddPropsSetByProf_StoresEachItemForTheProfile()
        {
            Assert.True(F.Service.AddPropsSetByProf(F.As(new AddPropsProfRequest { ProfId = "ADMIN", ListExtProp = Props("333") })).Result);

            // Checks USR_ProfAddProp directly, one row per profile, group and item. The group
            // description is stored along with the items.
            Assert.Equal("333", ServiceFixture.Sql<string>("SELECT ItemValue FROM USR_ProfAddProp WHERE ProfId = 'ADMIN' AND GrpId = 'G1' AND ItemId = 'Tel'"));
            Assert.Equal("Contacto", ServiceFixture.Sql<string>("SELECT GrpDescription FROM USR_ProfAddProp WHERE ProfId = 'ADMIN' AND GrpId = 'G1'"));
            Assert.Equal("CL", ServiceFixture.Sql<string>("SELECT ItemValue FROM USR_ProfAddProp WHERE ProfId = 'ADMIN' AND GrpId = 'G2' AND ItemId = 'Pais'"));
        }
    }
}
