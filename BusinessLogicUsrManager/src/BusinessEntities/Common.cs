using System;

namespace BusinessEntities.Common
{
    /// <summary>
    /// Language.
    /// </summary>
    public class LanguageBE
    {
        public string LanguageId { get; set; }
    }
}

namespace BusinessEntities.Common.Logs
{
    /// <summary>
    /// One service call written to the activity log.
    /// </summary>
    public class ActivityLogBE
    {
        public string RequestType { get; set; }
        public string UsrId { get; set; }
        public DateTime StartDate { get; set; }
        public int Duration { get; set; }
    }
}

namespace BusinessEntities.Common.User
{
    /// <summary>
    /// Login defaults of a user: language, organization, unit and profile.
    /// </summary>
    public class UserInfoBE
    {
        public string LanguageId { get; set; }
        public string OrgId { get; set; }
        public string OrgDescription { get; set; }
        public string UoId { get; set; }
        public string OrgUoDescription { get; set; }
        public string ProfId { get; set; }
        public string ProfDescription { get; set; }
    }
}

namespace BusinessEntities.UsrManager.Security
{
    /// <summary>
    /// Logged-in user with its session token.
    /// </summary>
    public class AuthenticatedUserInfoBE : BusinessEntities.Common.User.UserInfoBE
    {
        public string Token { get; set; }
    }
}
