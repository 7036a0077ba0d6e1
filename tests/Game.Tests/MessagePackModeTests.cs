/*
 * Runs a SocketManager in MessagePack mode inside an AppDomain of its own. It checks that a login
 * message survives serialization, AES encryption and the manager's receive path to its registered
 * callback. Program derives from MarshalByRefObject, so the test calls Run through a proxy and
 * gets back only a string. That string joins the read-back command, the read-back id, the id the
 * callback saw and the first serialized byte in hex.
 */
using System;
using System.Reflection;
using SocktProtocol.User;
using UnityEngine;
using Xunit;

/// <summary>
/// SocketManager in MessagePack mode. MessagePack's resolvers can be registered once a process
/// only, so the program runs in an AppDomain of its own.
/// </summary>
public class MessagePackModeTests
{
    public class Program : MarshalByRefObject
    {
        public string Run(string persistent)
        {
            Player.Configure(null, persistent);
            var go = new GameObject("Socket");
            // The object stays inactive while MsgType is set, so the manager's start-up sees
            // MessagePack once it is activated.
            go.SetActive(false);
            var manager = go.AddComponent<SocketManager>();
            manager.MsgType = SerialType.MessagePack;
            go.SetActive(true);
            ThreadManager.Instance.name = "ThreadManager";

            byte[] sent = MsgObject.WriteObject(new Login { cmd = SocketConnection.LOGIN_MESSAGE, id = 9 });
            // A round trip through MsgObject alone, without the socket.
            var readBack = new MsgObject(sent, true).ReadObject<Login>();

            int id = -1;
            manager.RegisterMsgCallBack<Login>(SocketConnection.LOGIN_MESSAGE, msg => { id = msg.ReadObject<Login>(true).id; return true; });
            byte[] encrypted;
            using (var aes = System.Security.Cryptography.Aes.Create())
            {
                // Encrypted with EncryptUtils' key and IV, in the form OnReceiveMsg is handed.
                encrypted = aes.CreateEncryptor(EncryptUtils.KEY, EncryptUtils.IV).TransformFinalBlock(sent, 0, sent.Length);
            }
            typeof(SocketManager).GetMethod("OnReceiveMsg", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(manager, new object[] { encrypted });
            var clock = System.Diagnostics.Stopwatch.StartNew();
            // Frames run until the callback sets id or five seconds pass.
            while (id == -1 && clock.Elapsed.TotalSeconds < 5)
            {
                Player.Run(1, 10);
            }
            PlayerLoop.Reset();
            return readBack.cmd + " " + readBack.id + " " + id + " " + sent[0].ToString("x2");
        }
    }

    [Fact]
    public void EncryptedMessagePackMessageReachesItsCallback()
    {
        var domain = AppDomain.CreateDomain("MessagePack", null, AppDomain.CurrentDomain.SetupInformation);
        // A fresh temporary folder for each run, removed in the finally block.
        string persistent = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-msgpack-" + Guid.NewGuid().ToString("N"));
        try
        {
            var program = (Program)domain.CreateInstanceAndUnwrap(typeof(Program).Assembly.FullName, typeof(Program).FullName);
            Assert.Equal("User.login 9 9 85", program.Run(persistent));
        }
        finally
        {
            // The domain is unloaded and the folder removed even when the assertion fails.
            AppDomain.Unload(domain);
            if (System.IO.Directory.Exists(persistent))
            {
                System.IO.Directory.Delete(persistent, true);
            }
        }
    }
}
