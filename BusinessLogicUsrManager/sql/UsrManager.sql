-- UsrManager database for MariaDB: tables, stored procedures and the seed a first start needs.
-- Connections run in sql_mode 'MSSQL', so procedures are called as [name]; values are parameters.

CREATE TABLE USR_Message (
    LanguageId VARCHAR(5) NOT NULL,
    MessageKey VARCHAR(100) NOT NULL,
    MessageText VARCHAR(500) NOT NULL,
    PRIMARY KEY (LanguageId, MessageKey)
);

CREATE TABLE USR_Organization (
    OrgId VARCHAR(20) NOT NULL PRIMARY KEY,
    OrgDescription VARCHAR(100) NOT NULL,
    UsrIdParent VARCHAR(50) NULL
);

CREATE TABLE USR_UnidOper (
    UoId VARCHAR(20) NOT NULL PRIMARY KEY,
    OrgId VARCHAR(20) NOT NULL,
    UoDescription VARCHAR(100) NOT NULL
);

CREATE TABLE USR_Profile (
    ProfId VARCHAR(20) NOT NULL PRIMARY KEY,
    ProfDescription VARCHAR(100) NOT NULL
);

-- Rights of a profile: module and function.
CREATE TABLE USR_ProfRight (
    ProfId VARCHAR(20) NOT NULL,
    ModuleId VARCHAR(20) NOT NULL,
    FunctionId VARCHAR(50) NOT NULL,
    PRIMARY KEY (ProfId, ModuleId, FunctionId)
);

-- Profiles offered in an operational unit.
CREATE TABLE USR_UoProfile (
    OrgId VARCHAR(20) NOT NULL,
    UoId VARCHAR(20) NOT NULL,
    ProfId VARCHAR(20) NOT NULL,
    PRIMARY KEY (OrgId, UoId, ProfId)
);

CREATE TABLE USR_User (
    UsrId VARCHAR(50) NOT NULL PRIMARY KEY,
    UsrPwd VARCHAR(100) COLLATE utf8mb4_bin NULL,
    UsrFirstName VARCHAR(100) NULL,
    UsrLastName VARCHAR(100) NULL,
    UsrEMail VARCHAR(200) NULL,
    UsrGender VARCHAR(10) NULL,
    UsrDate DATETIME NOT NULL,
    UsrDateUtc DATETIME NOT NULL,
    UsrDefinition LONGBLOB NULL,
    UsrLastUpdate DATETIME NOT NULL,
    UsrLastUpdateUtc DATETIME NOT NULL,
    UsrPicContentType VARCHAR(100) NULL,
    UsrPicture LONGBLOB NULL,
    UsrValidate VARCHAR(10) NULL,
    LanguageId VARCHAR(5) NOT NULL DEFAULT 'es'
);

-- Membership of a user in an operational unit.
CREATE TABLE USR_UserUo (
    UsrId VARCHAR(50) NOT NULL,
    OrgId VARCHAR(20) NOT NULL,
    UoId VARCHAR(20) NOT NULL,
    Activo TINYINT(1) NOT NULL,
    PRIMARY KEY (UsrId, OrgId, UoId)
);

-- Profiles a user holds in an operational unit; IsDefault marks the login default.
CREATE TABLE USR_UserProfile (
    UsrId VARCHAR(50) NOT NULL,
    OrgId VARCHAR(20) NOT NULL,
    UoId VARCHAR(20) NOT NULL,
    ProfId VARCHAR(20) NOT NULL,
    IsDefault TINYINT(1) NOT NULL DEFAULT 0,
    PRIMARY KEY (UsrId, OrgId, UoId, ProfId)
);

CREATE TABLE USR_UserVertical (
    UsrId VARCHAR(50) NOT NULL,
    VerticalId VARCHAR(50) NOT NULL,
    VerticalName VARCHAR(100) NULL,
    VerticalDescription VARCHAR(200) NULL,
    UserType VARCHAR(50) NULL,
    UserSecondaryProfile VARCHAR(50) NULL,
    PRIMARY KEY (UsrId, VerticalId)
);

