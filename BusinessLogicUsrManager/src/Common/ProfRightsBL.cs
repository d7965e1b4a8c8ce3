using Dapper;
using ResourceAccess.Common;
using System.Data;
using System.Linq;

namespace BusinessLogic.Common
{
    /// <summary>
    /// This class checks the rights of profiles.
    /// </summary>
    public class ProfRightsBL : BaseBL
    {
        /// <summary>
        /// Constructor method.
        /// </summary>
        public ProfRightsBL(string pszLanguageId)
            : base(pszLanguageId)
        {
        }

        /// <summary>
        /// True when the profile holds the right to the module's function.
        /// </summary>
        public bool USR_RGT_RgtGetAccessByPrf(string pProfId, string pModuleId, string pFunctionId)
        {
            using (var connection = BaseDAC.GetConnection())
            {
                return connection.Query("[USR_RGT_RgtGetAccessByPrf]", new
                {
                    ProfId = pProfId,
                    ModuleId = pModuleId,
                    FunctionId = pFunctionId
                },
                commandType: CommandType.StoredProcedure).Any();
            }
        }
    }
}
