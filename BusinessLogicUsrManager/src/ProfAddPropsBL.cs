/*
 * Writes extended property sets for a profile or for a user, and reads one property value back.
 * Each public method first checks that the given profile holds the "USR"/"Login" right. The two
 * write methods translate ExtPropBE lists into an ExtPropCollection and hand it to the injected
 * IProfAddProps. The read method does not use that interface; it runs a stored procedure through
 * Dapper on a connection from BaseDAC.
 */
using BusinessEntities.Common;
using BusinessEntities.Common.Logs;
using BusinessEntities.UsrManager.ProfAddProp;
using BusinessLogic.Common;
using BusinessLogic.Common.Exceptions;
using BusinessLogic.UsrManager.Interfaces;
using Dapper;
using JALREVIK.BPMSuite.Common.Entities.UserManagerExtProp;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace BusinessLogic.UsrManager
{
    /// <summary>
    /// This class implements all operations related with user additional properties.
    /// </summary>
    public class ProfAddPropsBL : BaseBL
    {
        /// <summary>
        /// Attribute AddProps Interface.
        /// </summary>
        private IProfAddProps m_IProfAddProps;

        /// <summary>
        /// Every public method dereferences this first, yet only the three-argument constructor
        /// sets it; with the other constructors it stays null and each call throws a
        /// NullReferenceException.
        /// </summary>
        private ProfRightsBL m_oProfRightsBL;

        /// <summary>
        /// Constructor method.
        /// </summary>
        public ProfAddPropsBL() { }

        /// <summary>
        /// Constructor method.
        /// </summary>
        public ProfAddPropsBL(string pszLanguageId,IProfAddProps poIProfAddProps)
            : base(pszLanguageId)
        {
            m_IProfAddProps = poIProfAddProps;
        }

        /// <summary>
        /// Constructor method.
        /// </summary>
        public ProfAddPropsBL(string pszLanguageId, IProfAddProps poIProfAddProps, ProfRightsBL poProfRightsBL)
            : base(pszLanguageId)
        {
            m_IProfAddProps = poIProfAddProps;
            m_oProfRightsBL = poProfRightsBL;
        }
        /// <summary>
        /// Runs only at garbage-collector finalization and just drops the references; it closes
        /// nothing.
        /// </summary>
        ~ProfAddPropsBL()
        {
            m_IProfAddProps = null;
            m_oProfRightsBL = null;

        }

        /// <summary>
        /// Stores the property set for profile pProfId, which is both the id checked for rights and
        /// the target of the write.
        /// </summary>
        public void AddPropsSetByProf(string pProfId,List<ExtPropBE> pListExtPropBE)
        {
            ExtPropCollection poExtPropCollection = null;

            // Agregar el Property Set para un PROFILE:
            try
            {
                if (m_oProfRightsBL.USR_RGT_RgtGetAccessByPrf(pProfId, "USR", "Login"))
                {
                    // Translation happens only after the rights check passes, so a denied call
                    // never reads the input list.
                    poExtPropCollection = Translators.PropUsersTranslator.TranslateToExtPropCollection(pListExtPropBE);
                    m_IProfAddProps.AddPropsSetByProf(pProfId, poExtPropCollection);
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
                poExtPropCollection = null;
            }
        }

        /// <summary>
        /// Rights are checked against pProfId, but the set is written for pUserId alone; the
        /// profile id is not passed on to the data layer.
        /// </summary>
        public void AddPropsSetByUser(string pUserId, string pProfId,List<ExtPropBE> pListExtPropBE)
        {
            ExtPropCollection poExtPropCollection = null;

            // Agregar el Property Set para un USER:
            try
            {
                if (m_oProfRightsBL.USR_RGT_RgtGetAccessByPrf(pProfId, "USR", "Login"))
                {
                    poExtPropCollection = Translators.PropUsersTranslator.TranslateToExtPropCollection(pListExtPropBE);
                    m_IProfAddProps.AddPropsSetByUser(pUserId, poExtPropCollection);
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
                poExtPropCollection = null;
            }
        }

        /// <summary>
        /// Reads a single extended property value for a user, group and item. An empty string means
        /// no row was found; the permission case throws instead.
        /// </summary>
        public string AddPropsGetByUser(string ProfId,string UsrId,string GroupId,string ItemId)
        {
            string szRetVal = string.Empty;

            try
            {
                if (m_oProfRightsBL.USR_RGT_RgtGetAccessByPrf(ProfId, "USR", "Login"))
                {
                    // The using block disposes the connection on every exit, including when Query
                    // throws.
                    using (var connection = ResourceAccess.Common.BaseDAC.GetConnection())
                    {                               
                        // Dapper returns each row as a dynamic object, so ItemValue is looked up
                        // by column name at run time.
                        var res = connection.Query("[USR_US_AddPropsGetByUser]", new
                        {
                            UsrId = UsrId,
                            GroupId = GroupId,
                            ItemId = ItemId
                        },
                        commandType: CommandType.StoredProcedure);

                        // Only the first row counts: if the procedure returns three rows, the
                        // first row's ItemValue is returned and the other two are ignored.
                        if (res.Count() > 0)
                            szRetVal = res.ElementAt(0).ItemValue;
                        else
                            szRetVal = string.Empty;                        
                   }

                    return szRetVal;
                }
                else
                    throw new PermissionDeniedException(base.GetString("PermissionDenied_ExecuteFunction"));

            }
            catch (Exception)
            {
                // Rethrows unchanged, including the PermissionDeniedException raised above.
                throw;
            }
        }
    }
}
