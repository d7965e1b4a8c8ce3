/*
 * Lists the profiles of one organization and organizational unit for a caller whose profile holds
 * the "USR"/"Login" right. ProfGetAllByOrgUo checks rights through the injected ProfRightsBL and
 * reads a DataSet from IProfInterface. It then turns the first table into ItemBE objects with
 * ProfTranslator. A denied check throws PermissionDeniedException.
 */
using BusinessEntities.UsrManager.ProfAddProp;
using BusinessLogic.Common;
using BusinessLogic.Common.Exceptions;
using BusinessLogic.UsrManager.Interfaces;
using System;
using System.Collections.Generic;
using System.Data;
using BusinessLogic.UsrManager.Translators;


namespace BusinessLogic.UsrManager
{
/// <summary>
    /// This class implements all operations related with profile interface.
    /// </summary>
    public class ProfInterfaceBL : BaseBL
    {
        /// <summary>
        /// Attribute profile Interface.
        /// </summary>
        private IProfInterface m_oProfInterface;
        /// <summary>
        /// The rights checker, set only by the constructor and used before the query runs.
        /// </summary>
        private   ProfRightsBL m_oProfRightsBL;
        /// <summary>
        /// Constructor method.
        /// </summary>
        public ProfInterfaceBL(string pszLanguageId, IProfInterface poProfInterface, ProfRightsBL poProfRightsBL)
            : base(pszLanguageId)
        {
            m_oProfInterface = poProfInterface;
            m_oProfRightsBL = poProfRightsBL;
        }
        /// <summary>
        /// Runs only at garbage-collector finalization and merely drops the two references.
        /// </summary>
        ~ProfInterfaceBL()
        {
            m_oProfInterface = null;
            m_oProfRightsBL = null;

        }
      
        /// <summary>
        /// pUsrProfile decides access, while pOrgId and pUoId only filter the query. An empty first
        /// table returns null, not an empty list.
        /// </summary>
        public List<ItemBE> ProfGetAllByOrgUo(string pOrgId,string pUoId,string pUsrProfile)
        {
            List<ItemBE> oListItemBE = null;
            DataSet oDataSet = null;

            try
            {
                if (m_oProfRightsBL.USR_RGT_RgtGetAccessByPrf(pUsrProfile, "USR", "Login"))
                {
                    oDataSet = m_oProfInterface.ProfGetAllByOrgUo(pOrgId, pUoId);

                    if (oDataSet != null && oDataSet.Tables[0].Rows.Count > 0)
                    {
                        oListItemBE = ProfTranslator.TraslateToListProfs(oDataSet.Tables[0]);
                    }
                }
                else
                    throw new PermissionDeniedException(base.GetString("PermissionDenied_ExecuteFunction"));
                   

                return oListItemBE;
            }
            catch
            {
                throw;
            }
            finally
            {
                // Nulling the locals here does not affect the list already chosen as the return
                // value.
                oListItemBE = null;
                oDataSet = null;
            }
        }
    }
}
