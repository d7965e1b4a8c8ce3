/*
 * Converts user-management data between service contracts and business entities in both
 * directions, with one static method per shape. The two single-user overloads copy field for
 * field. The list methods build a new output list and copy selected fields of each element in
 * input order. TranslateListUserBE and TraslateToListOrgUoProf rebuild nested trees (user to
 * organizations to operational units, and organization to units to profiles), giving each parent
 * its own new child list. No method keeps state between calls, so they can be called in any order.
 */
using SvcDataTrl = ServiceInterface.UsrManager.DataContracts;
using BLLUser = BusinessEntities.UsrManager.UserOrgUo;
using System.Collections.Generic;
using System;
using BEProf = BusinessEntities.UsrManager.ProfAddProp;
using SvcUM = ServiceInterface.UsrManager;
using BEOrgUoProf = BusinessEntities.UsrManager.OrgUoProf;
using BEUserOrgUo = BusinessEntities.UsrManager.UserOrgUo;

namespace ServiceInterface.UsrManager.Translators
{
    public static class UsrManagerTranslators
    {

        /// <summary>
        /// Copies the same thirteen fields as the reverse overload below, so a round trip through
        /// both keeps them; UsrValidate is not among them.
        /// </summary>
        public static BLLUser.UserBE TranslateUserBE(SvcDataTrl.User pUser)
        {
            return new BusinessEntities.UsrManager.UserOrgUo.UserBE
            {
                UsrDate = pUser.UsrDate,
                UsrDateUtc = pUser.UsrDateUtc,
                UsrDefinition = pUser.UsrDefinition,
                UsrEMail = pUser.UsrEMail,
                UsrFirstName = pUser.UsrFirstName,
                UsrGender = pUser.UsrGender,
                UsrId = pUser.UsrId,
                UsrLastName = pUser.UsrLastName,
                UsrLastUpdate = pUser.UsrLastUpdate,
                UsrLastUpdateUtc = pUser.UsrLastUpdateUtc,
                UsrPicContentType = pUser.UsrPicContentType,
                UsrPicture = pUser.UsrPicture,
                UsrPwd = pUser.UsrPwd
            };
        }

        /// <summary>
        /// Mirror of the overload above; overload resolution picks this one when given a UserBE, so
        /// the two differ only by parameter type and direction.
        /// </summary>
        public static SvcDataTrl.User TranslateUserBE(BLLUser.UserBE pUserBE)
        {
            return new SvcDataTrl.User
            {
                UsrDate = pUserBE.UsrDate,
                UsrDateUtc = pUserBE.UsrDateUtc,
                UsrDefinition = pUserBE.UsrDefinition,
                UsrEMail = pUserBE.UsrEMail,
                UsrFirstName = pUserBE.UsrFirstName,
                UsrGender = pUserBE.UsrGender,
                UsrId = pUserBE.UsrId,
                UsrLastName = pUserBE.UsrLastName,
                UsrLastUpdate = pUserBE.UsrLastUpdate,
                UsrLastUpdateUtc = pUserBE.UsrLastUpdateUtc,
                UsrPicContentType = pUserBE.UsrPicContentType,
                UsrPicture = pUserBE.UsrPicture,
                UsrPwd = pUserBE.UsrPwd
            };
        }

        /// <summary>
        /// Expects a non-null list, since foreach over null throws. Copies Id, Description and
        /// UserType; the vertical mapping inside TranslateListUserBE copies Name and
        /// UserSecondaryProfile instead of UserType, so the two paths fill different fields.
        /// </summary>
        public static List<BEUserOrgUo.VerticalBE> TranslateListVerticalBE(List<SvcDataTrl.Vertical> pListVerticals)
        {
            List<BEUserOrgUo.VerticalBE> vListVerticalBE = null;
            BEUserOrgUo.VerticalBE vVerticalBE = null;
            vListVerticalBE = new List<BEUserOrgUo.VerticalBE>();
            // Each input element yields a new VerticalBE, so output order and count match the
            // input, duplicates included.
            foreach (SvcDataTrl.Vertical vVertical in pListVerticals)
            {
                vVerticalBE = new BEUserOrgUo.VerticalBE();
                vVerticalBE.Description = vVertical.Description;
                vVerticalBE.Id = vVertical.Id;
                vVerticalBE.UserType = vVertical.UserType;
                vListVerticalBE.Add(vVerticalBE);
            }
            return vListVerticalBE;
        }