CREATE TABLE USR_ProfAddProp (
    ProfId VARCHAR(20) NOT NULL,
    GrpId VARCHAR(50) NOT NULL,
    GrpDescription VARCHAR(200) NULL,
    ItemId VARCHAR(50) NOT NULL,
    ItemDescription VARCHAR(200) NULL,
    ItemValue VARCHAR(2000) NULL,
    PRIMARY KEY (ProfId, GrpId, ItemId)
);

CREATE TABLE USR_UserAddProp (
    UsrId VARCHAR(50) NOT NULL,
    GrpId VARCHAR(50) NOT NULL,
    GrpDescription VARCHAR(200) NULL,
    ItemId VARCHAR(50) NOT NULL,
    ItemDescription VARCHAR(200) NULL,
    ItemValue VARCHAR(2000) NULL,
    PRIMARY KEY (UsrId, GrpId, ItemId)
);

CREATE TABLE USR_Session (
    Token VARCHAR(36) NOT NULL PRIMARY KEY,
    UsrId VARCHAR(50) NOT NULL,
    ToolId VARCHAR(50) NULL,
    RemoteIP VARCHAR(50) NULL,
    LoginDate DATETIME NOT NULL
);

-- An operation with Enabled = 0 is refused.
CREATE TABLE USR_OperationState (
    ServiceName VARCHAR(100) NOT NULL,
    OperationName VARCHAR(100) NOT NULL,
    Enabled TINYINT(1) NOT NULL,
    PRIMARY KEY (ServiceName, OperationName)
);

-- A user as read: every field but the password.
CREATE VIEW USR_UserData AS
    SELECT UsrId, UsrFirstName, UsrLastName, UsrEMail, UsrGender, UsrDate, UsrDateUtc, UsrDefinition, UsrLastUpdate,
        UsrLastUpdateUtc, UsrPicContentType, UsrPicture, UsrValidate
    FROM USR_User;

CREATE TABLE USR_ActivityLog (
    LogId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    RequestType VARCHAR(100) NOT NULL,
    UsrId VARCHAR(50) NULL,
    StartDate DATETIME(3) NOT NULL,
    Duration INT NOT NULL
);

DELIMITER $$

CREATE PROCEDURE USR_MSG_GetByKey(IN pLanguageId VARCHAR(5), IN pMessageKey VARCHAR(100))
BEGIN
    SELECT MessageText FROM USR_Message WHERE LanguageId = pLanguageId AND MessageKey = pMessageKey;
END$$

CREATE PROCEDURE USR_RGT_RgtGetAccessByPrf(IN pProfId VARCHAR(20), IN pModuleId VARCHAR(20), IN pFunctionId VARCHAR(50))
BEGIN
    SELECT ProfId FROM USR_ProfRight
    WHERE ProfId = pProfId AND ModuleId = pModuleId AND FunctionId = pFunctionId;
END$$

CREATE PROCEDURE USR_PRF_GetProfileByUserId(IN pUsrId VARCHAR(50))
BEGIN
    SELECT ProfId FROM USR_UserProfile WHERE UsrId = pUsrId AND IsDefault = 1 LIMIT 1;
END$$

CREATE PROCEDURE USR_SEC_Login(IN pUsrId VARCHAR(50), IN pUsrPwd VARCHAR(100))
BEGIN
    SELECT u.LanguageId, p.OrgId, o.OrgDescription, p.UoId, uo.UoDescription AS OrgUoDescription,
           p.ProfId, pr.ProfDescription
    FROM USR_User u
    LEFT JOIN USR_UserProfile p ON p.UsrId = u.UsrId AND p.IsDefault = 1
    LEFT JOIN USR_Organization o ON o.OrgId = p.OrgId
    LEFT JOIN USR_UnidOper uo ON uo.UoId = p.UoId
    LEFT JOIN USR_Profile pr ON pr.ProfId = p.ProfId
    WHERE u.UsrId = pUsrId AND u.UsrPwd = pUsrPwd;
END$$

CREATE PROCEDURE USR_SEC_SessionAdd(IN pToken VARCHAR(36), IN pUsrId VARCHAR(50), IN pToolId VARCHAR(50), IN pRemoteIP VARCHAR(50))
BEGIN
    INSERT INTO USR_Session (Token, UsrId, ToolId, RemoteIP, LoginDate) VALUES (pToken, pUsrId, pToolId, pRemoteIP, NOW());
