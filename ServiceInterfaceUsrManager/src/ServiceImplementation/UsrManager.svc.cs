/*
 * Exposes user, organisation, operating-unit, profile and extended-property operations as a WCF
 * service. Each explicit interface method is a wrapper that checks service state, validates the
 * session, calls the private method of the same or a similar name, hands exceptions to
 * ManejoException and logs the call in a finally block. Each private method resolves a language
 * with GetDefaultLanguage, stores it in LanguageId, builds a business-logic object from a factory
 * with that language, translates request contracts into business entities and translates results
 * back. With InstanceContextMode.Single one instance serves every call, so the LanguageId each
 * request writes is held on that one shared instance.
 */
using BusinessLogic.UsrManager.Factories;
using ServiceInterface.UsrManager.MessageContracts;
using ServiceInterface.UsrManager.ServiceContracts;
using System;
using ServiceInterface.UsrManager.Translators;
using BusinessEntities.UsrManager.Security;
using ServiceInterface.Common;
using BusinessEntities.Common.User;
using BusinessEntities.UsrManager.UserOrgUo;
using BusinessLogic.Common;
using System.Collections.Generic;
using BusinessEntities.UsrManager.ProfAddProp;
using BusinessEntities.UsrManager.OrgUoProf;
using BusinessLogic.UsrManager;
using BusinessLogic.Common.Factories;
using System.ServiceModel;

