/*
 * Returns the organizations to a caller whose profile passes a rights check. OrgGetAll first asks
 * the injected ProfRightsBL whether the profile holds the "USR"/"Login" right. Only then does it
 * read organizations through IOrgInterface and convert the first table of the returned DataSet
 * into OrgBE objects with the org translator. A failed check throws PermissionDeniedException with
 * a message localized through the base class.
 */
using BusinessEntities.UsrManager.UserOrgUo;
using BusinessLogic.Common;
using BusinessLogic.Common.Exceptions;
using BusinessLogic.UsrManager.Interfaces;
using System;
using System.Collections.Generic;
using System.Data;

namespace BusinessLogic.UsrManager
{
    /// <summary>
    /// This class implements all operations related with organizational unit interface.
    /// </summary>
    public class OrgInterfaceBL : BaseBL
    {
        /// <summary>
        /// Attribute organizational unit Interface.
        /// </summary>
        private IOrgInterface m_oOrgInterface;
        /// <summary>
        /// The rights checker consulted before every read; only the constructor sets it.
        /// </summary>
        private ProfRightsBL m_oProfRightsBL;

        /// <summary>
        /// Constructor method.
        /// </summary>
        public OrgInterfaceBL(string pszLanguageId, IOrgInterface poOrgInterface, ProfRightsBL poProfRightsBL)
            : base(pszLanguageId)
        {
            m_oOrgInterface = poOrgInterface;
            m_oProfRightsBL = poProfRightsBL;
        }

        /// <summary>
        /// Runs only when the garbage collector finalizes the object, and it merely drops the two
        /// references.
        /// </summary>
        ~OrgInterfaceBL()
        {
            m_oOrgInterface = null;
            m_oProfRightsBL = null;
        }

        /// <summary>
        /// Method to Get All Org.
        /// </summary>
        /// <returns></returns>
        public List<OrgBE> OrgGetAll(string pUsrProfile)
        {
            List<OrgBE> oListOrgBE = null;
            DataSet oDataSet = null;

            try
            {
                // The profile is checked against the fixed "USR" module and "Login" right, so a
                // denied caller never reaches the data source.
                if (m_oProfRightsBL.USR_RGT_RgtGetAccessByPrf(pUsrProfile, "USR", "Login"))
                {
                    oDataSet = m_oOrgInterface.OrgGetAll();

                    // A null DataSet or an empty first table leaves the result null, so callers
                    // get null rather than an empty list.
                    if (oDataSet != null && oDataSet.Tables[0].Rows.Count > 0)
                    {
                        oListOrgBE = Translators.OrgTranslator.TraslateToListOrgs(oDataSet.Tables[0]);
                    }
                }
                else
                    throw new PermissionDeniedException(base.GetString("PermissionDenied_ExecuteFunction"));

                return oListOrgBE;
            }
            catch
            {
                // A bare throw rethrows with the original stack trace.
                throw;
            }
            finally
            {
                // Clearing the locals here does not change the list already taken as the return
                // value.
                oListOrgBE = null;
                oDataSet = null;
            }
        }

    }
}