END$$

CREATE PROCEDURE USR_SEC_SessionGet(IN pToken VARCHAR(36), IN pUsrId VARCHAR(50))
BEGIN
    SELECT Token FROM USR_Session WHERE Token = pToken AND UsrId = pUsrId;
END$$

CREATE PROCEDURE USR_SRV_OperationStateGet(IN pServiceName VARCHAR(100), IN pOperationName VARCHAR(100))
BEGIN
    SELECT Enabled FROM USR_OperationState WHERE ServiceName = pServiceName AND OperationName = pOperationName;
END$$

CREATE PROCEDURE USR_LOG_ActivityAdd(IN pRequestType VARCHAR(100), IN pUsrId VARCHAR(50), IN pStartDate DATETIME(3), IN pDuration INT)
BEGIN
    INSERT INTO USR_ActivityLog (RequestType, UsrId, StartDate, Duration) VALUES (pRequestType, pUsrId, pStartDate, pDuration);
END$$

CREATE PROCEDURE USR_US_LanguageGetByUser(IN pUsrId VARCHAR(50))
BEGIN
    SELECT LanguageId FROM USR_User WHERE UsrId = pUsrId;
END$$

CREATE PROCEDURE USR_ORG_GetAll()
BEGIN
    SELECT OrgId, OrgDescription, UsrIdParent FROM USR_Organization ORDER BY OrgId;
END$$

CREATE PROCEDURE USR_ORG_GetByUser(IN pUsrId VARCHAR(50))
BEGIN
    SELECT o.OrgId, o.OrgDescription, o.UsrIdParent FROM USR_Organization o
    WHERE o.OrgId IN (SELECT m.OrgId FROM USR_UserUo m WHERE m.UsrId = pUsrId)
    ORDER BY o.OrgId;
END$$

CREATE PROCEDURE USR_UO_GetAll()
BEGIN
    SELECT u.UoId, u.UoDescription, o.OrgDescription AS OrgUoDescription
    FROM USR_UnidOper u JOIN USR_Organization o ON o.OrgId = u.OrgId
    ORDER BY u.UoId;
END$$

CREATE PROCEDURE USR_UO_GetAllByOrg(IN pOrgId VARCHAR(20))
BEGIN
    SELECT u.UoId, u.UoDescription, o.OrgDescription AS OrgUoDescription
    FROM USR_UnidOper u JOIN USR_Organization o ON o.OrgId = u.OrgId
    WHERE u.OrgId = pOrgId
    ORDER BY u.UoId;
END$$

CREATE PROCEDURE USR_PRF_GetAllByOrgUo(IN pOrgId VARCHAR(20), IN pUoId VARCHAR(20))
BEGIN
    SELECT p.ProfId, p.ProfDescription
    FROM USR_UoProfile x JOIN USR_Profile p ON p.ProfId = x.ProfId
    WHERE x.OrgId = pOrgId AND x.UoId = pUoId
    ORDER BY p.ProfId;
END$$

CREATE PROCEDURE USR_PRF_AddPropsSetByProf(IN pProfId VARCHAR(20), IN pGrpId VARCHAR(50), IN pGrpDescription VARCHAR(200),
    IN pItemId VARCHAR(50), IN pItemDescription VARCHAR(200), IN pItemValue VARCHAR(2000))
BEGIN
    REPLACE INTO USR_ProfAddProp (ProfId, GrpId, GrpDescription, ItemId, ItemDescription, ItemValue)
    VALUES (pProfId, pGrpId, pGrpDescription, pItemId, pItemDescription, pItemValue);
END$$

CREATE PROCEDURE USR_US_AddPropsSetByUser(IN pUsrId VARCHAR(50), IN pGrpId VARCHAR(50), IN pGrpDescription VARCHAR(200),
    IN pItemId VARCHAR(50), IN pItemDescription VARCHAR(200), IN pItemValue VARCHAR(2000))
BEGIN
    REPLACE INTO USR_UserAddProp (UsrId, GrpId, GrpDescription, ItemId, ItemDescription, ItemValue)
    VALUES (pUsrId, pGrpId, pGrpDescription, pItemId, pItemDescription, pItemValue);
