-- The Lua side of the start: once the resources are extracted and the servers chosen, the
-- version check and the update, in the order of StartUpLogic, then the login.
GameManager = {}

-- VersionUpdateMode and ResUpdateMode
local Normal = -1
local NoMustUpdate = 1
local MustUpdate = 2

local function versionManager()
    return LuaFramework.LuaHelper.GetVersionManager()
end

function GameManager.CheckVersion()
    versionManager():CheckForceUpdate(function(force, data)
        -- A forced update is done by ForceUpdateProcess, which installs the new client and quits.
        if not force then
            -- The current version's client config first: CheckNewVersion compares it with the saved one.
            versionManager():GetServerClientConfig(function(config)
                versionManager():GetServerVersion(GameManager.OnServerVersion)
            end)
        end
    end)
end

function GameManager.OnServerVersion(json)
    local vm = versionManager()
    local mode = vm:CheckNewVersion(json)
    if mode == Normal then
        return -- no version read: CheckNewVersion shows the retry pop-up, which calls CheckVersion again
    end
    if mode == MustUpdate then
        GameManager.UpdateClient()
    elseif mode == NoMustUpdate then
        GameManager.AskUpdateClient()
    else
        GameManager.CheckResources()
    end
end

function GameManager.CheckResources()
    if versionManager().resUpdateMode == MustUpdate then
        GameManager.UpdateResources()
    else
        versionManager():GotoLogin()
    end
end

-- The update screen: its UpgradeScript runs the update's steps and shows their progress.
local function upgradeScript()
    local ui = LuaFramework.LuaHelper.GetUIManager()
    local script = ui:LoadPlane(PanelEnum.UpgradePanel, LayerEnum.InitCanvas):GetComponent("UpgradeScript")
    local download = ui:GetGameObject("UpgradePanel", "Btn_Download"):GetComponent("ZenretecButton")
    UIManager.BindButtonEvent(script, download, function(go) script:StartDownloadFile() end)
    return script
end

function GameManager.UpdateResources()
    upgradeScript():StartUpdateResourceTask()
end

function GameManager.UpdateClient()
    upgradeScript():StartUpdateVersionTask()
end

-- A newer client that need not be installed: the user chooses to update it or to go on.
function GameManager.AskUpdateClient()
    local script = upgradeScript()
    local ui = LuaFramework.LuaHelper.GetUIManager()
    local update = ui:GetGameObject("UpgradePanel", "Btn_Update"):GetComponent("ZenretecButton")
    local later = ui:GetGameObject("UpgradePanel", "Btn_Later"):GetComponent("ZenretecButton")
    UIManager.BindButtonEvent(script, update, function(go) script:StartUpdateVersionTask() end)
    UIManager.BindButtonEvent(script, later, function(go) GameManager.CheckResources() end)
    script:ShowPopAskUpdateVersion()
end

function GameManager.OnResUpgradeComplete()
    LuaFramework.LuaHelper.GetGameManager():OnStartGame()
end
