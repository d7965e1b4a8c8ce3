namespace BusinessLogic.Common.Factories
{
    /// <summary>
    /// Builds the login business class.
    /// </summary>
    public static class AuthenticationFactory
    {
        public static AuthenticationBL Create(string pszLanguageId)
        {
            return new AuthenticationBL(pszLanguageId);
        }
    }

    /// <summary>
    /// Builds the profile business class.
    /// </summary>
    public static class ProfileFactory
    {
        public static ProfileBL Create(string pszLanguageId)
        {
            return new ProfileBL(pszLanguageId);
        }
    }
}