namespace ServiceInterface.UsrManager.ServiceImplementation
{
    /// <summary>
    /// Implementación del servicio UsrManagerService
    /// </summary>
    [ErrorLoggerBehavior(), ExceptionShielding("GenericServiceExceptionPolicy")]
    [ServiceContract(Namespace = NamespaceDataContract.NAMESPACE), AuthorizationBehavior(), ValidationServiceBehavior()]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, AutomaticSessionShutdown = true, IncludeExceptionDetailInFaults = true)]
    public class UsrManager : JalrevikServiceBase, IUsrManagerService
    {
        #region Privates Var

        /// <summary>
        /// Passed with each operation's name to CheckServiceState, which may throw before any work
        /// or session check is done.
        /// </summary>
        private const string SERVICE_NAME = "JalrevikCoreServices.UsrManager";

        #endregion

        #region Public Methods

        #region Security Methods

        /// <summary>
        /// Login is the only operation that does not call ValidateSession, since it is the call
        /// that produces the session token the others are checked against.
        /// </summary>
        [System.ServiceModel.OperationContract()]
        LoginResponse IUsrManagerService.Login(LoginRequest request)
        {
            // Taken before the state check so the logged duration covers the check, the work and
            // any exception handling.
            DateTime executionStart = DateTime.Now;
            LoginResponse resp = null;

            try
            {
                // If this throws, the private Login never runs and control goes straight to the
                // catch with resp still null.
                CheckServiceState(SERVICE_NAME, "Login");

                // The explicit interface method cannot be called through this, so the call
                // resolves to the private Login overload rather than recursing.
                resp = Login(request);
            }
            catch (Exception ex)
            {
                // If ManejoException returns instead of throwing, the caller receives null; resp
                // is reset so a partially built response is never logged or returned.
                this.ManejoException(ex);
                resp = null;
            }
            finally
            {
                // Runs on both success and failure; unlike most operations here, Login logs the
                // actual response, which is null after an exception.
                this.LogServiceActivity(executionStart, request, resp);
            }
            // Returns null when the call failed and ManejoException returned normally.
            return resp;
        }
        #endregion

        /// <summary>
        /// Wrapper for creating a user: state check, session check, then the private UsrAdd; the
        /// response is never passed to the activity log, which always receives null.
        /// </summary>
        [System.ServiceModel.OperationContract()]
        AddUsrResponse IUsrManagerService.UsrAdd(AddUsrRequest poRequest)
        {
            DateTime executionStart = DateTime.Now;

            #region validación de session token
            try
            {
                CheckServiceState(SERVICE_NAME, "UsrAdd");
                // Validation comes after the state check, so a stopped service is reported before
                // an invalid session would be.
                ValidateSession(poRequest);
                // Returning from inside try still runs the finally block, so the call is logged
                // before the response leaves.
                return this.UsrAdd(poRequest);
            }
            catch (Exception ex)
            {
                this.ManejoException(ex);
            }
            finally
            {
                this.LogServiceActivity(executionStart, poRequest, null);
            }
            // Only reached when the catch block ran and ManejoException returned without throwing.
            return null;
            #endregion

        }

        /// <summary>
        /// Wrapper for deleting a user; same order of checks as UsrAdd, logging null as the
        /// response.
        /// </summary>
        [System.ServiceModel.OperationContract()]
        UsrDeleteResponse IUsrManagerService.UsrDelete(UsrDeleteRequest request)
        {
            DateTime executionStart = DateTime.Now;

            #region validación de session token
            try
            {
                CheckServiceState(SERVICE_NAME, "UsrDelete");
                ValidateSession(request);

                return this.UsrDelete(request);
            }
            catch (Exception ex)
            {
                this.ManejoException(ex);
            }
            finally
            {
                this.LogServiceActivity(executionStart, request, null);
            }
            return null;
            #endregion
        }

        /// <summary>
        /// Wrapper for updating a user's properties; the updated user comes back in the response
        /// but is not logged.
        /// </summary>
        [System.ServiceModel.OperationContract()]
        UsrUpdateResponse IUsrManagerService.UsrUpdateProperties(UsrUpdateRequest request)
        {
            DateTime executionStart = DateTime.Now;

            #region validación de session token
            try
            {
                CheckServiceState(SERVICE_NAME, "UsrUpdateProperties");
                ValidateSession(request);

                return this.UsrUpdateProperties(request);
            }
            catch (Exception ex)
            {
                this.ManejoException(ex);
            }
            finally
            {
                this.LogServiceActivity(executionStart, request, null);
            }
            return null;
            #endregion
        }

        /// <summary>
        /// Wrapper for setting a user's default login organisation, operating unit and profile.
        /// </summary>
        [System.ServiceModel.OperationContract()]
        UsrSetLoginDefaultResponse IUsrManagerService.UsrSetLoginDefault(UsrSetLoginDefaultRequest request)
        {
            DateTime executionStart = DateTime.Now;

            #region validación de session token
            try
            {
                CheckServiceState(SERVICE_NAME, "UsrSetLoginDefault");
                ValidateSession(request);

                return this.UsrSetLoginDefault(request);
            }
            catch (Exception ex)
            {
                this.ManejoException(ex);
            }
            finally
            {
                this.LogServiceActivity(executionStart, request, null);
            }
            return null;
            #endregion
        }

        /// <summary>
        /// Wrapper for listing users visible to the caller.
        /// </summary>
        [System.ServiceModel.OperationContract()]
        GetUsrResponse IUsrManagerService.GetUsrs(GetUsrRequest request)
        {
            DateTime executionStart = DateTime.Now;

            #region validación de session token
            try
            {
                CheckServiceState(SERVICE_NAME, "GetUsrs");
                ValidateSession(request);

                return this.GetUsrs(request);
            }
            catch (Exception ex)
            {
                this.ManejoException(ex);
            }
            finally
            {
                this.LogServiceActivity(executionStart, request, null);
            }
            return null;
            #endregion
        }

        /// <summary>
        /// The interface name GetOneUser maps to the private GetOneUsr, so the two names differ
        /// here.
        /// </summary>
        [OperationContract()]
        GetOneUsrResponse IUsrManagerService.GetOneUser(GetOneUsrRequest request)
        {
            DateTime executionStart = DateTime.Now;

            #region validación de session token
            try
            {
                CheckServiceState(SERVICE_NAME, "GetOneUser");
                ValidateSession(request);

                return this.GetOneUsr(request);
            }
            catch (Exception ex)
            {
                this.ManejoException(ex);
            }
            finally
            {
                this.LogServiceActivity(executionStart, request, null);
            }
            return null;
            #endregion
        }

        /// <summary>
        /// Maps GetOrgUoProfByUser to the private GetOrgUoProf.
        /// </summary>
        [OperationContract()]
        GetOrgUoProfResponse IUsrManagerService.GetOrgUoProfByUser(GetOrgUoProfRequest request)
        {
            DateTime executionStart = DateTime.Now;

            #region validación de session token
            try
            {
                CheckServiceState(SERVICE_NAME, "GetOrgUoProfByUser");
                ValidateSession(request);

                return this.GetOrgUoProf(request);
            }
            catch (Exception ex)
            {
                this.ManejoException(ex);
            }
            finally
            {
                this.LogServiceActivity(executionStart, request, null);
            }
            return null;
            #endregion
        }

        /// <summary>
        /// Wrapper for assigning and unassigning users and verticals to a profile in one call.
        /// </summary>
        [OperationContract()]
        AddUsrToProfVertResponse IUsrManagerService.UsersAddToProfileVertical(AddUsrToProfVertRequest request)
        {
            DateTime executionStart = DateTime.Now;

            #region validación de session token
            try
            {
                CheckServiceState(SERVICE_NAME, "UsersAddToProfileVertical");
                ValidateSession(request);

                return this.UsersAddToProfileVertical(request);
            }
            catch (Exception ex)
            {
                this.ManejoException(ex);
            }
            finally
            {
                this.LogServiceActivity(executionStart, request, null);
            }
            return null;
            #endregion
        }

        /// <summary>
        /// Wrapper for setting extended properties at profile level.
        /// </summary>
        [OperationContract()]
        AddPropsProfResponse IUsrManagerService.AddPropsSetByProf(AddPropsProfRequest request)
        {
            DateTime executionStart = DateTime.Now;

            #region validación de session token
            try
            {
                CheckServiceState(SERVICE_NAME, "AddPropsSetByProf");
                ValidateSession(request);

                return this.AddPropsSetByProf(request);
            }
            catch (Exception ex)
            {
                this.ManejoException(ex);
            }
            finally
            {
                this.LogServiceActivity(executionStart, request, null);
            }
            return null;
            #endregion

        }

        /// <summary>
        /// Wrapper for setting extended properties for one user; it shares the AddPropsProfRequest
        /// contract with AddPropsSetByProf.
        /// </summary>
        [OperationContract()]
        AddPropsProfResponse IUsrManagerService.AddPropsSetByUser(AddPropsProfRequest request)
        {
            DateTime executionStart = DateTime.Now;

            #region Validación de session token
            try
            {
                CheckServiceState(SERVICE_NAME, "AddPropsSetByUser");
                ValidateSession(request);

                return this.AddPropsSetByUser(request);
            }
            catch (Exception ex)
            {
                this.ManejoException(ex);
            }
            finally
            {
                this.LogServiceActivity(executionStart, request, null);
            }
            return null;
            #endregion

        }

        /// <summary>
        /// Unlike most wrappers this one keeps the response in a local so it can be logged
        /// alongside the request.
        /// </summary>
        [OperationContract()]
        AddPropsGetByUserResponse IUsrManagerService.AddPropsGetByUser(AddPropsGetByUserRequest request)
        {
            DateTime executionStart = DateTime.Now;
            AddPropsGetByUserResponse resp = null;

            #region Validación de session token
            try
            {
                CheckServiceState(SERVICE_NAME, "AddPropsGetByUser");
                ValidateSession(request);

                resp = this.AddPropsGetByUser(request);
            }
            catch (Exception ex)
            {
                this.ManejoException(ex);
                // Cleared so the log and the caller see null rather than any partial value after a
                // failure.
                resp = null;
            }
            finally
            {
                this.LogServiceActivity(executionStart, request, resp);
            }
            return resp;
            #endregion

        }

        /// <summary>
        /// Wrapper for listing organisations.
        /// </summary>
        [OperationContract()]
        GetOrgResponse IUsrManagerService.GetOrgs(GetOrgRequest request)
        {
            DateTime executionStart = DateTime.Now;

            #region validación de session token
            try
            {
                CheckServiceState(SERVICE_NAME, "GetOrgs");
                ValidateSession(request);

                return this.GetOrgs(request);
            }
            catch (Exception ex)
            {
                this.ManejoException(ex);
            }
            finally
            {
                this.LogServiceActivity(executionStart, request, null);
            }
            return null;
            #endregion
        }

        /// <summary>
        /// Wrapper for listing all operating units for the caller's profile.
        /// </summary>
        [OperationContract()]
        GetUoResponse IUsrManagerService.GetUos(GetUoRequest request)
        {
            DateTime executionStart = DateTime.Now;

            #region validación de session token
            try
            {
                CheckServiceState(SERVICE_NAME, "GetUos");
                ValidateSession(request);

                return this.GetUos(request);
            }
            catch (Exception ex)
            {
                this.ManejoException(ex);
            }
            finally
            {
                this.LogServiceActivity(executionStart, request, null);
            }
            return null;
            #endregion


        }

        /// <summary>
        /// Uses the same request and response contracts as GetUos; the private method additionally
        /// filters by request.OrgId.
        /// </summary>
        [OperationContract()]
        GetUoResponse IUsrManagerService.GetUosByOrg(GetUoRequest request)
        {
            DateTime executionStart = DateTime.Now;

            #region validación de session token
            try
            {
                CheckServiceState(SERVICE_NAME, "GetUosByOrg");
                ValidateSession(request);

                return this.GetUosByOrg(request);
            }
            catch (Exception ex)
            {
                this.ManejoException(ex);
            }
            finally
            {
                this.LogServiceActivity(executionStart, request, null);
            }
            return null;
            #endregion
        }

        /// <summary>
        /// This wrapper calls neither CheckServiceState nor LogServiceActivity, so it runs even
        /// when the state check would reject it and leaves no activity record.
        /// </summary>
        [OperationContract()]
        GetUoOrgResponse IUsrManagerService.GetUosOrg(GetUosOrgRequest request)
        {

            #region Validación de session token
            try
            {
                // Session validation is the only check before the work.
                ValidateSession(request);

                return this.GetUosOrg(request);
            }
            catch (Exception ex)
            {
                this.ManejoException(ex);
            }
            return null;
            #endregion

        }

        /// <summary>
        /// Wrapper for listing profiles within an organisation and operating unit.
        /// </summary>
        [OperationContract()]
        GetProfResponse IUsrManagerService.GetProfsByOrgUo(GetProfRequest request)
        {
            DateTime executionStart = DateTime.Now;

            #region validación de session token
            try
            {
                CheckServiceState(SERVICE_NAME, "GetProfsByOrgUo");
                ValidateSession(request);

                return this.GetProfsByOrgUo(request);
            }
            catch (Exception ex)
            {
                this.ManejoException(ex);
            }
            finally
            {
                this.LogServiceActivity(executionStart, request, null);
            }
            return null;
            #endregion

        }

        /// <summary>
        /// Like GetUosOrg, this wrapper skips the service state check and the activity log, and
        /// only validates the session.
        /// </summary>
        [OperationContract()]
        GetUserByProfResponse IUsrManagerService.GetUserByProf(GetUserByProfRequest request)
        {
            #region validación de session token
            try
            {
                ValidateSession(request);

                return this.GetUserByProf(request);
            }
            catch (Exception ex)
            {
                this.ManejoException(ex);
            }
            return null;
            #endregion
        }

        /// <summary>
        /// Wrapper for adding a user to an operating unit of an organisation.
        /// </summary>
        [OperationContract()]
        AddUsrToUoResponse IUsrManagerService.UserAddToUoByOrg(AddUsrToUoRequest request)
        {
            DateTime executionStart = DateTime.Now;

            #region validación de session token
            try
            {
                CheckServiceState(SERVICE_NAME, "UserAddToUoByOrg");
                ValidateSession(request);

                return this.UserAddToUoByOrg(request);
            }
            catch (Exception ex)
            {
                this.ManejoException(ex);
            }
            finally
            {
                this.LogServiceActivity(executionStart, request, null);
            }
            return null;
            #endregion

        }
        #endregion

        #region Private Methods

        #region Security Methods
        /// <summary>
        /// Authenticates credentials and returns the issued token with the translated user details.
        /// </summary>
        private LoginResponse Login(LoginRequest request)
        {
            LoginResponse response = new LoginResponse();
            // LanguageId must be set before the factory call because the authentication object is
            // created with it.
            this.LanguageId = base.GetDefaultLanguage(request.UsrId, null, request.LanguageId).LanguageId;

            // The remote IP address and request.ToolId are passed with the credentials; a failed
            // login surfaces as an exception caught by the wrapper, not as a null user.
            AuthenticatedUserInfoBE user = AuthenticationFactory.Create(this.LanguageId).Login(request.UsrId, request.UsrPwd, "", this.GetRemoteIPAddress(), request.ToolId);

            // The token is copied out separately from the translated user so callers can send it
            // on later requests, which ValidateSession checks.
            response.SessionToken = user.Token;
            response.User = UserInfoTranslator.TranslateBE(user);
            return response;
        }

        /// <summary>
        /// Creates a user under the caller's profile, with or without a list of verticals depending
        /// on the request.
        /// </summary>
        private AddUsrResponse UsrAdd(AddUsrRequest request)
        {
            UserBE poUser = null;
            List<VerticalBE> voVertical = null;
            UsrInterfaceBL oUser = null;

            try
            {
                // The language comes from request.UsrId and request.LanguageId; the new user's
                // data comes from request.User.
                this.LanguageId = base.GetDefaultLanguage(request.UsrId, null, request.LanguageId).LanguageId;

                oUser = UsrInterfaceNETFactory.CreateUsrInterface(this.LanguageId);
                poUser = UsrManagerTranslators.TranslateUserBE(request.User);

                // A null list and an empty list both take the overload without verticals; for
                // example two verticals in the request are translated and passed, zero verticals
                // are not passed at all.
                if (request.Verticals != null && request.Verticals.Count > 0)
                {
                    voVertical = UsrManagerTranslators.TranslateListVerticalBE(request.Verticals);
                    oUser.UsrAdd(request.ProfId, poUser, voVertical);
                }
                else
                {
                    oUser.UsrAdd(request.ProfId, poUser);
                }

                // Result is only ever true here; any failure in the BL call skips this line and
                // reaches the wrapper as an exception.
                return new AddUsrResponse() { Result = true };
            }
            catch
            {
                // A bare throw keeps the original stack trace for the wrapper's ManejoException.
                throw;
            }
            finally
            {
                // Clearing the locals does not affect the returned response.
                poUser = null;
                voVertical = null;
                oUser = null;
            }
        }

        /// <summary>
        /// Deletes a user; the language is resolved from request.UsrId while the delete receives
        /// request.pUsrId, so the two fields are distinct.
        /// </summary>
        private UsrDeleteResponse UsrDelete(UsrDeleteRequest request)
        {
            try
            {
                // Result starts false and is set true only after the BL call returns, so a
                // returned response always carries true.
                UsrDeleteResponse resp = new UsrDeleteResponse() { Result = false };

                this.LanguageId = base.GetDefaultLanguage(request.UsrId, null, request.LanguageId).LanguageId;

                UsrInterfaceBL oUser = UsrInterfaceNETFactory.CreateUsrInterface(this.LanguageId);               
                // Any exception from the delete skips the rest of the try block and propagates to
                // the wrapper.
                oUser.UsrDelete(request.pUsrId, request.ProfId);

                resp.Result = true;
                return resp;
            }
            catch
            {
                throw;
            }
            finally
            {
            }
        }

        /// <summary>
        /// Sends a user's properties to the business layer and returns the user as the business
        /// layer hands it back.
        /// </summary>
        private UsrUpdateResponse UsrUpdateProperties(UsrUpdateRequest request)
        {
            UserBE poUsrBE = null;
            try
            {
                UsrUpdateResponse resp = new UsrUpdateResponse();

                this.LanguageId = base.GetDefaultLanguage(request.UsrId, null, request.LanguageId).LanguageId;

                UsrInterfaceBL oUser = UsrInterfaceNETFactory.CreateUsrInterface(this.LanguageId);
                // TranslateUserBE is used in both directions here: contract to entity now, entity
                // to contract below.
                poUsrBE = UsrManagerTranslators.TranslateUserBE(request.User);
                // The BL result replaces the translated input, so the response reflects what the
                // business layer returned rather than what the client sent.
                poUsrBE = oUser.UsrUpdateProperties(poUsrBE, request.ProfId);
                resp.User = UsrManagerTranslators.TranslateUserBE(poUsrBE);

                return resp;
            }
            catch
            {
                throw;
            }
            finally
            {
                poUsrBE = null;
            }

        }

        /// <summary>
        /// Records a default organisation, operating unit and profile for a user.
        /// </summary>
        private UsrSetLoginDefaultResponse UsrSetLoginDefault(UsrSetLoginDefaultRequest request)
        {
            try
            {
                UsrSetLoginDefaultResponse resp = new UsrSetLoginDefaultResponse();
                this.LanguageId = base.GetDefaultLanguage(request.UsrId, null, request.LanguageId).LanguageId;

                UsrInterfaceBL oUser = UsrInterfaceNETFactory.CreateUsrInterface(this.LanguageId);
                // Arguments go in the order organisation, operating unit, profile, target user,
                // then the caller's request.ProfId; swapping them would still compile if the types
                // match.
                oUser.UsrSetLoginDefault(request.pOrgId
                                                , request.pUoId
                                                , request.pProfId
                                                , request.pUsrId
                                                , request.ProfId);              
                // Only set after the BL call returns; exceptions skip it.
                resp.Result = true;
                return resp;
            }
            catch
            {
                throw;
            }
            finally
            {
             
            }
        }

        /// <summary>
        /// Lists users; request.UsrId is used both to resolve the language and as the first
        /// argument to GetUsers.
        /// </summary>
        private GetUsrResponse GetUsrs(GetUsrRequest request)
        {
            List<UserBE> poUsrs = null;
            try
            {
                GetUsrResponse resp = new GetUsrResponse();

                this.LanguageId = base.GetDefaultLanguage(request.UsrId, null, request.LanguageId).LanguageId;

                UsrInterfaceBL oUser = UsrInterfaceNETFactory.CreateUsrInterface(this.LanguageId);
                poUsrs = oUser.GetUsers(request.UsrId, request.ProfId);

                // The BL list goes straight to the translator without a null test, unlike GetOrgs
                // or GetUos.
                resp.Users = UsrManagerTranslators.TraslateToListUser(poUsrs);

                return resp;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                poUsrs = null;
            }
        }

        /// <summary>
        /// Fetches one user; request.UserId is the user looked up and request.UsrId only drives the
        /// language.
        /// </summary>
        private GetOneUsrResponse GetOneUsr(GetOneUsrRequest request)
        {
            GetOneUsrResponse resp = null;
            UserBE user = null;
            try
            {
                resp = new GetOneUsrResponse();

                this.LanguageId = base.GetDefaultLanguage(request.UsrId, null, request.LanguageId).LanguageId;

                UsrInterfaceBL oUser = UsrInterfaceNETFactory.CreateUsrInterface(this.LanguageId);
                user = oUser.UsrGetByUser(request.UserId, request.ProfId);

                // When no user is found the response is still returned, with User left at its
                // default.
                if (user != null)
                {
                    resp.User = UsrManagerTranslators.TranslateUserBE(user);
                }

                return resp;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // Clearing resp here does not change the returned object, because the return
                // expression was evaluated before finally runs.
                resp = null;
                user = null;
            }
        }

        /// <summary>
        /// Returns the organisation, operating unit and profile combinations for the user in
        /// request.pUsrId.
        /// </summary>
        private GetOrgUoProfResponse GetOrgUoProf(GetOrgUoProfRequest request)
        {
            GetOrgUoProfResponse resp = null;
            List<OrgUoProfBE> poOrgUoProf = null;
            try
            {
                resp = new GetOrgUoProfResponse();

                this.LanguageId = base.GetDefaultLanguage(request.UsrId, null, request.LanguageId).LanguageId;

                UsrInterfaceBL oUser = UsrInterfaceNETFactory.CreateUsrInterface(this.LanguageId);
                poOrgUoProf = oUser.UsrGetOrgUoProfByUser(request.pUsrId, request.ProfId);

                // A null BL result leaves ListOrgUoProf unset but still returns a response.
                if (poOrgUoProf != null)
                {
                    resp.ListOrgUoProf = UsrManagerTranslators.TraslateToListOrgUoProf(poOrgUoProf);
                }

                return resp;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                poOrgUoProf = null;
            }
        }

        /// <summary>
        /// Applies four lists in one business call: users to add, users to remove, verticals to add
        /// and verticals to remove for request.UsrProfId.
        /// </summary>
        private AddUsrToProfVertResponse UsersAddToProfileVertical(AddUsrToProfVertRequest request)
        {
            List<UserBE> poUserToAdd = null;
            List<UserBE> poUserToDelete = null;
            List<UserBE> poVertcalToAdd = null;
            List<UserBE> poVertcalToDelete = null;

            try
            {
                AddUsrToProfVertResponse response = new AddUsrToProfVertResponse();

                this.LanguageId = base.GetDefaultLanguage(request.UsrId, null, request.LanguageId).LanguageId;

                ProfUsersBL usuario = ProfUsersNETFactory.CreateProfUsers(this.LanguageId);

                // The unassigned users in the request become the users to add, and the assigned
                // users become the users to remove.
                poUserToAdd = UsrManagerTranslators.TranslateListUserBE(request.UnAssignedUsers);
                poUserToDelete = UsrManagerTranslators.TranslateListUserBE(request.AssignedUsers);
                // Verticals travel as UserBE lists too; here assigned verticals are added and
                // unassigned ones removed, the opposite pairing from the user lists.
                poVertcalToAdd = UsrManagerTranslators.TranslateListUserBE(request.AssignedVerticals);
                poVertcalToDelete = UsrManagerTranslators.TranslateListUserBE(request.UnAssignedVerticals);

                // This call receives request.LanguageId as sent, not the resolved LanguageId used
                // to create the business object.
                usuario.UsersAddToProfileVertical(request.ProfId,
                                                                                                           request.UsrId,
                                                                                                           request.UsrProfId,
                                                                                                           poUserToAdd,
                                                                                                           poUserToDelete,
                                                                                                           poVertcalToAdd,
                                                                                                           poVertcalToDelete,
                                                                                                           request.LanguageId);
                response.Result = true;
                return response;
            }
            catch
            {
                throw;
            }
            finally
            {
                poUserToAdd = null;
                poUserToDelete = null;
                poVertcalToAdd = null;
                poVertcalToDelete = null;
            }
        }

        /// <summary>
        /// Stores a set of extended properties against the profile in request.ProfId.
        /// </summary>
        private AddPropsProfResponse AddPropsSetByProf(AddPropsProfRequest request)
        {
            List<ExtPropBE> poExtProp = null;

            try
            {
                AddPropsProfResponse response = new AddPropsProfResponse();

                this.LanguageId = base.GetDefaultLanguage(request.UsrId, null, request.LanguageId).LanguageId;

                ProfAddPropsBL usuario = ProfAddPropsNETFactory.CreateProfAddProps(this.LanguageId);
                // ListExtProp is translated before the call; the business object receives the
                // whole list at once.
                poExtProp = UsrManagerTranslators.TraslateListExtPropBE(request.ListExtProp);
                usuario.AddPropsSetByProf(request.ProfId, poExtProp);

                response.Result = true;
                return response;
            }
            catch
            {
                throw;
            }
            finally
            {
                poExtProp = null;
            }
        }

        /// <summary>
        /// Stores extended properties for the user in request.pUsrId under request.ProfId.
        /// </summary>
        private AddPropsProfResponse AddPropsSetByUser(AddPropsProfRequest request)
        {
            List<ExtPropBE> poExtProp = null;

            try
            {
                AddPropsProfResponse response = new AddPropsProfResponse();

                this.LanguageId = base.GetDefaultLanguage(request.UsrId, null, request.LanguageId).LanguageId;

                ProfAddPropsBL usuario = ProfAddPropsNETFactory.CreateProfAddProps(this.LanguageId);
                poExtProp = UsrManagerTranslators.TraslateListExtPropBE(request.ListExtProp);
                // Argument order is target user, then profile, then the property list.
                usuario.AddPropsSetByUser(request.pUsrId, request.ProfId, poExtProp);

                response.Result = true;
                return response;
            }
            catch
            {
                throw;
            }
            finally
            {
                poExtProp = null;
            }

        }

        /// <summary>
        /// Reads one extended property value for a user; there is no try block, so exceptions go
        /// directly to the wrapper.
        /// </summary>
        private AddPropsGetByUserResponse AddPropsGetByUser(AddPropsGetByUserRequest request)
        {
            AddPropsGetByUserResponse response = new AddPropsGetByUserResponse();
            // Only request.UsrId feeds GetDefaultLanguage here; no language from the request is
            // passed.
            this.LanguageId = base.GetDefaultLanguage(request.UsrId, null, string.Empty).LanguageId;
            ProfAddPropsBL usuario = ProfAddPropsNETFactory.CreateProfAddProps(this.LanguageId);

            // The resolved language is also assigned on the business object after the factory has
            // created it with that language.
            usuario.LanguageId = this.LanguageId;

            // GroupId and ItemId narrow the lookup; the returned value is placed on the response
            // unchanged.
            response.AddPropValue = usuario.AddPropsGetByUser(request.ProfId, request.pUsrId, request.GroupId, request.ItemId);

            return response;

        }

        /// <summary>
        /// Lists organisations available to request.ProfId.
        /// </summary>
        private GetOrgResponse GetOrgs(GetOrgRequest request)
        {
            GetOrgResponse resp = null;
            List<OrgBE> poOrgs = null;
            try
            {
                resp = new GetOrgResponse();

                this.LanguageId = base.GetDefaultLanguage(request.UsrId, null, request.LanguageId).LanguageId;

                OrgInterfaceBL oOrg = OrgInterfaceNETFactory.CreateOrgInterface(this.LanguageId);
                poOrgs = oOrg.OrgGetAll(request.ProfId);

                // A null list leaves Orgs unset on the returned response.
                if (poOrgs != null)
                {
                    resp.Orgs = UsrManagerTranslators.TraslateToListOrg(poOrgs);
                }

                return resp;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                poOrgs = null;
            }
        }

        /// <summary>
        /// Lists all operating units for request.ProfId without an organisation filter.
        /// </summary>
        private GetUoResponse GetUos(GetUoRequest request)
        {
            GetUoResponse resp = null;
            List<UnidOperBE> poUnidOper = null;
            try
            {
                resp = new GetUoResponse();

                this.LanguageId = base.GetDefaultLanguage(request.UsrId, null, request.LanguageId).LanguageId;

                UoInterfaceBL oUo = UoInterfaceNETFactory.CreateUoInterface(this.LanguageId);
                poUnidOper = oUo.UoGetAll(request.ProfId);

                if (poUnidOper != null)
                {
                    resp.Uos = UsrManagerTranslators.TraslateToListUo(poUnidOper);
                }

                return resp;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                poUnidOper = null;
            }
        }

        /// <summary>
        /// Same flow as GetUos but limited to the organisation in request.OrgId.
        /// </summary>
        private GetUoResponse GetUosByOrg(GetUoRequest request)
        {
            GetUoResponse resp = null;
            List<UnidOperBE> poUnidOper = null;
            try
            {
                resp = new GetUoResponse();

                this.LanguageId = base.GetDefaultLanguage(request.UsrId, null, request.LanguageId).LanguageId;

                UoInterfaceBL oUo = UoInterfaceNETFactory.CreateUoInterface(this.LanguageId);
                poUnidOper = oUo.UoGetAllByOrg(request.OrgId, request.ProfId);

                // A null BL result leaves Uos unset; the response is still non-null.
                if (poUnidOper != null)
                {
                    resp.Uos = UsrManagerTranslators.TraslateToListUo(poUnidOper);
                }

                return resp;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                poUnidOper = null;
            }
        }

        /// <summary>
        /// Lists operating units of an organisation, with the profile looked up from request.UsrId
        /// rather than taken from the request.
        /// </summary>
        private GetUoOrgResponse GetUosOrg(GetUosOrgRequest request)
        {
            GetUoOrgResponse resp = new GetUoOrgResponse();
            this.LanguageId = base.GetDefaultLanguage(request.UsrId, null, request.LanguageId).LanguageId;

            UoInterfaceBL oUo = UoInterfaceNETFactory.CreateUoInterface(this.LanguageId);
            // A second business object is created with the same LanguageId to resolve the caller's
            // profile.
            ProfileBL oProfileInterface = ProfileFactory.Create(this.LanguageId);

            // The profile lookup runs first, then feeds UosOrgGetAll together with request.OrgId.
            List<UnidOperOrgBE> poUnidOperOrg = oUo.UosOrgGetAll(request.OrgId, oProfileInterface.GetProfileByUserId(request.UsrId));

            if (poUnidOperOrg != null)
            {
                resp.Uos = UsrManagerTranslators.TraslateToListUoOrg(poUnidOperOrg);
            }

            return resp;
        }

        /// <summary>
        /// Lists profiles for a given organisation and operating unit, scoped by request.ProfId.
        /// </summary>
        private GetProfResponse GetProfsByOrgUo(GetProfRequest request)
        {
            GetProfResponse resp = null;
            List<ItemBE> poProf = null;
            try
            {
                resp = new GetProfResponse();

                this.LanguageId = base.GetDefaultLanguage(request.UsrId, null, request.LanguageId).LanguageId;

                ProfInterfaceBL oProf = ProfInterfaceNETFactory.CreateProfInterface(this.LanguageId);
                // Argument order is organisation, operating unit, then profile.
                poProf = oProf.ProfGetAllByOrgUo(request.OrgId, request.UoId, request.ProfId);

                if (poProf != null)
                {
                    resp.Profs = UsrManagerTranslators.TraslateToListProf(poProf);
                }

                return resp;
            }
            catch
            {
                throw;
            }
            finally
            {
                poProf = null;
            }
        }

        /// <summary>
        /// Lists users for request.ProfId, filtered against the profile of the caller found from
        /// request.UsrId.
        /// </summary>
        private GetUserByProfResponse GetUserByProf(GetUserByProfRequest request)
        {
            ProfileBL oProfileInterface = null;
            List<UserBE> poUsers = null;

            try
            {
                GetUserByProfResponse resp = new GetUserByProfResponse();

                this.LanguageId = base.GetDefaultLanguage(request.UsrId, null, request.LanguageId).LanguageId;

                ProfUsersBL oProfUser = ProfUsersNETFactory.CreateProfUsers(this.LanguageId);
                oProfileInterface = ProfileFactory.Create(this.LanguageId);
                // The caller's profile comes from GetProfileByUserId; request.ProfId is passed as
                // the second argument.
                poUsers = oProfUser.UsrByProf(oProfileInterface.GetProfileByUserId(request.UsrId), request.ProfId);

                resp.Users = UsrManagerTranslators.TraslateToListUser(poUsers);

                return resp;
            }
            catch
            {
                throw;
            }
            finally
            {
                oProfileInterface = null;
                poUsers = null;
            }
        }

        /// <summary>
        /// Adds the user in request.UsrIdUo to an operating unit of an organisation, with the
        /// Activo flag from the request.
        /// </summary>
        private AddUsrToUoResponse UserAddToUoByOrg(AddUsrToUoRequest request)
        {
            try
            {
                AddUsrToUoResponse resp = new AddUsrToUoResponse();

                this.LanguageId = base.GetDefaultLanguage(request.UsrId, null, request.LanguageId).LanguageId;

                UoUsersBL oUoUsers = UoUsersNETFactory.CreateUoUsers(this.LanguageId);
                // Result is set true only after this call returns; exceptions leave the response
                // unreturned.
                oUoUsers.UserAddToUo(request.ProfId, request.OrgId, request.UoId, request.UsrIdUo, request.Activo);

                resp.Result = true;
                return resp;
            }
            catch
            {
                throw;
            }
            finally
            {
            }
        }
        #endregion

        #endregion
    }
}
