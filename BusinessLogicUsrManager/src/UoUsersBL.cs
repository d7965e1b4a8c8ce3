/*
 * Adds a user to an organization and organizational unit, or updates the existing assignment,
 * after a "USR"/"Login" rights check on the caller's profile. UserAddToUo first asks the injected
 * IUoUsers whether the assignment exists, through ValidateUsersIsAssignedToOrgUo. It then calls
 * either UserUpdateToUo or UserAddToUo on that same interface, passing the active flag.
 */
using BusinessEntities.UsrManager.ProfAddProp;
using BusinessLogic.Common;
using BusinessLogic.Common.Exceptions;
using BusinessLogic.UsrManager.Interfaces;
using JALREVIK.BPMSuite.Common.Entities.UserManagerExtProp;
using System;
using System.Data;

namespace BusinessLogic.UsrManager
{
    /// <summary>
    /// This class implements all operations related with users.
    /// </summary>
    public class UoUsersBL : BaseBL
    {
        /// <summary>
        /// Attribute UoUsers Interface.
        /// </summary>
        private IUoUsers m_IUoUsers;

        /// <summary>
        /// Stays null when the parameterless or two-argument constructor is used, so UserAddToUo
        /// would then throw a NullReferenceException.
        /// </summary>
        private ProfRightsBL m_oProfRightsBL;

        /// <summary>
        /// Constructor method.
        /// </summary>
        public UoUsersBL() { }

        /// <summary>
        /// Constructor method.
        /// </summary>
        public UoUsersBL(string pszLanguageId,IUoUsers poIUoUsers)
            : base(pszLanguageId)
        {
            m_IUoUsers = poIUoUsers;
        }

        /// <summary>
        /// Constructor method.
        /// </summary>
        public UoUsersBL(string pszLanguageId, IUoUsers poIUoUsers,ProfRightsBL poProfRightsBL)
            : base(pszLanguageId)
        {
            m_IUoUsers = poIUoUsers;
            m_oProfRightsBL = poProfRightsBL;
        }
        /// <summary>
        /// Runs only at garbage-collector finalization and merely drops the two references.
        /// </summary>
        ~UoUsersBL()
        {
            m_IUoUsers = null;
            m_oProfRightsBL = null;

        }


        /// <summary>
        /// pProfId is used only for the rights check; the organization, unit and user ids identify
        /// the assignment. For example, an existing assignment with pActivo false becomes an update
        /// that passes false, while no assignment leads to an insert.
        /// </summary>
        public void UserAddToUo(string pProfId,string pOrgId, string pUoId, string pUsrId, bool pActivo)
        {
           
            try
            {
                if (m_oProfRightsBL.USR_RGT_RgtGetAccessByPrf(pProfId, "USR", "Login"))
                {
                    // The existence check must come before the write, because it decides whether
                    // the update or the insert is called.
                    if (ValidateUsersIsAssignedToOrgUo(pOrgId, pUoId, pUsrId))
                        m_IUoUsers.UserUpdateToUo(pOrgId, pUoId, pUsrId, pActivo);
                    else
                        m_IUoUsers.UserAddToUo(pOrgId, pUoId, pUsrId, pActivo);
                }
                else
                    throw new PermissionDeniedException(base.GetString("PermissionDenied_ExecuteFunction"));
            }
            catch
            {
                throw;
            }
           
        }

        /// <summary>
        /// Returns true only when the first table has exactly one row. Zero rows, two or more rows,
        /// a null DataSet or no tables all return false, so UserAddToUo then inserts.
        /// </summary>
        private bool ValidateUsersIsAssignedToOrgUo(string pOrgId, string pUoId, string pUsrId)
        {
            DataSet oDataSet = null;

            try
            {
                oDataSet = m_IUoUsers.ValidateUsersIsAssignedToOrgUo(pOrgId, pUoId, pUsrId);

                if (oDataSet != null && oDataSet.Tables.Count > 0 &&  oDataSet.Tables[0].Rows.Count == 1)
                    return true;
                else
                    return false;
            }
            catch
            {
                throw;
            }
            finally
            {
                // Clearing the local happens after the boolean result is already decided, so it
                // has no effect on the return value.
                oDataSet = null;
            }
           
        }

        

    }
}