END$$

CREATE PROCEDURE USR_US_AddPropsGetByUser(IN pUsrId VARCHAR(50), IN pGroupId VARCHAR(50), IN pItemId VARCHAR(50))
BEGIN
    SELECT ItemValue FROM USR_UserAddProp WHERE UsrId = pUsrId AND GrpId = pGroupId AND ItemId = pItemId;
END$$

CREATE PROCEDURE USR_PRF_UserAdd(IN pUsrId VARCHAR(50), IN pOrgId VARCHAR(20), IN pUoId VARCHAR(20), IN pProfId VARCHAR(20))
BEGIN
    INSERT IGNORE INTO USR_UserProfile (UsrId, OrgId, UoId, ProfId) VALUES (pUsrId, pOrgId, pUoId, pProfId);
END$$

CREATE PROCEDURE USR_PRF_UserDelete(IN pUsrId VARCHAR(50), IN pProfId VARCHAR(20))
BEGIN
    DELETE FROM USR_UserProfile WHERE UsrId = pUsrId AND ProfId = pProfId;
END$$

CREATE PROCEDURE USR_PRF_UsrByProf(IN pProfId VARCHAR(20))
BEGIN
    SELECT u.UsrId, u.UsrFirstName, u.UsrLastName, u.UsrEMail, u.UsrGender, u.UsrValidate
    FROM USR_User u
    WHERE u.UsrId IN (SELECT p.UsrId FROM USR_UserProfile p WHERE p.ProfId = pProfId)
    ORDER BY u.UsrId;
END$$

CREATE PROCEDURE USR_VRT_UserAdd(IN pUsrId VARCHAR(50), IN pVerticalId VARCHAR(50), IN pVerticalName VARCHAR(100),
    IN pVerticalDescription VARCHAR(200), IN pUserType VARCHAR(50), IN pUserSecondaryProfile VARCHAR(50))
BEGIN
    REPLACE INTO USR_UserVertical (UsrId, VerticalId, VerticalName, VerticalDescription, UserType, UserSecondaryProfile)
    VALUES (pUsrId, pVerticalId, pVerticalName, pVerticalDescription, pUserType, pUserSecondaryProfile);
END$$

CREATE PROCEDURE USR_VRT_UserDelete(IN pUsrId VARCHAR(50), IN pVerticalId VARCHAR(50))
BEGIN
    DELETE FROM USR_UserVertical WHERE UsrId = pUsrId AND VerticalId = pVerticalId;
END$$

CREATE PROCEDURE USR_UO_UserGet(IN pOrgId VARCHAR(20), IN pUoId VARCHAR(20), IN pUsrId VARCHAR(50))
BEGIN
    SELECT UsrId, Activo FROM USR_UserUo WHERE OrgId = pOrgId AND UoId = pUoId AND UsrId = pUsrId;
END$$

CREATE PROCEDURE USR_UO_UserAdd(IN pOrgId VARCHAR(20), IN pUoId VARCHAR(20), IN pUsrId VARCHAR(50), IN pActivo TINYINT(1))
BEGIN
    INSERT INTO USR_UserUo (UsrId, OrgId, UoId, Activo) VALUES (pUsrId, pOrgId, pUoId, pActivo);
END$$

CREATE PROCEDURE USR_UO_UserUpdate(IN pOrgId VARCHAR(20), IN pUoId VARCHAR(20), IN pUsrId VARCHAR(50), IN pActivo TINYINT(1))
BEGIN
    UPDATE USR_UserUo SET Activo = pActivo WHERE OrgId = pOrgId AND UoId = pUoId AND UsrId = pUsrId;
END$$

CREATE PROCEDURE USR_US_Add(IN pUsrId VARCHAR(50), IN pUsrPwd VARCHAR(100), IN pUsrFirstName VARCHAR(100),
    IN pUsrLastName VARCHAR(100), IN pUsrEMail VARCHAR(200), IN pUsrGender VARCHAR(10), IN pUsrDefinition LONGBLOB,
    IN pUsrPicContentType VARCHAR(100), IN pUsrPicture LONGBLOB)
