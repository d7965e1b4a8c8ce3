/*
 * Flattens a business-layer user info record into the service UserInfo contract, grouping its flat
 * fields into default language, operational unit, organization and profile.
 */
using SvcDataTrl = ServiceInterface.UsrManager.DataContracts;
using BeUser = BusinessEntities.Common.User;

namespace ServiceInterface.UsrManager.Translators
{
    public static class UserInfoTranslator
    {

        public static SvcDataTrl.UserInfo TranslateBE(BeUser.UserInfoBE pUserInfo)
        {
            // Initializers without new fill sub-objects that UserInfo must already create.
            return new SvcDataTrl.UserInfo
            {
                DefaultLanguage = { LanguageId = pUserInfo.LanguageId },
                DefaultOperationalUnit = { UoId = pUserInfo.UoId, UoDescription = pUserInfo.OrgUoDescription },
                DefaultOrganization = { OrgId = pUserInfo.OrgId, OrgDescription = pUserInfo.OrgDescription },
                DefaultProfile = { Id = pUserInfo.ProfId, Description = pUserInfo.ProfDescription }
            };
        }
    }
}
