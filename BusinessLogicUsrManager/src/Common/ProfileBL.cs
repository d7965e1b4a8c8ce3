using Dapper;
using ResourceAccess.Common;
using System.Data;

namespace BusinessLogic.Common
{
    /// <summary>
    /// This class implements the operations related with the profiles of a user.
    /// </summary>
    public class ProfileBL : BaseBL
    {
        /// <summary>
        /// Constructor method.
        /// </summary>
        public ProfileBL(string pszLanguageId)
            : base(pszLanguageId)
        {
        }

        /// <summary>
        /// The user's default profile; null when the user has none.
        /// </summary>
        public string GetProfileByUserId(string pUsrId)
        {
            using (var connection = BaseDAC.GetConnection())
            {
                return connection.QueryFirstOrDefault<string>("[USR_PRF_GetProfileByUserId]", new { UsrId = pUsrId },
                    commandType: CommandType.StoredProcedure);
            }
        }
    }
}
