/*
 * Stores a device-local list of known users and their records through LocalData. Each record is
 * keyed "USER_" + login name, and "currentuser" holds the active login name. SetCurrentUser
 * creates a per-user folder under persistentDataPath, records the name and lists the user unless
 * in guest mode. The USER overload also saves the record.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// User
/// </summary>
public class UserManager
{
    public static USER current;

    #region UserList

    public static void AddUser(string _userkey)
    {
        var names = GetUserKeyList();
        if (!names.Contains(_userkey))
        {
            names.Add(_userkey);
        }
        // One key is added per call, so a list of five grows to six and the loop removes index 0,
        // the oldest entry.
        if(names.Count > 5)
        {
            for(int i = 0;i< names.Count - 5;i++)
            {
                names.RemoveAt(i);
            }
        }
        LocalData.Save("UserList", names);
    }

    /// <summary>
    /// Returns bare names with the "USER_" prefix stripped; GetUser, DeleteUser and ForgetPassword
    /// add the prefix back.
    /// </summary>
    public static List<string> GetUserList()
    {
        var temp_names = GetUserKeyList();
        for(int i = 0;i<temp_names.Count;i++)
        {
            temp_names[i] = temp_names[i].Replace("USER_", "");
        }
        return temp_names;
    }
    public static List<string> GetUserKeyList()
    {
        return LocalData.Read("UserList", new List<string>());
    }

    #endregion

    public static void DeleteUser(string _name)
    {
        // The current-user marker is cleared only when it names the deleted user.
        if(_name == LocalData.ReadString("currentuser", ""))
        {
            LocalData.DeleteData("currentuser");
        }
        LocalData.DeleteData("USER_" + _name);
        var names = GetUserKeyList();
        names.Remove("USER_" + _name);
        LocalData.Save("UserList", names);
    }

    public static void SetCurrentUser(string _name)
    {
        if (_name == "" || _name == null)
        {
            return;
        }
        var userPath = Path.Combine(Application.persistentDataPath, _name);
        if (!Directory.Exists(userPath))
        {
            Directory.CreateDirectory(userPath);
        }
        LocalData.SaveString("currentuser", _name);
        // Reads the static current, so it must be assigned before this call. Guest users get a
        // folder and become current but are not listed.
        if (!current.isGuestMode)
        AddUser("USER_" + _name);
    }

    public static void SetCurrentUser(USER user)
    {
        if(user == null)
        {
            return;
        }
        SetCurrentUser(user.Login_Name);
        LocalData.Save("USER_" + user.Login_Name, user);
    }
    public static USER GetCurrentUser()
    {
        
        // With no current user this looks up the key "USER_" and returns null if nothing is stored
        // there.
        return GetUser(LocalData.ReadString("currentuser", ""));
    }

    public static USER GetUser(string _name)
    {
        return LocalData.Read("USER_" + _name, (USER)null);
    }

    public static void ForgetAllPassword()
    {
        var names = GetUserList();
        for (int i = 0; i < names.Count; i++)
        {
            ForgetPassword(names[i]);
        }
    }
    public static void ForgetPassword(string _name)
    {
        // The record must exist. Only the password is blanked and the rest is saved back
        // unchanged.
        var user = LocalData.Read("USER_" + _name, (USER)null);

        user.password = "";
        LocalData.Save("USER_" + _name, user);
    }
    public static void SaveUser(USER user)
    {
        LocalData.Save("USER_" + user.Login_Name, user);
    }
}
