/*
 * Converts rows of data-layer DataTables into business entities, and business entities into the
 * data layer's collections, with one static class per kind of entity. Each method is one LINQ
 * projection finished with ToList, so the result is built at once and keeps no link to its source.
 * Row methods read columns by name through Field<T>: a missing column throws, a DBNull string
 * becomes null, and a DBNull in a value-type column throws. No method keeps state between calls.
 */
using BusinessEntities.UsrManager.OrgUoProf;
using BusinessEntities.UsrManager.ProfAddProp;
using BusinessEntities.UsrManager.UserOrgUo;
using JALREVIK.BPMSuite.Common.Entities.UserManagerExtProp;
using JALREVIK.BPMSuite.Common.Entities.UserManagerUserOrgUo;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace BusinessLogic.UsrManager.Translators
{
    /// <summary>
    /// Rows of organizations to business entities.
    /// </summary>
    public static class OrgTranslator
    {
        /// <summary>
        /// One OrgBE per row, in row order; an empty table yields an empty list, and a null table
        /// throws from AsEnumerable.
        /// </summary>
        public static List<OrgBE> TraslateToListOrgs(DataTable poDataTable)
        {
            return poDataTable.AsEnumerable().Select(p => new OrgBE
            {
                OrgId = p.Field<string>("OrgId"),
                OrgDescription = p.Field<string>("OrgDescription"),
                UsrIdParent = p.Field<string>("UsrIdParent")
            }).ToList();
        }
    }

    /// <summary>
    /// Rows of profiles to items: ItemId is the profile id, ItemDescription its description.
    /// </summary>
    public static class ProfTranslator
    {
        /// <summary>
        /// Profiles reuse the generic ItemBE, so callers find ProfId and ProfDescription under item
        /// names.
        /// </summary>
        public static List<ItemBE> TraslateToListProfs(DataTable poDataTable)
        {
            return poDataTable.AsEnumerable().Select(p => new ItemBE
            {
                ItemId = p.Field<string>("ProfId"),
                ItemDescription = p.Field<string>("ProfDescription")
            }).ToList();
        }
    }

    /// <summary>
    /// Rows of operational units to business entities.
    /// </summary>
    public static class UoTranslator
    {
        public static List<UnidOperBE> TraslateToListUos(DataTable poDataTable)
        {
            return poDataTable.AsEnumerable().Select(p => new UnidOperBE
            {
                UoId = p.Field<string>("UoId"),
                UoDescription = p.Field<string>("UoDescription")
            }).ToList();
        }

        /// <summary>
        /// Reads the same columns as TraslateToListUos plus OrgUoDescription, so the source table
        /// must carry that column as well.
        /// </summary>
        public static List<UnidOperOrgBE> TraslateToListUoOrgs(DataTable poDataTable)
        {
            return poDataTable.AsEnumerable().Select(p => new UnidOperOrgBE
            {
                UoId = p.Field<string>("UoId"),
                UoDescription = p.Field<string>("UoDescription"),
                OrgUoDescription = p.Field<string>("OrgUoDescription")
            }).ToList();
        }
    }

    /// <summary>
    /// Extended properties to the data layer's collection.
    /// </summary>
    public static class PropUsersTranslator
    {
        /// <summary>
        /// Each ExtPropBE becomes one ExtProp whose Items copy id, description and value from its
        /// ItemCollection. Every ItemCollection must be non-null, since Select on null throws; an
        /// empty list yields an empty collection.
        /// </summary>
        public static ExtPropCollection TranslateToExtPropCollection(List<ExtPropBE> pListExtPropBE)
        {
            ExtPropCollection oExtPropCollection = new ExtPropCollection();

            oExtPropCollection.AddRange(pListExtPropBE.Select(p => new ExtProp
            {
                GrpId = p.GrpId,
                GrpDescription = p.GrpDescription,
                Items = p.ItemCollection.Select(i => new ExtPropItem
                {
                    ItemId = i.ItemId,
                    ItemDescription = i.ItemDescription,
                    ItemValue = i.ItemValue
                }).ToList()
            }));
            return oExtPropCollection;
        }
    }

    /// <summary>
    /// Users between business entities and the data layer's collection.
    /// </summary>
    public static class ProfUsersTranslator
    {
        /// <summary>
        /// Flattens each UserBE with its organizations and verticals. Within an organization only
        /// the unit ids are kept, so an organization with units UO11 and UO12 becomes a UserOrg
        /// whose UoIds are UO11, UO12. ListOrgBE, each ListUnidOperBE and ListVerticalBE must be
        /// non-null.
        /// </summary>
        public static UserCollection TranslateToUserCollection(List<UserBE> pListUserBE)
        {
            UserCollection oUserCollection = new UserCollection();

            oUserCollection.AddRange(pListUserBE.Select(p => new User
            {
                UsrId = p.UsrId,
                UsrFirstName = p.UsrFirstName,
                UsrLastName = p.UsrLastName,
                UsrEMail = p.UsrEMail,
                UsrGender = p.UsrGender,
                UsrValidate = p.UsrValidate,
                Orgs = p.ListOrgBE.Select(o => new UserOrg
                {
                    OrgId = o.OrgId,
                    UoIds = o.ListUnidOperBE.Select(u => u.UoId).ToList()
                }).ToList(),
                Verticals = p.ListVerticalBE.Select(v => new UserVertical
                {
                    Id = v.Id,
                    Name = v.Name,
                    Description = v.Description,
                    UserSecondaryProfile = v.UserSecondaryProfile
                }).ToList()
            }));
            return oUserCollection;
        }

        /// <summary>
        /// Copies back only the six scalar fields. Orgs and Verticals are not read, so a round trip
        /// through TranslateToUserCollection keeps ids and names but not memberships.
        /// </summary>
        public static List<UserBE> TranslateToList(UserCollection poUserCollection)
        {
            return poUserCollection.Select(p => new UserBE
            {
                UsrId = p.UsrId,
                UsrFirstName = p.UsrFirstName,
                UsrLastName = p.UsrLastName,
                UsrEMail = p.UsrEMail,
                UsrGender = p.UsrGender,
                UsrValidate = p.UsrValidate
            }).ToList();
        }
    }

    /// <summary>
    /// Rows of users, and of their organizations, units and profiles, to business entities.
    /// </summary>
    public static class UsrTranslator
    {
        /// <summary>
        /// The four DateTime columns must hold a value in every row. Null strings and null byte
        /// arrays pass through as null.
        /// </summary>
        public static List<UserBE> TraslateToListUsers(DataTable poDataTable)
        {
            return poDataTable.AsEnumerable().Select(p => new UserBE
            {
                UsrId = p.Field<string>("UsrId"),
                UsrFirstName = p.Field<string>("UsrFirstName"),
                UsrLastName = p.Field<string>("UsrLastName"),
                UsrEMail = p.Field<string>("UsrEMail"),
                UsrGender = p.Field<string>("UsrGender"),
                UsrDate = p.Field<DateTime>("UsrDate"),
                UsrDateUtc = p.Field<DateTime>("UsrDateUtc"),
                UsrDefinition = p.Field<byte[]>("UsrDefinition"),
                UsrLastUpdate = p.Field<DateTime>("UsrLastUpdate"),
                UsrLastUpdateUtc = p.Field<DateTime>("UsrLastUpdateUtc"),
                UsrPicContentType = p.Field<string>("UsrPicContentType"),
                UsrPicture = p.Field<byte[]>("UsrPicture"),
                UsrValidate = p.Field<string>("UsrValidate")
            }).ToList();
        }

        /// <summary>
        /// Rows ordered by organization and unit become the organization > unit > profile tree.
        /// </summary>
        public static List<OrgUoProfBE> TraslateToListOrgUoProf(DataTable poDataTable)
        {
            // Nests rows in two GroupBy passes, first by OrgId and then by UoId within each
            // organization, and each row becomes one profile. Groups keep the order in which their
            // key first appears, and descriptions come from each group's first row. Rows
            // (ORG1,UO11,ADMIN), (ORG1,UO11,USER) and (ORG1,UO12,USER) give one organization with
            // UO11 holding two profiles and UO12 holding one. IsDefault must be non-null in every
            // row.
            return poDataTable.AsEnumerable().GroupBy(p => p.Field<string>("OrgId")).Select(o => new OrgUoProfBE
            {
                OrgId = o.Key,
                OrgDescription = o.First().Field<string>("OrgDescription"),
                ListUoProfBE = o.GroupBy(p => p.Field<string>("UoId")).Select(u => new UoProfBE
                {
                    UoId = u.Key,
                    UoDescription = u.First().Field<string>("UoDescription"),
                    ListProfBE = u.Select(p => new ProfBE
                    {
                        ProfID = p.Field<string>("ProfId"),
                        ProfDescription = p.Field<string>("ProfDescription"),
                        Default = p.Field<bool>("IsDefault")
                    }).ToList()
                }).ToList()
            }).ToList();
        }
    }
}
