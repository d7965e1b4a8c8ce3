/*
 * Reads organizational units, either all of them or those of one organization, for a caller whose
 * profile holds the "USR"/"Login" right. Each method asks the injected ProfRightsBL first and
 * throws PermissionDeniedException when access is denied. It then pulls a DataSet from
 * IUoInterface and converts its first table with UoTranslator. UoGetAllByOrg and UosOrgGetAll run
 * the same per-organization query and differ only in the translator and the entity type they
 * return.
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
    /// This class implements all operations related with user organizational unit interface.
    /// </summary>
    public class UoInterfaceBL : BaseBL
    {
        /// <summary>
        /// Attribute user organizational unit Interface.
        /// </summary>
        private IUoInterface m_oUoInterface;
        /// <summary>
        /// The rights checker, set only by the constructor and consulted before every read.
        /// </summary>
        private ProfRightsBL m_oProfRightsBL;

        /// <summary>
        /// Constructor method.
        /// </summary>
        public UoInterfaceBL(string pszLanguageId, IUoInterface poUoInterface, ProfRightsBL poProfRightsBL)
            : base(pszLanguageId)
        {
            m_oUoInterface = poUoInterface;
            m_oProfRightsBL = poProfRightsBL;
        }

        /// <summary>
        /// Runs only at garbage-collector finalization and merely drops the two references.
        /// </summary>
        ~UoInterfaceBL()
        {
            m_oUoInterface = null;
            m_oProfRightsBL = null;
        }

        /// <summary>
        /// Method to get all users org and org units.
        /// </summary>
        /// <returns></returns>
        public List<UnidOperBE> UoGetAll(string pUsrProfile)
        {
            List<UnidOperBE> oListUnidOperBE = null;
            DataSet oDataSet = null;

            try
            {
                // A denied check throws before the data source is called.
                if (m_oProfRightsBL.USR_RGT_RgtGetAccessByPrf(pUsrProfile, "USR", "Login"))
                {
                    oDataSet = m_oUoInterface.UoGetAll();

                    // A null DataSet or zero rows leaves the result null, so callers receive null
                    // instead of an empty list.
                    if (oDataSet != null && oDataSet.Tables[0].Rows.Count > 0)
                    {
                        oListUnidOperBE = Translators.UoTranslator.TraslateToListUos(oDataSet.Tables[0]);
                    }
                }
                else
                    throw new PermissionDeniedException(base.GetString("PermissionDenied_ExecuteFunction"));
                

                return oListUnidOperBE;
            }
            catch
            {
                throw;
            }
            finally
            {
                // Clearing the locals does not alter the list already taken as the return value.
                oListUnidOperBE = null;
                oDataSet = null;
            }
        }
        /// <summary>
        /// Method to get all users org and org units.
        /// </summary>
        /// <returns></returns>
        public List<UnidOperBE> UoGetAllByOrg(string pOrgId,string pUsrProfile)
        {
            List<UnidOperBE> oListUnidOperBE = null;
            DataSet oDataSet = null;

            try
            {
                if (m_oProfRightsBL.USR_RGT_RgtGetAccessByPrf(pUsrProfile, "USR", "Login"))
                {
                    // pOrgId is passed through unchanged; pUsrProfile is used only for the rights
                    // check.
                    oDataSet = m_oUoInterface.UoGetAllByOrg(pOrgId);

                    if (oDataSet != null && oDataSet.Tables[0].Rows.Count > 0)
                    {
                        oListUnidOperBE = Translators.UoTranslator.TraslateToListUos(oDataSet.Tables[0]);
                    }
                }
                else
                    throw new PermissionDeniedException(base.GetString("PermissionDenied_ExecuteFunction"));

                return oListUnidOperBE;
            }
            catch
            {
                throw;
            }
            finally
            {
                oListUnidOperBE = null;
                oDataSet = null;
            }
        }

        /// <summary>
        /// Runs the same query as UoGetAllByOrg, but the rows become UnidOperOrgBE through
        /// TraslateToListUoOrgs. The try/finally of the other methods only rethrows and clears
        /// locals, so leaving it out does not change the behaviour.
        /// </summary>
        public List<UnidOperOrgBE> UosOrgGetAll(string pOrgId,string pUsrProfile)
        {
            List<UnidOperOrgBE> oListOrgBE = null;

            if (m_oProfRightsBL.USR_RGT_RgtGetAccessByPrf(pUsrProfile, "USR", "Login"))
            {

                DataSet oDataSet = m_oUoInterface.UoGetAllByOrg(pOrgId);

                if (oDataSet != null && oDataSet.Tables[0].Rows.Count > 0)
                {
                    oListOrgBE = Translators.UoTranslator.TraslateToListUoOrgs(oDataSet.Tables[0]);
                }
            }
            else
                throw new PermissionDeniedException(base.GetString("PermissionDenied_ExecuteFunction"));
          
            // As in the other methods, this is null when the organization has no units.
            return oListOrgBE;
        }



    }
}
