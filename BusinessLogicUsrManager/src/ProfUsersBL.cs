/*
 * Assigns and unassigns users and verticals for a profile, and lists the users of a profile. Each
 * public method first runs a "USR"/"Login" rights check on the caller's profile.
 * UsersAddToProfileVertical checks every organization attached to the users in all four lists
 * against the organizations the caller may see. It then translates each list into a UserCollection
 * and passes all four to the injected IProfUsers in one call. The organization check talks to
 * OrgDAC directly, and a single rejected organization throws InvalidOrgException before anything
 * is written.
 */
using BusinessEntities.UsrManager.UserOrgUo;
using BusinessLogic.Common;
using BusinessLogic.Common.Exceptions;
using BusinessLogic.UsrManager.Exceptions;
using BusinessLogic.UsrManager.Interfaces;
using JALREVIK.BPMSuite.Common.Entities.UserManagerUserOrgUo;
using ResourceAccess.UsrManager;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace BusinessLogic.UsrManager
{
    /// <summary>
    /// This class implements all operations related with users org profile.
    /// </summary>
    public class ProfUsersBL : BaseBL
    {
        /// <summary>
        /// Attribute ProfUsers Interface.
        /// </summary>
        private IProfUsers m_IProfUsers;

        /// <summary>
        /// Set only by the three-argument constructor; with the other two constructors it stays
        /// null, and each public method throws a NullReferenceException on its first line.
        /// </summary>
        private ProfRightsBL m_oProfRightsBL;
        /// <summary>
        /// Constructor method.
        /// </summary>
        public ProfUsersBL() { }

        /// <summary>
        /// Constructor method.
        /// </summary>
        public ProfUsersBL(string pszLanguageId,IProfUsers poIProfUsers)
            : base(pszLanguageId)
        {
            m_IProfUsers = poIProfUsers;
        }

        /// <summary>
        /// Constructor method.
        /// </summary>
        public ProfUsersBL(string pszLanguageId, IProfUsers poIProfUsers,ProfRightsBL poProfRightsBL)
            : base(pszLanguageId)
        {
            m_IProfUsers = poIProfUsers;
            m_oProfRightsBL = poProfRightsBL;
        }
        ~ProfUsersBL()
        {
            m_IProfUsers = null;
            m_oProfRightsBL = null;

        }

        /// <summary>
        /// Method for Associate Users with Org, OrgUo and OrgProfile.
        /// </summary>
        /// <param name="pProfId">Profile'id.</param>
        /// <param name="pUsrId">User'id.</param>
        /// <param name="pUsrPrfId">User Profile'id.</param>
        /// <param name="pUnAssignedUsers"></param>
        /// <param name="pAssignedUsers"></param>
        /// <param name="pAssignedVerticals"></param>
        /// <param name="pUnAssignedVerticals"></param>
        /// <param name="pszLanguage"></param>
        public void UsersAddToProfileVertical(string pProfId, string pUsrId, string pUsrPrfId, List<UserBE> pUnAssignedUsers,
            List<UserBE> pAssignedUsers, List<UserBE> pAssignedVerticals,
            List<UserBE> pUnAssignedVerticals, string pszLanguage)
        {
            UserCollection oUnAssignedUsers = null;
            UserCollection oAssignedUsers = null;
            UserCollection oUnAssignedUoVertical = null;
            UserCollection oAssignedUoVertical = null;

            try
            {
                // pProfId is the caller's profile, used for the rights check and for choosing the
                // allowed organizations; pUsrPrfId is the profile being changed.
                if (m_oProfRightsBL.USR_RGT_RgtGetAccessByPrf(pProfId, "USR", "Login"))
                {
                    // Validar las organizaciones de los usuarios asignados y no asignados.
                    ValidateOrgByUser(pUsrId, pProfId, pUnAssignedUsers);
                    ValidateOrgByUser(pUsrId, pProfId, pAssignedUsers);
                    ValidateOrgByUser(pUsrId, pProfId, pAssignedVerticals);
                    ValidateOrgByUser(pUsrId, pProfId, pUnAssignedVerticals);

                    // Convertir a la libreria de los usuarios assignados y no assignados.
                    oUnAssignedUsers = Translators.ProfUsersTranslator.TranslateToUserCollection(pUnAssignedUsers);
                    oAssignedUsers = Translators.ProfUsersTranslator.TranslateToUserCollection(pAssignedUsers);

                    // Convertir a la libreria de assignados y no assignados Verticals.
                    oUnAssignedUoVertical = Translators.ProfUsersTranslator.TranslateToUserCollection(pUnAssignedVerticals);
                    oAssignedUoVertical = Translators.ProfUsersTranslator.TranslateToUserCollection(pAssignedVerticals);

                    // Reached only after all four lists passed validation. The vertical
                    // collections are passed as assigned then unassigned, the reverse of the order
                    // used for the user collections, so the argument order must match the
                    // interface.
                    m_IProfUsers.UsersAddToProfileVertical(pUsrPrfId, oUnAssignedUsers, oAssignedUsers, oAssignedUoVertical, oUnAssignedUoVertical, pszLanguage);
                }
                else
                    throw new PermissionDeniedException(base.GetString("PermissionDenied_ExecuteFunction"));
            }
            catch
            {
                throw;
            }
            finally
            {
                oUnAssignedUsers = null;
                oAssignedUsers = null;
                oUnAssignedUoVertical = null;
                oAssignedUoVertical = null;
            }
        }

        /// <summary>
        /// Throws InvalidOrgException if any organization of any user in the list is outside the
        /// allowed set. It returns without checking for a null or empty list, and it skips users
        /// that have no organizations.
        /// </summary>
        private void ValidateOrgByUser(string pUsrId, string pPrfId, List<UserBE> pListUserBE)
        {
            DataSet oDataSet = null;
            string szOrgId = string.Empty;
            OrgDAC oOrgDAC = null;

            try
            {
                if (pListUserBE == null || pListUserBE.Count == 0)
                    return;

                foreach(UserBE oUserBE in pListUserBE)
                {
                    oOrgDAC = new OrgDAC();
                    // The match ignores case and surrounding spaces, so " superadmin " sees all
                    // organizations; any other profile sees only those linked to pUsrId. A null
                    // pPrfId makes Trim throw a NullReferenceException.
                    if(pPrfId.Trim().ToUpper() == "SUPERADMIN")
                        oDataSet = oOrgDAC.GetAll();
                    else
                        oDataSet = oOrgDAC.GetOrgByUserId(pUsrId);

                    if (oUserBE.ListOrgBE != null && oUserBE.ListOrgBE.Count > 0)
                    {
                        // When the allowed set comes back empty, every organization is rejected.
                        if (oDataSet != null && oDataSet.Tables.Count > 0)
                        {
                            // Reached only when the query returned at least one table; a null
                            // DataSet or one without tables lets every organization through.
                            foreach (OrgBE oOrgBE in oUserBE.ListOrgBE)
                            {
                                szOrgId = oOrgBE.OrgId;

                                // The match is an exact, case-sensitive comparison against the
                                // OrgId column of the first table. For example, with allowed ids
                                // "A1" and "B2", user organizations "A1" and "b2" throw on "b2".
                                if (oDataSet.Tables[0].AsEnumerable().Where(p => p.Field<string>("OrgId") == szOrgId).Count() == 0)
                                {
                                    throw new InvalidOrgException(base.GetString("InvalidOrganization"));
                                }
                            }
                        }
                    }
                }
            }
            finally
            {
                oOrgDAC = null;
            }
        }

        /// <summary>
        /// Get All Users by Profile.
        /// </summary>
        /// <param name="pProfId"></param>
        /// <returns></returns>
        public List<UserBE> UsrByProf(string pProfId, string pProfIdFilter)
        {
            List<UserBE> oListUser = null;

            // pProfId decides access, while pProfIdFilter selects whose users are listed; with no
            // try block, exceptions reach the caller as thrown.
            if (m_oProfRightsBL.USR_RGT_RgtGetAccessByPrf(pProfId, "USR", "Login"))
            {
                // The raw result of UsrByProf goes straight to the translator, with no null or
                // row-count check here.
                oListUser = Translators.ProfUsersTranslator.TranslateToList(m_IProfUsers.UsrByProf(pProfIdFilter));
            }
            else
                throw new PermissionDeniedException(base.GetString("PermissionDenied_ExecuteFunction"));

            return oListUser;
        }
    }
}
