// Stands in for the patch server (a static HTTP file server) the PatchManager downloads from: it
// serves files from its folders (the first that holds the path wins), puts the game server's port in
// zone.conf when told to, and lists the Table/*.bytes beside a TableHashData.txt it is asked for
// (name,SHA-256 hex,size per line, the hash GameCore.Utility.GetHashKey computes).
using System;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using LitJson;

namespace GameServer
{
    public class PatchServer
    {
        public TextWriter Log = Console.Out;
        public int GamePort;
        public int Port { get; private set; }
        public string Url { get { return "http://127.0.0.1:" + Port; } }

        private readonly string[] mRoots;
        private HttpListener mListener;

        public PatchServer(params string[] szRoots)
        {
            mRoots = szRoots;
        }

        public void Start(int nPort)
        {
            Port = nPort;
            mListener = new HttpListener();
            mListener.Prefixes.Add(Url + "/");
            mListener.Start();
            Log.WriteLine("[PatchServer] serving " + string.Join(", ", mRoots) + " at " + Url);
            new Thread(Loop) { IsBackground = true, Name = "PatchServer" }.Start();
        }

        public void Stop()
        {
            mListener.Close();
        }

        private void Loop()
        {
            try
            {
                while (true)
                {
                    HttpListenerContext kContext = mListener.GetContext();
                    string szPath = Uri.UnescapeDataString(kContext.Request.Url.AbsolutePath).TrimStart('/');
                    byte[] kBody = szPath.Contains("..") ? null : Read(szPath);
                    kContext.Response.StatusCode = kBody == null ? 404 : 200;
                    Log.WriteLine("[PatchServer] GET /" + szPath + " " + kContext.Response.StatusCode);
                    if (kBody != null)
                        kContext.Response.OutputStream.Write(kBody, 0, kBody.Length);
                    kContext.Response.Close();
                }
            }
            catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException || e is InvalidOperationException)
            {
                // Stop() closed the listener.
            }
        }

        private byte[] Read(string szPath)
        {
            foreach (string szRoot in mRoots)
            {
                string szFile = Path.Combine(szRoot, szPath);
                if (File.Exists(szFile) && szPath == "zone.conf" && GamePort > 0)
                {
                    JsonData kZones = JsonMapper.ToObject(File.ReadAllText(szFile));
                    foreach (JsonData kZone in kZones["zone"])
                        kZone["port"] = GamePort.ToString();
                    return Encoding.UTF8.GetBytes(kZones.ToJson());
                }
                if (File.Exists(szFile))
                    return File.ReadAllBytes(szFile);
                string szTables = Path.Combine(Path.GetDirectoryName(szFile), "Table");
                if (Path.GetFileName(szPath) == "TableHashData.txt" && Directory.Exists(szTables))
                {
                    StringBuilder kList = new StringBuilder();
                    string[] szFiles = Directory.GetFiles(szTables, "*.bytes");
                    Array.Sort(szFiles, StringComparer.Ordinal);
                    foreach (string szTable in szFiles)
                    {
                        byte[] kData = File.ReadAllBytes(szTable);
                        kList.Append(Path.GetFileNameWithoutExtension(szTable) + "," + Convert.ToHexString(SHA256.HashData(kData)).ToLowerInvariant() + "," + kData.Length + "\n");
                    }
                    return Encoding.UTF8.GetBytes(kList.ToString());
                }
            }
            return null;
        }
    }
}
