using BusinessEntities.UsrManager.OrgUoProf;
using BusinessEntities.UsrManager.UserOrgUo;
using BusinessLogic.Common;
using BusinessLogic.Common.Exceptions;
using BusinessLogic.UsrManager.Interfaces;
using BusinessLogic.UsrManager.Translators;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace BusinessLogic.UsrManager
{
    /// <summary>
    /// This class implements all operations related with users.
    /// </summary>
    public class UsrInterfaceBL : BaseBL
    {
        /// <summary>
        /// Attribute user Interface.
        /// </summary>
        private IUsrInterface m_oUsrInterface;
        /// <summary>
        /// Rights checker that gates every operation.
        /// </summary>
        private ProfRightsBL m_oProfRightsBL;

        /// <summary>
        /// Constructor method.
        /// </summary>
        public UsrInterfaceBL(string pszLanguageId, IUsrInterface poUsrInterface, ProfRightsBL poProfRightsBL)
            : base(pszLanguageId)
        {
            m_oUsrInterface = poUsrInterface;
            m_oProfRightsBL = poProfRightsBL;
        }

        ~UsrInterfaceBL()
        {
            m_oUsrInterface = null;
            m_oProfRightsBL = null;
        }

        /// <summary>
        /// Adds a user without verticals.
        /// </summary>
        public void UsrAdd(string pProfId, UserBE poUserBE)
        {
            UsrAdd(pProfId, poUserBE, null);
        }

        /// <summary>
        /// Adds a user with its verticals.
        /// </summary>
        public void UsrAdd(string pProfId, UserBE poUserBE, List<VerticalBE> poListVerticalBE)
        {
            CheckAccess(pProfId);
            m_oUsrInterface.UsrAdd(poUserBE, poListVerticalBE);
        }

        /// <summary>
        /// Deletes a user and what hangs on it.
        /// </summary>
        public void UsrDelete(string pUsrId, string pProfId)
        {
            CheckAccess(pProfId);
            m_oUsrInterface.UsrDelete(pUsrId);
        }

        /// <summary>
        /// Stores the user's fields and returns the user as stored.
        /// </summary>
        public UserBE UsrUpdateProperties(UserBE poUserBE, string pProfId)
        {
            CheckAccess(pProfId);
            m_oUsrInterface.UsrUpdateProperties(poUserBE);
            return UsrTranslator.TraslateToListUsers(m_oUsrInterface.UsrGetByUser(poUserBE.UsrId).Tables[0]).FirstOrDefault();
        }

        /// <summary>
        /// Makes the organization, unit and profile the user's login default.
        /// </summary>
        public void UsrSetLoginDefault(string pOrgId, string pUoId, string pProfId, string pUsrId, string pUsrProfile)
        {
            CheckAccess(pUsrProfile);
            m_oUsrInterface.UsrSetLoginDefault(pOrgId, pUoId, pProfId, pUsrId);
        }

        /// <summary>
        /// The users of the caller's organizations; all users for a "SUPERADMIN" profile.
        /// </summary>
        public List<UserBE> GetUsers(string pUsrId, string pProfId)
        {
            DataSet oDataSet = null;

            CheckAccess(pProfId);
            if (pProfId.Trim().ToUpper() == "SUPERADMIN")
                oDataSet = m_oUsrInterface.UsrGetAll();
            else
                oDataSet = m_oUsrInterface.UsrGetByOrgUser(pUsrId);

            return UsrTranslator.TraslateToListUsers(oDataSet.Tables[0]);
        }

        /// <summary>
        /// The user, or null when there is none.
        /// </summary>
        public UserBE UsrGetByUser(string pUsrId, string pProfId)
        {
            CheckAccess(pProfId);
            return UsrTranslator.TraslateToListUsers(m_oUsrInterface.UsrGetByUser(pUsrId).Tables[0]).FirstOrDefault();
        }

        /// <summary>
        /// The user's organizations, their units and the profiles the user holds there.
        /// </summary>
        public List<OrgUoProfBE> UsrGetOrgUoProfByUser(string pUsrId, string pProfId)
        {
            CheckAccess(pProfId);
            return UsrTranslator.TraslateToListOrgUoProf(m_oUsrInterface.UsrGetOrgUoProfByUser(pUsrId).Tables[0]);
        }

        /// <summary>
        /// Throws PermissionDeniedException unless the profile holds the "USR"/"Login" right.
        /// </summary>
        private void CheckAccess(string pProfId)
        {
            if (!m_oProfRightsBL.USR_RGT_RgtGetAccessByPrf(pProfId, "USR", "Login"))
                throw new PermissionDeniedException(base.GetString("PermissionDenied_ExecuteFunction"));
        }
    }
}
