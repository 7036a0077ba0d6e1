-- The Lua side of the start: once the resources are extracted and the servers chosen, the
-- version check and the update, in the order of StartUpLogic, then the login.
GameManager = {}

-- VersionUpdateMode and ResUpdateMode
local MustUpdate = 2

local function versionManager()
    return LuaFramework.LuaHelper.GetVersionManager()
end

function GameManager.CheckVersion()
    versionManager():CheckForceUpdate(function(force, data)
        -- A forced update is done by ForceUpdateProcess, which installs the new client and quits.
        if not force then
            versionManager():GetServerVersion(GameManager.OnServerVersion)
        end
    end)
end

function GameManager.OnServerVersion(json)
    local vm = versionManager()
    local mode = vm:CheckNewVersion(json)
    if vm.serverVersion.IsNull then
        return -- CheckNewVersion shows the retry pop-up, which calls CheckVersion again
    end
    if mode == MustUpdate then
        GameManager.UpdateClient()
    elseif vm.resUpdateMode == MustUpdate then
        GameManager.UpdateResources()
    else
        vm:GotoLogin()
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

function GameManager.OnResUpgradeComplete()
    LuaFramework.LuaHelper.GetGameManager():OnStartGame()
end