BEGIN
    INSERT INTO USR_User (UsrId, UsrPwd, UsrFirstName, UsrLastName, UsrEMail, UsrGender, UsrDate, UsrDateUtc,
        UsrDefinition, UsrLastUpdate, UsrLastUpdateUtc, UsrPicContentType, UsrPicture)
    VALUES (pUsrId, pUsrPwd, pUsrFirstName, pUsrLastName, pUsrEMail, pUsrGender, NOW(), UTC_TIMESTAMP(),
        pUsrDefinition, NOW(), UTC_TIMESTAMP(), pUsrPicContentType, pUsrPicture);
END$$

-- A null password keeps the stored one, since USR_UserData never returns it.
CREATE PROCEDURE USR_US_Update(IN pUsrId VARCHAR(50), IN pUsrPwd VARCHAR(100), IN pUsrFirstName VARCHAR(100),
    IN pUsrLastName VARCHAR(100), IN pUsrEMail VARCHAR(200), IN pUsrGender VARCHAR(10), IN pUsrDefinition LONGBLOB,
    IN pUsrPicContentType VARCHAR(100), IN pUsrPicture LONGBLOB)
BEGIN
    UPDATE USR_User SET UsrPwd = COALESCE(pUsrPwd, UsrPwd), UsrFirstName = pUsrFirstName, UsrLastName = pUsrLastName,
        UsrEMail = pUsrEMail, UsrGender = pUsrGender, UsrDefinition = pUsrDefinition, UsrLastUpdate = NOW(),
        UsrLastUpdateUtc = UTC_TIMESTAMP(), UsrPicContentType = pUsrPicContentType, UsrPicture = pUsrPicture
    WHERE UsrId = pUsrId;
END$$

CREATE PROCEDURE USR_US_Delete(IN pUsrId VARCHAR(50))
BEGIN
    DELETE FROM USR_UserUo WHERE UsrId = pUsrId;
    DELETE FROM USR_UserProfile WHERE UsrId = pUsrId;
    DELETE FROM USR_UserVertical WHERE UsrId = pUsrId;
    DELETE FROM USR_UserAddProp WHERE UsrId = pUsrId;
    DELETE FROM USR_Session WHERE UsrId = pUsrId;
    DELETE FROM USR_User WHERE UsrId = pUsrId;
END$$

CREATE PROCEDURE USR_US_SetLoginDefault(IN pOrgId VARCHAR(20), IN pUoId VARCHAR(20), IN pProfId VARCHAR(20), IN pUsrId VARCHAR(50))
BEGIN
    UPDATE USR_UserProfile SET IsDefault = 0 WHERE UsrId = pUsrId;
    INSERT INTO USR_UserProfile (UsrId, OrgId, UoId, ProfId, IsDefault) VALUES (pUsrId, pOrgId, pUoId, pProfId, 1)
    ON DUPLICATE KEY UPDATE IsDefault = 1;
END$$

CREATE PROCEDURE USR_US_GetAll()
BEGIN
    SELECT * FROM USR_UserData ORDER BY UsrId;
END$$

CREATE PROCEDURE USR_US_GetByOrgUser(IN pUsrId VARCHAR(50))
BEGIN
    SELECT * FROM USR_UserData
    WHERE UsrId IN (SELECT m.UsrId FROM USR_UserUo m
                    WHERE m.OrgId IN (SELECT c.OrgId FROM USR_UserUo c WHERE c.UsrId = pUsrId))
    ORDER BY UsrId;
END$$

CREATE PROCEDURE USR_US_GetByUser(IN pUsrId VARCHAR(50))
BEGIN
    SELECT * FROM USR_UserData WHERE UsrId = pUsrId;
END$$

CREATE PROCEDURE USR_US_GetOrgUoProfByUser(IN pUsrId VARCHAR(50))
BEGIN
    SELECT p.OrgId, o.OrgDescription, p.UoId, u.UoDescription, p.ProfId, pr.ProfDescription, p.IsDefault
    FROM USR_UserProfile p
    JOIN USR_Organization o ON o.OrgId = p.OrgId
    JOIN USR_UnidOper u ON u.UoId = p.UoId
    JOIN USR_Profile pr ON pr.ProfId = p.ProfId
    WHERE p.UsrId = pUsrId
    ORDER BY p.OrgId, p.UoId, p.ProfId;
