using Dapper;
using ResourceAccess.Common;
using System.Data;

namespace BusinessLogic.Common
{
    /// <summary>
    /// Base of the business classes: the language of their messages.
    /// </summary>
    public class BaseBL
    {
        /// <summary>
        /// Language used when no other is known.
        /// </summary>
        public const string DEFAULT_LANGUAGE = "es";

        /// <summary>
        /// Language of the messages.
        /// </summary>
        public string LanguageId { get; set; }

        /// <summary>
        /// Constructor method.
        /// </summary>
        public BaseBL()
            : this(DEFAULT_LANGUAGE)
        {
        }

        /// <summary>
        /// Constructor method.
        /// </summary>
        public BaseBL(string pszLanguageId)
        {
            LanguageId = pszLanguageId;
        }

        /// <summary>
        /// Message text of a key in LanguageId; the key itself where none is stored.
        /// </summary>
        protected string GetString(string pszKey)
        {
            using (var connection = BaseDAC.GetConnection())
            {
                string szText = connection.QueryFirstOrDefault<string>("[USR_MSG_GetByKey]", new
                {
                    LanguageId = LanguageId,
                    MessageKey = pszKey
                },
                commandType: CommandType.StoredProcedure);

                return szText ?? pszKey;
            }
        }
    }
}