        /// <summary>
        /// Método que traduce el dato de User a su formato de entidad de negocio
        /// </summary>
        /// <param name="pListUsers"></param>
        /// <returns>List<BLLUser.UserBE></returns>
        public static List<BLLUser.UserBE> TranslateListUserBE(List<SvcDataTrl.User> pListUsers)
        {
            // The result starts as an empty list and is returned even when nothing is added, so
            // callers get an empty list, never null, for null or empty input.
            List<BLLUser.UserBE> listUser = null;

            listUser = new List<BLLUser.UserBE>();

            if (pListUsers != null && pListUsers.Count > 0)
            {
                BLLUser.UserBE userBE = null;

                // Only id, names, gender and e-mail are copied per user; dates, password and
                // picture are not set here.
                foreach (SvcDataTrl.User user in pListUsers)
                {
                    userBE = new BLLUser.UserBE();
                    userBE.UsrEMail = user.UsrEMail;
                    userBE.UsrFirstName = user.UsrFirstName;
                    userBE.UsrGender = user.UsrGender;
                    userBE.UsrId = user.UsrId;
                    userBE.UsrLastName = user.UsrLastName;
                    // Child lists are created before the null check, so a user whose oListOrg is
                    // null gets an empty ListOrgBE rather than null; units and verticals follow
                    // the same rule.
                    userBE.ListOrgBE = new List<BLLUser.OrgBE>();

                    if (user.oListOrg != null)
                    {
                        foreach (SvcDataTrl.Org org in user.oListOrg)
                        {
                            BLLUser.OrgBE orgBE = new BLLUser.OrgBE();
                            orgBE.OrgId = org.OrgId;
                            orgBE.OrgDescription = org.OrgDescription;
                            orgBE.UsrIdParent = org.UsrIdParent;

                            orgBE.ListUnidOperBE = new List<BLLUser.UnidOperBE>();
                            if (org.oListUnidOper != null)
                            {
                                foreach (SvcDataTrl.UnidOper unidOper in org.oListUnidOper)
                                {
                                    BLLUser.UnidOperBE unidOperBE = new BLLUser.UnidOperBE();
                                    unidOperBE.UoDescription = unidOper.UoDescription;
                                    unidOperBE.UoId = unidOper.UoId;
                                    orgBE.ListUnidOperBE.Add(unidOperBE);
                                }
                            }
                            // Each org is added after its unit list is filled; for example, one
                            // org holding two units yields one OrgBE whose ListUnidOperBE has two
                            // entries.
                            userBE.ListOrgBE.Add(orgBE);
                        }
                    }

                    // Llenar datos de vertical
                    userBE.ListVerticalBE = new List<BLLUser.VerticalBE>();

                    // Verticals copy Id, Name, Description and UserSecondaryProfile; a null
                    // ListVertical leaves the empty list created just above.
                    if (user.ListVertical != null)
                    {
                        foreach (SvcUM.DataContracts.Vertical verticalSVC in user.ListVertical)
                        {
                            BLLUser.VerticalBE verticalBE = new BLLUser.VerticalBE();

                            verticalBE.Id = verticalSVC.Id;
                            verticalBE.Name = verticalSVC.Name;
                            verticalBE.Description = verticalSVC.Description;
                            verticalBE.UserSecondaryProfile = verticalSVC.UserSecondaryProfile;

                            userBE.ListVerticalBE.Add(verticalBE);

                        }
                    }

                    listUser.Add(userBE);
                }
            }

            return listUser;
        }

        /// <summary>
        /// Input must be non-null; each group's ItemCollection, when null or empty, becomes an
        /// empty list, so consumers can enumerate items without a null check.
        /// </summary>
        public static List<BEProf.ExtPropBE> TraslateListExtPropBE(List<SvcDataTrl.ExtProp> pListExtProp)
        {
            List<BEProf.ExtPropBE> vListExtProp = null;
            vListExtProp = new List<BEProf.ExtPropBE>();
            BEProf.ExtPropBE vExtPropBE;
            BEProf.ItemBE vItemBE;
            foreach (SvcDataTrl.ExtProp vExtPropRecord in pListExtProp)
            {
                vExtPropBE = new BEProf.ExtPropBE();
                vExtPropBE.GrpDescription = vExtPropRecord.GrpDescription;
                vExtPropBE.GrpId = vExtPropRecord.GrpId;
                vExtPropBE.ItemCollection = new List<BEProf.ItemBE>();
                if (vExtPropRecord.ItemCollection != null && vExtPropRecord.ItemCollection.Count > 0)
                {
                    // Items keep their input order and all three fields, including ItemValue.
                    foreach (SvcDataTrl.Item vItemRecord in vExtPropRecord.ItemCollection)
                    {
                        vItemBE = new BEProf.ItemBE();
                        vItemBE.ItemDescription = vItemRecord.ItemDescription;
                        vItemBE.ItemId = vItemRecord.ItemId;
                        vItemBE.ItemValue = vItemRecord.ItemValue;
                        vExtPropBE.ItemCollection.Add(vItemBE);
                    }
                }
                vListExtProp.Add(vExtPropBE);
            }
            return vListExtProp;
        }