END$$

DELIMITER ;

-- Seed.
INSERT INTO USR_Message (LanguageId, MessageKey, MessageText) VALUES
    ('es', 'PermissionDenied_ExecuteFunction', 'Permiso denegado para ejecutar la función.'),
    ('en', 'PermissionDenied_ExecuteFunction', 'Permission denied to execute the function.'),
    ('es', 'InvalidOrganization', 'La organización del usuario no es válida.'),
    ('en', 'InvalidOrganization', 'The user''s organization is not valid.'),
    ('es', 'InvalidLogin', 'Usuario o contraseña incorrectos.'),
    ('en', 'InvalidLogin', 'Wrong user or password.'),
    ('es', 'InvalidSession', 'La sesión no es válida.'),
    ('en', 'InvalidSession', 'The session is not valid.'),
    ('es', 'OperationDisabled', 'La operación {0} está deshabilitada.'),
    ('en', 'OperationDisabled', 'The operation {0} is disabled.');

INSERT INTO USR_Organization (OrgId, OrgDescription) VALUES
    ('ORG1', 'Organización Uno'),
    ('ORG2', 'Organización Dos');

INSERT INTO USR_UnidOper (UoId, OrgId, UoDescription) VALUES
    ('UO11', 'ORG1', 'Unidad Uno de la Organización Uno'),
    ('UO12', 'ORG1', 'Unidad Dos de la Organización Uno'),
    ('UO21', 'ORG2', 'Unidad Uno de la Organización Dos'),
    ('UO22', 'ORG2', 'Unidad Dos de la Organización Dos');

INSERT INTO USR_Profile (ProfId, ProfDescription) VALUES
    ('SUPERADMIN', 'Superadministrador'),
    ('ADMIN', 'Administrador'),
    ('USER', 'Usuario');

INSERT INTO USR_ProfRight (ProfId, ModuleId, FunctionId) VALUES
    ('SUPERADMIN', 'USR', 'Login'),
    ('ADMIN', 'USR', 'Login');

INSERT INTO USR_UoProfile (OrgId, UoId, ProfId)
    SELECT u.OrgId, u.UoId, p.ProfId FROM USR_UnidOper u, USR_Profile p
    WHERE p.ProfId <> 'SUPERADMIN' OR u.UoId = 'UO11';

INSERT INTO USR_User (UsrId, UsrPwd, UsrFirstName, UsrLastName, UsrDate, UsrDateUtc, UsrLastUpdate, UsrLastUpdateUtc)
    VALUES ('admin', 'Admin.2026', 'Super', 'Admin', NOW(), UTC_TIMESTAMP(), NOW(), UTC_TIMESTAMP());
INSERT INTO USR_UserUo (UsrId, OrgId, UoId, Activo) VALUES ('admin', 'ORG1', 'UO11', 1);
INSERT INTO USR_UserProfile (UsrId, OrgId, UoId, ProfId, IsDefault) VALUES ('admin', 'ORG1', 'UO11', 'SUPERADMIN', 1);

INSERT INTO USR_OperationState (ServiceName, OperationName, Enabled)
    SELECT 'JalrevikCoreServices.UsrManager', o.OperationName, 1 FROM (
        SELECT 'Login' AS OperationName UNION ALL SELECT 'UsrAdd' UNION ALL SELECT 'UsrDelete'
        UNION ALL SELECT 'UsrUpdateProperties' UNION ALL SELECT 'UsrSetLoginDefault' UNION ALL SELECT 'GetUsrs'
        UNION ALL SELECT 'GetOneUser' UNION ALL SELECT 'GetOrgUoProfByUser' UNION ALL SELECT 'UsersAddToProfileVertical'
        UNION ALL SELECT 'AddPropsSetByProf' UNION ALL SELECT 'AddPropsSetByUser' UNION ALL SELECT 'AddPropsGetByUser'
        UNION ALL SELECT 'GetOrgs' UNION ALL SELECT 'GetUos' UNION ALL SELECT 'GetUosByOrg'
        UNION ALL SELECT 'GetProfsByOrgUo' UNION ALL SELECT 'UserAddToUoByOrg') o;
