using BusinessLogic.Common;
using ResourceAccess.UsrManager;

namespace BusinessLogic.UsrManager.Factories
{
    /// <summary>
    /// Builds OrgInterfaceBL with its data class and rights checker.
    /// </summary>
    public static class OrgInterfaceNETFactory
    {
        public static OrgInterfaceBL CreateOrgInterface(string pszLanguageId)
        {
            return new OrgInterfaceBL(pszLanguageId, new OrgDAC(), new ProfRightsBL(pszLanguageId));
        }
    }

    /// <summary>
    /// Builds UoInterfaceBL with its data class and rights checker.
    /// </summary>
    public static class UoInterfaceNETFactory
    {
        public static UoInterfaceBL CreateUoInterface(string pszLanguageId)
        {
            return new UoInterfaceBL(pszLanguageId, new UoDAC(), new ProfRightsBL(pszLanguageId));
        }
    }

    /// <summary>
    /// Builds ProfInterfaceBL with its data class and rights checker.
    /// </summary>
    public static class ProfInterfaceNETFactory
    {
        public static ProfInterfaceBL CreateProfInterface(string pszLanguageId)
        {
            return new ProfInterfaceBL(pszLanguageId, new ProfDAC(), new ProfRightsBL(pszLanguageId));
        }
    }

    /// <summary>
    /// Builds ProfUsersBL with its data class and rights checker.
    /// </summary>
    public static class ProfUsersNETFactory
    {
        public static ProfUsersBL CreateProfUsers(string pszLanguageId)
        {
            return new ProfUsersBL(pszLanguageId, new ProfUsersDAC(), new ProfRightsBL(pszLanguageId));
        }
    }

    /// <summary>
    /// Builds ProfAddPropsBL with its data class and rights checker.
    /// </summary>
    public static class ProfAddPropsNETFactory
    {
        public static ProfAddPropsBL CreateProfAddProps(string pszLanguageId)
        {
            return new ProfAddPropsBL(pszLanguageId, new ProfAddPropsDAC(), new ProfRightsBL(pszLanguageId));
        }
    }

    /// <summary>
    /// Builds UoUsersBL with its data class and rights checker.
    /// </summary>
    public static class UoUsersNETFactory
    {
        public static UoUsersBL CreateUoUsers(string pszLanguageId)
        {
            return new UoUsersBL(pszLanguageId, new UoUsersDAC(), new ProfRightsBL(pszLanguageId));
        }
    }

    /// <summary>
    /// Builds UsrInterfaceBL with its data class and rights checker.
    /// </summary>
    public static class UsrInterfaceNETFactory
    {
        public static UsrInterfaceBL CreateUsrInterface(string pszLanguageId)
        {
            return new UsrInterfaceBL(pszLanguageId, new UsrDAC(), new ProfRightsBL(pszLanguageId));
        }
    }
}