        /// <summary>
        /// Método que traduce el dato de User a su formato servicio
        /// </summary>
        /// <param name="pListUserBE"></param>
        /// <returns>List<SvcDataTrl.User></returns>
        public static List<SvcDataTrl.User> TraslateToListUser(List<BLLUser.UserBE> pListUserBE)
        {
            // The try/catch only rethrows, keeping the original stack trace. The finally block
            // runs after the return value is already taken, so clearing listUser there does not
            // affect what the caller receives.
            List<SvcDataTrl.User> listUser = null;
            SvcDataTrl.User user = null;
            try
            {
                listUser = new List<SvcDataTrl.User>();

                // Input must be non-null. Of the translators here, only this one copies
                // UsrValidate.
                foreach (BLLUser.UserBE userBE in pListUserBE)
                {
                    user = new SvcDataTrl.User();
                    user.UsrId = userBE.UsrId;
                    user.UsrFirstName = userBE.UsrFirstName;
                    user.UsrLastName = userBE.UsrLastName;
                    user.UsrGender = userBE.UsrGender;
                    user.UsrEMail = userBE.UsrEMail;
                    user.UsrValidate = userBE.UsrValidate;
                    listUser.Add(user);
                }

                return listUser;
            }
            catch
            {
                throw;
            }
            finally
            {
                listUser = null;
                user = null;
            }
        }

        /// <summary>
        /// Método que traduce el dato de Org a su formato servicio
        /// </summary>
        /// <param name="pListOrgBE"></param>
        /// <returns>List<SvcDataTrl.Org></returns>
        public static List<SvcDataTrl.Org> TraslateToListOrg(List<BLLUser.OrgBE> pListOrgBE)
        {
            // Same rethrow and finally pattern as TraslateToListUser. Only OrgId and
            // OrgDescription are copied; UsrIdParent and the unit list, which TranslateListUserBE
            // fills in the other direction, are not carried back.
            List<SvcDataTrl.Org> listOrg = null;
            SvcDataTrl.Org org = null;

            try
            {
                listOrg = new List<SvcDataTrl.Org>();

                foreach (BLLUser.OrgBE orgBE in pListOrgBE)
                {
                    org = new SvcDataTrl.Org();
                    org.OrgId = orgBE.OrgId;
                    org.OrgDescription = orgBE.OrgDescription;
                    listOrg.Add(org);
                }

                return listOrg;
            }
            catch
            {
                throw;
            }
            finally
            {
                listOrg = null;
                org = null;
            }
        }

        /// <summary>
        /// Método que traduce el dato de UnidOper a su formato servicio
        /// </summary>
        /// <param name="pListUnidOperBE"></param>
        /// <returns>List<SvcDataTrl.UnidOper></returns>
        public static List<SvcDataTrl.UnidOper> TraslateToListUo(List<BLLUser.UnidOperBE> pListUnidOperBE)
        {
            // Follows the same pattern, copying UoId and UoDescription for each unit in input
            // order.
            List<SvcDataTrl.UnidOper> listUo = null;
            SvcDataTrl.UnidOper uo = null;

            try
            {
                listUo = new List<SvcDataTrl.UnidOper>();

                foreach (BLLUser.UnidOperBE unidOperBE in pListUnidOperBE)
                {
                    uo = new SvcDataTrl.UnidOper();
                    uo.UoId = unidOperBE.UoId;
                    uo.UoDescription = unidOperBE.UoDescription;
                    listUo.Add(uo);
                }

                return listUo;
            }
            catch
            {
                throw;
            }
            finally
            {
                listUo = null;
                uo = null;
            }
        }

