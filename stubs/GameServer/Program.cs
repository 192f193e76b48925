// Stands in for the game's servers when run alone: the game server on 127.0.0.1:<port> and, with
// --patch-port, the patch server over the given folders.
// usage: GameServer [--port 7606] [--data account.json] [--key KEY] [--patch-port 5555 [--patch-dir DIR]...]
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using ReaL;

namespace GameServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int nPort = 7606, nPatchPort = 0;
            string szData = Path.Combine(AppContext.BaseDirectory, "account.json");
            List<string> kPatchDirs = new List<string>();
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--port")
                    nPort = int.Parse(args[i + 1]);
                else if (args[i] == "--data")
                    szData = args[i + 1];
                else if (args[i] == "--key")
                    Packet.SetEncrypt(Packet.EncryptType.Encrypt_JW_v100, args[i + 1]);
                else if (args[i] == "--patch-port")
                    nPatchPort = int.Parse(args[i + 1]);
                else if (args[i] == "--patch-dir")
                    kPatchDirs.Add(Path.GetFullPath(args[i + 1]));
            }
            if (kPatchDirs.Count == 0)
                kPatchDirs.Add(Path.Combine(AppContext.BaseDirectory, "PatchServer"));

            GameServer kServer = new GameServer(szData);
            kServer.Start(nPort);
            if (nPatchPort > 0)
            {
                PatchServer kPatch = new PatchServer(kPatchDirs.ToArray()) { GamePort = kServer.Port };
                kPatch.Start(nPatchPort);
                kServer.Put("$patch", kPatch.Url);
            }
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
