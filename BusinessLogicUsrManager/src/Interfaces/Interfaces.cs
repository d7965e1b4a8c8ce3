using BusinessEntities.UsrManager.UserOrgUo;
using JALREVIK.BPMSuite.Common.Entities.UserManagerExtProp;
using JALREVIK.BPMSuite.Common.Entities.UserManagerUserOrgUo;
using System.Collections.Generic;
using System.Data;

namespace BusinessLogic.UsrManager.Interfaces
{
    /// <summary>
    /// Data access of organizations.
    /// </summary>
    public interface IOrgInterface
    {
        DataSet OrgGetAll();
    }

    /// <summary>
    /// Data access of the profiles offered in a unit.
    /// </summary>
    public interface IProfInterface
    {
        DataSet ProfGetAllByOrgUo(string pOrgId, string pUoId);
    }

    /// <summary>
    /// Data access of operational units.
    /// </summary>
    public interface IUoInterface
    {
        DataSet UoGetAll();
        DataSet UoGetAllByOrg(string pOrgId);
    }

    /// <summary>
    /// Data access of extended properties; each item is stored or replaced.
    /// </summary>
    public interface IProfAddProps
    {
        void AddPropsSetByProf(string pProfId, ExtPropCollection poExtPropCollection);
        void AddPropsSetByUser(string pUsrId, ExtPropCollection poExtPropCollection);
    }

    /// <summary>
    /// Data access of the users of a profile and their verticals.
    /// </summary>
    public interface IProfUsers
    {
        void UsersAddToProfileVertical(string pUsrPrfId, UserCollection poUnAssignedUsers, UserCollection poAssignedUsers,
            UserCollection poAssignedVerticals, UserCollection poUnAssignedVerticals, string pszLanguage);
        UserCollection UsrByProf(string pProfId);
    }

    /// <summary>
    /// Data access of the users of an operational unit.
    /// </summary>
    public interface IUoUsers
    {
        void UserAddToUo(string pOrgId, string pUoId, string pUsrId, bool pActivo);
        void UserUpdateToUo(string pOrgId, string pUoId, string pUsrId, bool pActivo);
        DataSet ValidateUsersIsAssignedToOrgUo(string pOrgId, string pUoId, string pUsrId);
    }

    /// <summary>
    /// Data access of users.
    /// </summary>
    public interface IUsrInterface
    {
        void UsrAdd(UserBE poUserBE, List<VerticalBE> poListVerticalBE);
        void UsrDelete(string pUsrId);
        void UsrUpdateProperties(UserBE poUserBE);
        void UsrSetLoginDefault(string pOrgId, string pUoId, string pProfId, string pUsrId);
        DataSet UsrGetAll();
        DataSet UsrGetByOrgUser(string pUsrId);
        DataSet UsrGetByUser(string pUsrId);
        DataSet UsrGetOrgUoProfByUser(string pUsrId);
    }
}
