/*
 * Implements the data access interfaces over MySQL stored procedures, one class per interface.
 * Reads go through BaseDAC.ExecuteDataSet, so each returns a DataSet holding one table of the
 * procedure's rows. Single writes go through ExecuteNonQuery, each on a fresh connection. Writes
 * spanning several rows open one connection and one transaction and run every call on it. They
 * commit only at the end, so an exception leaves the using block uncommitted and the transaction
 * is rolled back on dispose. UsrByProf is the only read that maps rows into entity objects.
 */
using BusinessEntities.UsrManager.UserOrgUo;
using BusinessLogic.UsrManager.Interfaces;
using Dapper;
using JALREVIK.BPMSuite.Common.Entities.UserManagerExtProp;
using JALREVIK.BPMSuite.Common.Entities.UserManagerUserOrgUo;
using MySqlConnector;
using ResourceAccess.Common;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace ResourceAccess.UsrManager
{
    /// <summary>
    /// Data access of organizations.
    /// </summary>
    public class OrgDAC : BaseDAC, IOrgInterface
    {
        /// <summary>
        /// A null parameter object calls the procedure with no arguments. OrgGetAll, the interface
        /// member, forwards here.
        /// </summary>
        public DataSet GetAll()
        {
            return ExecuteDataSet("[USR_ORG_GetAll]", null);
        }

        /// <summary>
        /// The organizations the user is a member of.
        /// </summary>
        public DataSet GetOrgByUserId(string pUsrId)
        {
            // This method is not part of IOrgInterface, so callers holding only the interface
            // cannot reach it.
            return ExecuteDataSet("[USR_ORG_GetByUser]", new { UsrId = pUsrId });
        }

        public DataSet OrgGetAll()
        {
            return GetAll();
        }
    }

    /// <summary>
    /// Data access of operational units.
    /// </summary>
    public class UoDAC : BaseDAC, IUoInterface
    {
        public DataSet UoGetAll()
        {
            return ExecuteDataSet("[USR_UO_GetAll]", null);
        }

        /// <summary>
        /// Only the units of the given organization come back, unlike UoGetAll.
        /// </summary>
        public DataSet UoGetAllByOrg(string pOrgId)
        {
            return ExecuteDataSet("[USR_UO_GetAllByOrg]", new { OrgId = pOrgId });
        }
    }

    /// <summary>
    /// Data access of the profiles offered in a unit.
    /// </summary>
    public class ProfDAC : BaseDAC, IProfInterface
    {
        public DataSet ProfGetAllByOrgUo(string pOrgId, string pUoId)
        {
            return ExecuteDataSet("[USR_PRF_GetAllByOrgUo]", new { OrgId = pOrgId, UoId = pUoId });
        }
    }

    /// <summary>
    /// Data access of extended properties.
    /// </summary>
    public class ProfAddPropsDAC : BaseDAC, IProfAddProps
    {
        /// <summary>
        /// Profile and user properties share SetProps; only the procedure differs, and the owner id
        /// goes to the same OwnerId parameter.
        /// </summary>
        public void AddPropsSetByProf(string pProfId, ExtPropCollection poExtPropCollection)
        {
            SetProps("[USR_PRF_AddPropsSetByProf]", pProfId, poExtPropCollection);
        }

        public void AddPropsSetByUser(string pUsrId, ExtPropCollection poExtPropCollection)
        {
            SetProps("[USR_US_AddPropsSetByUser]", pUsrId, poExtPropCollection);
        }

        /// <summary>
        /// Stores or replaces every item of every group for the owner, all or nothing.
        /// </summary>
        private static void SetProps(string pszProcedure, string pOwnerId, ExtPropCollection poExtPropCollection)
        {
            using (MySqlConnection oConnection = GetConnection())
            using (MySqlTransaction oTransaction = oConnection.BeginTransaction())
            {
                // This runs one procedure call per item, not per group. For example, groups with 3
                // and 2 items give 5 calls. An empty collection commits an empty transaction. A
                // null collection or a null Items throws before the commit, so nothing is stored.
                foreach (ExtProp oExtProp in poExtPropCollection)
                {
                    foreach (ExtPropItem oItem in oExtProp.Items)
                    {
                        // Each call repeats the group's id and description with the item, so group
                        // data reaches storage once per item.
                        oConnection.Execute(pszProcedure, new
                        {
                            OwnerId = pOwnerId,
                            GrpId = oExtProp.GrpId,
                            GrpDescription = oExtProp.GrpDescription,
                            ItemId = oItem.ItemId,
                            ItemDescription = oItem.ItemDescription,
                            ItemValue = oItem.ItemValue
                        },
                        oTransaction, commandType: CommandType.StoredProcedure);
                    }
                }
                oTransaction.Commit();
            }
        }
    }

    /// <summary>
    /// Data access of the users of a profile and their verticals.
    /// </summary>
    public class ProfUsersDAC : BaseDAC, IProfUsers
    {
        /// <summary>
        /// Assigned users get the profile in each unit of their organizations, unassigned users lose
        /// it; the verticals of the users in poAssignedVerticals are added, those in
        /// poUnAssignedVerticals removed; all or nothing.
        /// </summary>
        public void UsersAddToProfileVertical(string pUsrPrfId, UserCollection poUnAssignedUsers, UserCollection poAssignedUsers,
            UserCollection poAssignedVerticals, UserCollection poUnAssignedVerticals, string pszLanguage)
        {
            // Assigned users are added first, then unassigned users deleted, so a user in both
            // lists ends without the profile. A user with two organizations of 3 and 1 units gives
            // 4 add calls.
            using (MySqlConnection oConnection = GetConnection())
            using (MySqlTransaction oTransaction = oConnection.BeginTransaction())
            {
                foreach (User oUser in poAssignedUsers)
                    foreach (UserOrg oOrg in oUser.Orgs)
                        foreach (string szUoId in oOrg.UoIds)
                            oConnection.Execute("[USR_PRF_UserAdd]", new { UsrId = oUser.UsrId, OrgId = oOrg.OrgId, UoId = szUoId, ProfId = pUsrPrfId },
                                oTransaction, commandType: CommandType.StoredProcedure);

                // The delete passes only user and profile, so the profile is removed from every
                // unit of that user at once.
                foreach (User oUser in poUnAssignedUsers)
                    oConnection.Execute("[USR_PRF_UserDelete]", new { UsrId = oUser.UsrId, ProfId = pUsrPrfId },
                        oTransaction, commandType: CommandType.StoredProcedure);

                // The cast is needed because an anonymous type member cannot be the untyped null
                // literal. Unlike UsrAdd, a stored user type is never sent from here.
                foreach (User oUser in poAssignedVerticals)
                    foreach (UserVertical oVertical in oUser.Verticals)
                        oConnection.Execute("[USR_VRT_UserAdd]", new
                        {
                            UsrId = oUser.UsrId,
                            VerticalId = oVertical.Id,
                            VerticalName = oVertical.Name,
                            VerticalDescription = oVertical.Description,
                            UserType = (string)null,
                            UserSecondaryProfile = oVertical.UserSecondaryProfile
                        },
                        oTransaction, commandType: CommandType.StoredProcedure);

                // Removals run after additions, so a vertical listed in both collections ends
                // removed.
                foreach (User oUser in poUnAssignedVerticals)
                    foreach (UserVertical oVertical in oUser.Verticals)
                        oConnection.Execute("[USR_VRT_UserDelete]", new { UsrId = oUser.UsrId, VerticalId = oVertical.Id },
                            oTransaction, commandType: CommandType.StoredProcedure);

                // Reached only when every call succeeded; all profile and vertical changes become
                // visible together.
                oTransaction.Commit();
            }
        }

        /// <summary>
        /// The users holding the profile.
        /// </summary>
        public UserCollection UsrByProf(string pProfId)
        {
            // The collection starts empty, so a profile with no users returns an empty collection
            // rather than null.
            UserCollection oUserCollection = new UserCollection();

            // Tables[0] always exists because ExecuteDataSet adds exactly one table. Field<string>
            // turns DBNull into null. Only six columns are mapped, so the Orgs and Verticals of
            // each User stay unset.
            oUserCollection.AddRange(ExecuteDataSet("[USR_PRF_UsrByProf]", new { ProfId = pProfId }).Tables[0].AsEnumerable().Select(p => new User
            {
                UsrId = p.Field<string>("UsrId"),
                UsrFirstName = p.Field<string>("UsrFirstName"),
                UsrLastName = p.Field<string>("UsrLastName"),
                UsrEMail = p.Field<string>("UsrEMail"),
                UsrGender = p.Field<string>("UsrGender"),
                UsrValidate = p.Field<string>("UsrValidate")
            }));
            return oUserCollection;
        }
    }

    /// <summary>
    /// Data access of the users of an operational unit.
    /// </summary>
    public class UoUsersDAC : BaseDAC, IUoUsers
    {
        /// <summary>
        /// The add and update calls send the same four values to different procedures; pActivo
        /// travels as the Activo flag.
        /// </summary>
        public void UserAddToUo(string pOrgId, string pUoId, string pUsrId, bool pActivo)
        {
            ExecuteNonQuery("[USR_UO_UserAdd]", new { OrgId = pOrgId, UoId = pUoId, UsrId = pUsrId, Activo = pActivo });
        }

        public void UserUpdateToUo(string pOrgId, string pUoId, string pUsrId, bool pActivo)
        {
            ExecuteNonQuery("[USR_UO_UserUpdate]", new { OrgId = pOrgId, UoId = pUoId, UsrId = pUsrId, Activo = pActivo });
        }

        /// <summary>
        /// Nothing is decided here; the caller gets the rows the procedure returns for the
        /// organization, unit and user triple and judges assignment from them.
        /// </summary>
        public DataSet ValidateUsersIsAssignedToOrgUo(string pOrgId, string pUoId, string pUsrId)
        {
            return ExecuteDataSet("[USR_UO_UserGet]", new { OrgId = pOrgId, UoId = pUoId, UsrId = pUsrId });
        }
    }

    /// <summary>
    /// Data access of users.
    /// </summary>
    public class UsrDAC : BaseDAC, IUsrInterface
    {
        /// <summary>
        /// Adds the user and its verticals, all or nothing.
        /// </summary>
        public void UsrAdd(UserBE poUserBE, List<VerticalBE> poListVerticalBE)
        {
            // The user row is written before its verticals, and one transaction spans both. A
            // failing vertical therefore also undoes the user.
            using (MySqlConnection oConnection = GetConnection())
            using (MySqlTransaction oTransaction = oConnection.BeginTransaction())
            {
                oConnection.Execute("[USR_US_Add]", GetUserParameters(poUserBE), oTransaction, commandType: CommandType.StoredProcedure);

                // A null list counts as empty, so the user is stored with no verticals.
                // poUserBE.ListVerticalBE is not read.
                foreach (VerticalBE oVerticalBE in poListVerticalBE ?? new List<VerticalBE>())
                    oConnection.Execute("[USR_VRT_UserAdd]", new
                    {
                        UsrId = poUserBE.UsrId,
                        VerticalId = oVerticalBE.Id,
                        VerticalName = oVerticalBE.Name,
                        VerticalDescription = oVerticalBE.Description,
                        UserType = oVerticalBE.UserType,
                        UserSecondaryProfile = oVerticalBE.UserSecondaryProfile
                    },
                    oTransaction, commandType: CommandType.StoredProcedure);

                // The user and its verticals become visible together only here.
                oTransaction.Commit();
            }
        }

        /// <summary>
        /// This is one call outside any transaction; any related rows are left to the procedure.
        /// </summary>
        public void UsrDelete(string pUsrId)
        {
            ExecuteNonQuery("[USR_US_Delete]", new { UsrId = pUsrId });
        }

        /// <summary>
        /// Update sends the same nine fields as add, so password and picture are rewritten on every
        /// call with whatever poUserBE holds.
        /// </summary>
        public void UsrUpdateProperties(UserBE poUserBE)
        {
            ExecuteNonQuery("[USR_US_Update]", GetUserParameters(poUserBE));
        }

        /// <summary>
        /// Organization, unit and profile are passed as given; this code does not check that the
        /// user holds that profile there.
        /// </summary>
        public void UsrSetLoginDefault(string pOrgId, string pUoId, string pProfId, string pUsrId)
        {
            ExecuteNonQuery("[USR_US_SetLoginDefault]", new { OrgId = pOrgId, UoId = pUoId, ProfId = pProfId, UsrId = pUsrId });
        }

        public DataSet UsrGetAll()
        {
            return ExecuteDataSet("[USR_US_GetAll]", null);
        }

        /// <summary>
        /// The users of the organizations the user is a member of.
        /// </summary>
        public DataSet UsrGetByOrgUser(string pUsrId)
        {
            // Unlike UsrGetByUser, this returns the users sharing the given user's organizations.
            return ExecuteDataSet("[USR_US_GetByOrgUser]", new { UsrId = pUsrId });
        }

        public DataSet UsrGetByUser(string pUsrId)
        {
            return ExecuteDataSet("[USR_US_GetByUser]", new { UsrId = pUsrId });
        }

        /// <summary>
        /// The rows come back flat in one table; nothing here nests them into organization, unit
        /// and profile objects.
        /// </summary>
        public DataSet UsrGetOrgUoProfByUser(string pUsrId)
        {
            return ExecuteDataSet("[USR_US_GetOrgUoProfByUser]", new { UsrId = pUsrId });
        }

        /// <summary>
        /// The stored fields of a user, in the order of the add and update procedures.
        /// </summary>
        private static object GetUserParameters(UserBE poUserBE)
        {
            // Dapper binds each property to the procedure parameter of the same name. The dates,
            // UsrValidate and both lists are left out.
            return new
            {
                UsrId = poUserBE.UsrId,
                UsrPwd = poUserBE.UsrPwd,
                UsrFirstName = poUserBE.UsrFirstName,
                UsrLastName = poUserBE.UsrLastName,
                UsrEMail = poUserBE.UsrEMail,
                UsrGender = poUserBE.UsrGender,
                UsrDefinition = poUserBE.UsrDefinition,
                UsrPicContentType = poUserBE.UsrPicContentType,
                UsrPicture = poUserBE.UsrPicture
            };
        }
    }
}
