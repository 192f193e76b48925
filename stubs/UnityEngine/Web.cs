// Stands in for the Unity engine (UnityEngine.dll): WWW (real HTTP through HttpClient, and file:// reads),
// AsyncOperation, the Android bridge, Social, Network.player and Unity Ads, for a desktop player.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// These are plain fields that nothing in this stub advances, so isDone stays false and
    /// progress 0 unless a caller sets them; in Unity the engine updates them and they are
    /// read-only.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone;
        public float progress;
        public bool allowSceneActivation = true;
        public int priority;
    }

    public sealed class WWW : IDisposable
    {
        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        private readonly Task<byte[]> request;
        private readonly string address;
        private Texture2D tex;

        public WWW(string url)
        {
            address = url;
            request = Fetch(url);
        }

        private static async Task<byte[]> Fetch(string url)
        {
            if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
                return await File.ReadAllBytesAsync(new Uri(url).LocalPath).ConfigureAwait(false);
            using (HttpResponseMessage response = await client.GetAsync(url).ConfigureAwait(false))
            {
                if (!response.IsSuccessStatusCode)
                    throw new HttpRequestException((int)response.StatusCode + " " + response.ReasonPhrase);
                return await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
            }
        }

        public string url { get { return address; } }
        public bool isDone { get { return request.IsCompleted; } }
        /// <summary>
        /// Jumps from 0 straight to 1 on completion; Unity's WWW reports fractional download
        /// progress.
        /// </summary>
        public float progress { get { return request.IsCompleted ? 1f : 0f; } }

        public string error
        {
            get
            {
                if (!request.IsCompleted || request.Status == TaskStatus.RanToCompletion)
                    return null;
                Exception e = request.Exception == null ? null : request.Exception.GetBaseException();
                return e == null ? "Request cancelled" : e.Message;
            }
        }

        public byte[] bytes
        {
            get { return request.IsCompleted && request.Status == TaskStatus.RanToCompletion ? request.Result : new byte[0]; }
        }

        public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }

        public Texture2D texture
        {
            get
            {
                if ((object)tex == null)
                {
                    tex = new Texture2D(2, 2);
                    tex.LoadImage(bytes);
                }
                return tex;
            }
        }

        public void LoadImageIntoTexture(Texture2D texture)
        {
            texture.LoadImage(bytes);
        }

        public void Dispose()
        {
        }
    }

    // The Java side does not exist on a desktop player. A native stand-in may register for a Java class
    // name (RegisterNative); calls on an object or class of that name go to it, and its answer is
    // returned when it has the asked type. Every other call answers the type's default at once.
    public class AndroidJavaObject : IDisposable
    {
        public delegate object NativeHandler(string methodName, object[] args);

        private static readonly Dictionary<string, NativeHandler> sNatives = new Dictionary<string, NativeHandler>();

        private readonly NativeHandler mNative;

        public static void RegisterNative(string className, NativeHandler handler)
        {
            sNatives[className] = handler;
        }

        public AndroidJavaObject(string className, params object[] args)
        {
            sNatives.TryGetValue(className, out mNative);
        }

        private T Invoke<T>(string methodName, object[] args)
        {
            object value = mNative == null ? null : mNative(methodName, args);
            return value is T ? (T)value : default(T);
        }

        public void Call(string methodName, params object[] args) { Invoke<object>(methodName, args); }
        public T Call<T>(string methodName, params object[] args) { return Invoke<T>(methodName, args); }
        public void CallStatic(string methodName, params object[] args) { Invoke<object>(methodName, args); }
        public T CallStatic<T>(string methodName, params object[] args) { return Invoke<T>(methodName, args); }
        public T Get<T>(string fieldName) { return default(T); }
        public T GetStatic<T>(string fieldName) { return default(T); }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    // Game Center / Google Play sign-in: nobody is ever signed in.
    public static class Social
    {
        public sealed class LocalUser
        {
            public bool authenticated { get { return false; } }

            public void Authenticate(Action<bool> callback)
            {
                if (callback != null)
                    callback(false);
            }
        }

        private static readonly LocalUser user = new LocalUser();

        public static LocalUser localUser { get { return user; } }
    }

    public struct NetworkPlayer
    {
        public string ipAddress
        {
            get
            {
                try
                {
                    foreach (IPAddress a in Dns.GetHostAddresses(Dns.GetHostName()))
                        if (a.AddressFamily == AddressFamily.InterNetwork)
                            return a.ToString();
                }
                catch (SocketException)
                {
                }
                return "127.0.0.1";
            }
        }
    }

    public static class Network
    {
        public static NetworkPlayer player { get { return new NetworkPlayer(); } }
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed = 0,
        Skipped = 1,
        Finished = 2
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    // Unity Ads: an ad is always ready, and a shown ad plays to its end (Finished). Only a test's own
    // call to SetShowResult may make it not ready or Show report another result.
    public static class Advertisement
    {
        private static ShowResult result = ShowResult.Finished;
        private static bool ready = true;

        public static bool isInitialized { get; private set; }

        public static void Initialize(string appId, bool testMode)
        {
            isInitialized = true;
        }

        public static bool IsReady(string zoneId)
        {
            return ready;
        }

        public static void Show(string zoneId, ShowOptions options)
        {
            if (options != null && options.resultCallback != null)
                options.resultCallback(result);
        }

        public static void SetShowResult(bool isReady, ShowResult showResult)
        {
            ready = isReady;
            result = showResult;
        }
    }
}