        public static List<SvcDataTrl.UnidOperOrg> TraslateToListUoOrg(List<BEUserOrgUo.UnidOperOrgBE> pListUnidOperBE)
        {
            // Unlike the methods around it there is no try block; a null input list throws on the
            // foreach. Each element maps to one UnidOperOrg with three copied fields.
            List<SvcDataTrl.UnidOperOrg> vListUnidOperOrg = new List<SvcDataTrl.UnidOperOrg>();

            foreach (BEUserOrgUo.UnidOperOrgBE vUO in pListUnidOperBE)
            {
                vListUnidOperOrg.Add(new SvcDataTrl.UnidOperOrg { UoId = vUO.UoId, UoDescription = vUO.UoDescription, OrgUoDescription = vUO.OrgUoDescription });
            }
            return vListUnidOperOrg;
        }

        /// <summary>
        /// Método que traduce el dato de Prof a su formato servicio
        /// </summary>
        /// <param name="pListItemBE"></param>
        /// <returns>List<SvcDataTrl.Profile></returns>
        public static List<SvcDataTrl.Profile> TraslateToListProf(List<BEProf.ItemBE> pListItemBE)
        {
            // Turns generic items into profiles: ItemId becomes Id and ItemDescription becomes
            // Description; ItemValue is dropped.
            List<SvcDataTrl.Profile> listProf = null;
            SvcDataTrl.Profile prof = null;

            try
            {
                listProf = new List<SvcDataTrl.Profile>();

                // Output order and count follow the input; an empty input returns an empty list.
                foreach (BEProf.ItemBE itemBE in pListItemBE)
                {
                    prof = new SvcDataTrl.Profile();
                    prof.Id = itemBE.ItemId;
                    prof.Description = itemBE.ItemDescription;
                    listProf.Add(prof);
                }

                return listProf;
            }
            catch
            {
                throw;
            }
            finally
            {
                listProf = null;
                prof = null;
            }
        }

        public static List<SvcDataTrl.OrgUoProf> TraslateToListOrgUoProf(List<BEOrgUoProf.OrgUoProfBE> pListOrgUoProfBE)
        {
            // Builds an organization, unit, profile tree. ListUoProfBE and ListProfBE are
            // enumerated without null checks, so each must be non-null, though empty lists just
            // give empty child lists.
            List<SvcDataTrl.OrgUoProf> vListOrgUoProf = new List<SvcDataTrl.OrgUoProf>();
            SvcDataTrl.OrgUoProf vOrgUoProf = null;
            SvcDataTrl.UnidOperProf vUnidOperProf = null;
            SvcDataTrl.Profile vProfile = null;

            try
            {
                // The organization list is enumerated first, so an empty input returns an empty
                // list without touching nested lists.
                foreach (BEOrgUoProf.OrgUoProfBE vOrgUoProfBE in pListOrgUoProfBE)
                {
                    vOrgUoProf = new SvcDataTrl.OrgUoProf();
                    vOrgUoProf.OrgId = vOrgUoProfBE.OrgId;
                    vOrgUoProf.OrgDescription = vOrgUoProfBE.OrgDescription;
                    vOrgUoProf.UnidOperProfiles = new List<SvcDataTrl.UnidOperProf>();
                    // Each parent is added to its list before its children are filled; this works
                    // because the list holds a reference, so later additions show up in the
                    // returned tree. Example: one org with two units of one profile each gives one
                    // OrgUoProf, two UnidOperProf and two Profile objects.
                    vListOrgUoProf.Add(vOrgUoProf);
                    foreach (BEOrgUoProf.UoProfBE vUoProfBE in vOrgUoProfBE.ListUoProfBE)
                    {
                        vUnidOperProf = new SvcDataTrl.UnidOperProf();
                        vUnidOperProf.UoId = vUoProfBE.UoId;
                        vUnidOperProf.UoDescription = vUoProfBE.UoDescription;
                        vUnidOperProf.Profiles = new List<SvcDataTrl.Profile>();
                        vOrgUoProf.UnidOperProfiles.Add(vUnidOperProf);
                        foreach (BEOrgUoProf.ProfBE vProfBE in vUoProfBE.ListProfBE)
                        {
                            vProfile = new SvcDataTrl.Profile();
                            vProfile.Id = vProfBE.ProfID;
                            vProfile.Description = vProfBE.ProfDescription;
                            // Default is copied per profile, so the flag stays with the profile it
                            // belongs to within its unit.
                            vProfile.Default = vProfBE.Default;
                            vUnidOperProf.Profiles.Add(vProfile);
                        }
                    }
                }
                return vListOrgUoProf;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // As in the other methods, nulling locals here happens after the return value is
                // fixed and does not change the returned list.
                vListOrgUoProf = null;
                vOrgUoProf = null;
                vUnidOperProf = null;
                vProfile = null;
            }
        }
    }
}
