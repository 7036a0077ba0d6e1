-- The Lua side of the start: once the resources are extracted and the servers chosen, the
-- version check and the update, in the order of StartUpLogic, then the login.
GameManager = {}

-- VersionUpdateMode and ResUpdateMode
local MustUpdate = 2

local function versionManager()
    return LuaFramework.LuaHelper.GetVersionManager()
end

local function failed(step, err)
    print("[GameManager.lua] " .. step .. " failed: " .. tostring(err))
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

function GameManager.UpdateResources()
    local vm = versionManager()
    vm:DownloadResourceConfig(function(ok, err, length)
        if not ok then
            return failed("DownloadConfig", err)
        end
        vm:CheckingResourceFiles(function(ok, size)
            if not ok then
                return failed("CheckingFiles", size)
            end
            if size == 0 then
                vm:SaveResourceConfig()
                return vm:GotoLogin()
            end
            vm:StartDownLoadFiles(function(ok, err, length)
                vm:SaveDownloadFilesProgress()
                if not ok then
                    return failed("DownloadFiles", err)
                end
                vm:SaveResourceConfig()
                vm:GotoLogin()
            end, function(done, total, text) end)
        end, function(index, count, path) end)
    end, function(done, total, text) end)
end

function GameManager.UpdateClient()
    local vm = versionManager()
    vm:DownloadMaxVersionClientConfig(function(ok, err, length)
        if not ok then
            return failed("DownloadConfig", err)
        end
        vm:CheckingMaxVersionClient(function(ok, size)
            if not ok then
                return failed("DownloadApp", size)
            end
            vm:StartDownLoadNewClient(nil, function(ok, err, length)
                if not ok then
                    return failed("DownloadApp", err)
                end
                vm:StartInstallClient(false)
            end, function(done, total, text) end)
        end)
    end, function(done, total, text) end)
end

function GameManager.OnResUpgradeComplete()
    LuaFramework.LuaHelper.GetGameManager():OnStartGame()
end
