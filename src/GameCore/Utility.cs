/*
 * Gathers general helpers for the game: AES byte encryption, IP address mapping, text filtering,
 * XML value reads, file hashing, number and time formatting, random numbers, animation, layer and
 * alpha changes, and procedural quad meshes for number sprites. Most methods stand alone. Shared
 * static state exists in three places. The random pair (SetRandomSeed, or its lazy 1024 seed,
 * before RandomRange) is one. The elapsed-time pair (BeginCheckElapsedTime, then
 * EndCheckElapsedTime) is another. The mesh builders fill vertex, UV and index buffers through
 * CreateSequencePlane before assigning them to a new Mesh. InvokeIntervalRepeating fires a
 * delegate once accumulated frame time passes an interval.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Security.Cryptography;
using System.IO;
using System.Text;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using System.Net.NetworkInformation;
using System.Xml;

namespace GameCore
{
    public static class Utility
    {
        private const string CONVERT_APPEND_MINUS = "-{0:#,###}";
        private const string CONVERT_APPEND_PLUS = "+{0:#,###}";
        private const string CONVERT_APPEND = "{0:#,###}";
        private const string APPEND_ZERO = "0";
        public static DateTime TimeToCheck;

        public readonly static int CL = 13;
        public readonly static int LF = 10;
        public readonly static int TAB = 9;

        #region AES 256
        /// <summary>
        /// Encrypts with AES in CBC mode and PKCS7 padding, so the output is the input rounded up
        /// to the next 16-byte multiple, with a full block added when already aligned: 20 bytes
        /// become 32, 16 become 32.
        /// </summary>
        public static byte[] AESEncrypt256(byte[] input, string szKey)
        {
            RijndaelManaged aes = new RijndaelManaged();
            aes.KeySize = 256;
            aes.BlockSize = 128;
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            // The key is the UTF-8 bytes of szKey, so it must encode to 16, 24 or 32 bytes or the
            // Key setter throws; 32 ASCII characters give the 256-bit size.
            aes.Key = System.Text.Encoding.UTF8.GetBytes(szKey);
            // AESDecrypt256 builds the same fixed 16-byte IV, which is why the pair works without
            // passing an IV along.
            aes.IV = new byte[16];

            ICryptoTransform encrypt = aes.CreateEncryptor(aes.Key, aes.IV);


            byte[] encrypted = null;
            using (MemoryStream mStream = new MemoryStream())
            {
                using (CryptoStream ctStream = new CryptoStream(mStream, encrypt, CryptoStreamMode.Write))
                {
                    // Disposing the CryptoStream writes the final padded block into mStream, so
                    // ToArray must follow the inner using block.
                    ctStream.Write(input, 0, input.Length);
                }

                encrypted = mStream.ToArray();
            }

            return encrypted;
        }
        /// <summary>
        /// Prefixes the dotted IPv4 text with ::ffff: and parses it, so a.b.c.d becomes
        /// ::ffff:a.b.c.d; any non-IPv4 address throws ArgumentException.
        /// </summary>
        public static IPAddress MapToIPv6(IPAddress addr)
        {
            if (addr.AddressFamily != System.Net.Sockets.AddressFamily.InterNetwork)
            {
                throw new ArgumentException("Must pass an IPv4 address to MapToIPv6");
            }

            string szAddress = addr.ToString();
            return IPAddress.Parse("::ffff:" + szAddress);
        }
        /// <summary>
        /// True only when addr is IPv6, its text starts with one of three spellings of the mapped
        /// prefix, and the text after the last colon parses as IPv4; a parse exception gives false.
        /// </summary>
        public static bool IsIPv6MappedToIPv6(IPAddress addr)
        {
            bool bIsIPV6 = addr.AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6;

			bool bDualIP;
			try {
				bDualIP = (addr.ToString().StartsWith("0000:0000:0000:0000:0000:ffff:") ||
                    addr.ToString().StartsWith("0:0:0:0:0:ffff:") ||
                    addr.ToString().StartsWith("::ffff:")) &&
                    IPAddress.Parse(addr.ToString().Substring(addr.ToString().LastIndexOf(":")+1)).AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork;
			} catch {
				return false;
			}

            return bIsIPV6 && bDualIP;
        }
        /// <summary>
        /// Inverse of AESEncrypt256 with the same key, mode, padding and IV; input that is not
        /// whole 16-byte blocks, or has padding invalid for this key, throws when the CryptoStream
        /// is disposed.
        /// </summary>
        public static byte[] AESDecrypt256(byte[] input, string szKey)
        {
			RijndaelManaged aes = new RijndaelManaged();
			aes.KeySize = 256;
			aes.BlockSize = 128;
			aes.Mode = CipherMode.CBC;
			aes.Padding = PaddingMode.PKCS7;
			aes.Key = System.Text.Encoding.UTF8.GetBytes(szKey);
			aes.IV = new byte[16];

			ICryptoTransform decrypt = aes.CreateDecryptor();

			byte[] encrypted = null;
			using (MemoryStream mStream = new MemoryStream())
			{
				using (CryptoStream ctStream = new CryptoStream(mStream, decrypt, CryptoStreamMode.Write))
				{
					ctStream.Write(input, 0, input.Length);
				}

				encrypted = mStream.ToArray();
			}

			return encrypted;
        }
        #endregion

		/// <summary>
		/// Percent-encodes every UTF-8 byte as uppercase hex, ASCII included: é (bytes C3 A9)
		/// becomes %C3%A9 and A becomes %41.
		/// </summary>
		private static string UnicodeToUTF8(string strFrom)
		{
			System.Text.Encoding encoding = Encoding.UTF8;
			byte[] data = encoding.GetBytes(strFrom);
			string encodeString = String.Empty;
			
			foreach (var d in data)
			{
				encodeString += "%" + string.Format("{0:X}", d);
			}

			return encodeString;
		}
        
		/// <summary>
		/// Returns true at the first interface that is up, after skipping loopback and any
		/// interface whose name or description contains virtual in any case.
		/// </summary>
		public static bool NetworkIsAvailable()
        {
            NetworkInterface[] netWorkInterfaces = NetworkInterface.GetAllNetworkInterfaces();
            foreach (NetworkInterface ni in netWorkInterfaces)
            {
                if (ni.NetworkInterfaceType == NetworkInterfaceType.Loopback) continue;

                if ((ni.Name.ToLower().Contains("virtual")) || (ni.Description.ToLower().Contains("virtual"))) continue;

                if (ni.OperationalStatus == OperationalStatus.Up)
                {
                    return true;

                }

            }
            return false;
        }
		/// <summary>
		/// Returns str unchanged when the filter removes nothing, and an empty string when it
		/// removes anything, so abc followed by an emoji yields an empty string, not abc.
		/// </summary>
		public static string CheckDeleteEmojis(string str)
		{
			string temp = EraseEmojis(str);

			if (temp.CompareTo(str) != 0) {
				return String.Empty;
			} else {
				return str;
			}
		}
		/// <summary>
		/// Reads a surrogate pair as one code point and skips its low half. Code points above the
		/// BMP exceed every accepted range, and a lone surrogate (55296–57343) does too, so both
		/// are always dropped.
		/// </summary>
		public static string GetOnlyHanOrAlphabet(string str)
		{
			StringBuilder msg = new StringBuilder(str.Length);


			for (int i = 0; i < str.Length; i++) {

				if (Char.IsSurrogatePair(str, i)) {
					int uc = Char.ConvertToUtf32(str, i);
					i++;
					
					if (isValidateCharacter(uc) == true) {
						msg.Append(Char.ConvertFromUtf32(uc));
					}

				} else if (isValidateCharacter(str[i]) == true) {
					msg.Append(str[i]);
				}

			}

			return msg.ToString();
		}
        
		public static string EraseEmojis(string str)
		{
			return GetOnlyHanOrAlphabet(str);
		}
        
        private static List<int> _charactorUnvalidateDataList = new List<int>();
        /// <summary>
        /// Accepts a code point inside any of these fixed inclusive ranges; the checks are
        /// independent, so their order does not affect the result.
        /// </summary>
        private static bool isValidateCharacter(int charNum)
        {
            if (charNum >= 0 && charNum <= 127) return true; //ASCII Code
            if (charNum >= 12592 && charNum <= 12687) return true; //한글
            if (charNum >= 44032 && charNum <= 55215) return true; //한글
            if (charNum >= 8080 && charNum <= 8095) return true;
            if (charNum >= 4352 && charNum <= 4607) return true; //한글
            if (charNum >= 12032 && charNum <= 12255) return true;
            if (charNum >= 63744 && charNum <= 63777) return true;
            if (charNum >= 12544 && charNum <= 12591) return true;
            if (charNum >= 19968 && charNum <= 40917) return true;
            
            // 일본어 CJK 가타카나 + 히라가나 
            if (charNum >= 12448 && charNum <= 12543) return true;  // 가타카나
            if (charNum >= 12352 && charNum <= 12432) return true;  // 히라카나
            return false;
        }

        public class CharactorValidateRangeData
        {
            public int min, max;
            public CharactorValidateRangeData(int min, int max)
            {
                this.min = min;
                this.max = max;
            }
        }
        private static List<CharactorValidateRangeData> _charactorValidateRangeDataList = new List<CharactorValidateRangeData>();
        
        /// <summary>
        /// Returns the member name from a lambda such as () =&gt; player.Health, giving Health; a
        /// body that is not a MemberExpression, such as a method call, makes the cast throw
        /// InvalidCastException.
        /// </summary>
        public static string GetMemberName<T>(Expression<Func<T>> memberExpression)
        {
            MemberExpression expressionBody = (MemberExpression)memberExpression.Body;
            return expressionBody.Member.Name;
	    }

        /// <summary>
        /// Passing true includes kObject itself and inactive descendants, so the whole hierarchy
        /// gets iLayer.
        /// </summary>
        public static void ChangeLayerRecursively(ref GameObject kObject, int iLayer)
        {
            Transform[] kTrans = kObject.GetComponentsInChildren<Transform>(true);
            foreach (Transform trans in kTrans)
            {
                trans.gameObject.layer = iLayer;
            }
        }

        public static void SetLayer(GameObject go, int layer, bool includeInactive)
        {
            // The root is set explicitly because an inactive root with includeInactive false
            // returns no components and would keep its old layer.
            go.layer = layer;

            foreach (Transform t  in go.GetComponentsInChildren<Transform>(includeInactive))
            {
                if (t != null)
                    t.gameObject.layer = layer;
            }
              
        }
        public static string TrimSpecialChar(string szBuf)
        {
            // Keeps only letters of category Ll, Lu, Lt or Lo, decimal digits and connector
            // punctuation, so a b-c_1! becomes abc_1; spaces, modifier letters and combining marks
            // go.
            string szTemp = System.Text.RegularExpressions.Regex.Replace(szBuf, @"[^\p{Ll}\p{Lu}\p{Lt}\p{Lo}\p{Nd}\p{Pc}]", "");

            return szTemp;
        }

        /// <summary>
        /// Reads the first child matching the XPath szNodeName; a missing node gives the default,
        /// but text Convert cannot parse throws, so 1 is not accepted as true.
        /// </summary>
        public static bool GetXmlNode_Boolean(XmlNode kNode, string szNodeName, bool bDefaultValue = false)
        {
            XmlNode kChild = kNode.SelectSingleNode(szNodeName);
            if (kChild == null) return bDefaultValue;
            return System.Convert.ToBoolean(kChild.InnerText);
        }
        /// <summary>
        /// Text outside the Int32 range throws OverflowException; non-numeric text throws
        /// FormatException.
        /// </summary>
        public static int GetXmlNode_Int(XmlNode kNode, string szNodeName, int iDefaultValue = 0)
        {
            XmlNode kChild = kNode.SelectSingleNode(szNodeName);
            if (kChild == null) return iDefaultValue;
            return System.Convert.ToInt32(kChild.InnerText);
        }
        /// <summary>
        /// Convert.ToSingle uses the current culture, so the same text can parse differently under
        /// cultures with different decimal separators.
        /// </summary>
        public static float GetXmlNode_Float(XmlNode kNode, string szNodeName, float fDefaultValue = 0.0f)
        {
            XmlNode kChild = kNode.SelectSingleNode(szNodeName);
            if (kChild == null) return fDefaultValue;
            return System.Convert.ToSingle(kChild.InnerText);
        }
        /// <summary>
        /// Returns the SHA-256 as 64 lowercase hex characters, or an empty string when the file is
        /// missing or any step throws.
        /// </summary>
        public static string GetHashKey(string szPath)
        {
            try
            {
                SHA256 sha256 = SHA256.Create();
                if (!File.Exists(szPath))
                {
                    return string.Empty;
                }

                byte[] hashValue;
                FileInfo fi = new FileInfo(szPath);

                // Opening with only a mode requests read and write access without sharing, so a
                // read-only or locked file throws and the method returns an empty string.
                FileStream fs = fi.Open(FileMode.Open);

                if (fs == null) return string.Empty;
                
                fs.Position = 0;
                hashValue = sha256.ComputeHash(fs);

                StringBuilder sb = new StringBuilder();

                for (int i = 0; i < hashValue.Length; i++)
                {
                    // x2 pads each byte to two digits, so 0x0A becomes 0a and the length is always
                    // twice the hash size.
                    sb.Append(hashValue[i].ToString("x2"));
                }

                fs.Close();
                sha256.Clear();

                return sb.ToString();


            }
            catch(Exception)
            {
            }

            return string.Empty;
        }
        /// <summary>
        /// Same flow as GetHashKey with MD5, giving 32 lowercase hex characters or an empty string.
        /// </summary>
        public static string GetHashKeyMD5(string szPath)
        {
            try
            {
                MD5CryptoServiceProvider md5hasher = new MD5CryptoServiceProvider();
                if (!File.Exists(szPath))
                {
                    return string.Empty;
                }

                byte[] hashValue;
                FileInfo fi = new FileInfo(szPath);

                FileStream fs = fi.Open(FileMode.Open);

                if (fs == null) return string.Empty;

                fs.Position = 0;
                hashValue = md5hasher.ComputeHash(fs);

                StringBuilder sb = new StringBuilder();

                for (int i = 0; i < hashValue.Length; i++)
                {
                    sb.Append(hashValue[i].ToString("x2"));
                }

                fs.Close();
                md5hasher.Clear();

                return sb.ToString();


            }
            catch (Exception)
            {
            }

            return string.Empty;
        }
        /// <summary>
        /// FindObjectsOfType returns active objects only, and kExceptObject's children are separate
        /// entries, so they are destroyed too; Destroy is deferred to the end of the frame.
        /// </summary>
        public static void MoveSceneAfterDestroyAll(string szSceneName, GameObject kExceptObject = null)
        {            
            GameObject[] kFindObjects = (GameObject[])GameObject.FindObjectsOfType<GameObject>();
            for (int i = 0; i < kFindObjects.Length; i++)
            {
                if (kExceptObject != kFindObjects[i])
                {
                    GameObject.Destroy(kFindObjects[i]);
                }
            }

            Application.LoadLevel(szSceneName);
        }
        /// <summary>
        /// The #,### pattern renders zero as an empty string, hence the explicit 0. Example:
        /// 1234567 gives 1,234,567, or +1,234,567 with bAppendPlus; -500 gives -500 through the
        /// absolute value.
        /// </summary>
        public static string ConvertToMoneyString(int iNumber, bool bAppendPlus = false)
        {
            if (iNumber > 0)
            {
                if(bAppendPlus) return "+" + string.Format(CONVERT_APPEND, iNumber);

                return string.Format(CONVERT_APPEND, iNumber);
            }
            else if (iNumber == 0)
            {
                return APPEND_ZERO;
            }

            return "-" + string.Format(CONVERT_APPEND, Mathf.Abs(iNumber));
        }
        /// <summary>
        /// False for 1.5, out-of-range values, null and empty text.
        /// </summary>
        public static bool IsNumeric(string szData)
        {
            int temp = 0;
            return int.TryParse(szData, out temp);
        }
        /// <summary>
        /// Shows the two largest units: 90061 seconds gives 01:01 as days:hours, 3725 gives 01:02
        /// as hours:minutes, 75 gives 01:15, and 5 gives 00:05; the text carries no unit.
        /// </summary>
        public static string SecondTimeToString(float fSecond)
        {
            string szTimeText = string.Empty;
            TimeSpan kTimeSecond = TimeSpan.FromSeconds(fSecond);

            if (kTimeSecond.Days >= 1)
            {
                szTimeText = kTimeSecond.Days.ToString("D2") + ":" + kTimeSecond.Hours.ToString("D2");
            }
            else if (kTimeSecond.Hours >= 1)
            {
                szTimeText = kTimeSecond.Hours.ToString("D2") + ":" + kTimeSecond.Minutes.ToString("D2");
            }
            else if (kTimeSecond.Minutes >= 1)
            {
                szTimeText = kTimeSecond.Minutes.ToString("D2") + ":" + kTimeSecond.Seconds.ToString("D2");
            }
            else
            {
                szTimeText = "00:" + kTimeSecond.Seconds.ToString("D2");
            }
              

            return szTimeText;
        }

		/// <summary>
		/// Shared start mark; a second Begin before End overwrites it, so measurements cannot nest.
		/// </summary>
		private static float mReal = 0.0f;
		public static void BeginCheckElapsedTime()
		{
			// realtimeSinceStartup keeps running when Time.timeScale is zero, so paused time is
			// counted.
			mReal = Time.realtimeSinceStartup;
		}
		public static void EndCheckElapsedTime(ref float fElapsedTime)
		{
            fElapsedTime = Time.realtimeSinceStartup - mReal;
        }

		public static bool ConverToInt(string szData, out int iData)
        {
            return int.TryParse(szData, out iData);
        }
        /// <summary>
        /// The int cast truncates toward zero, so any component strictly between -1 and 1 counts as
        /// zero: (0.9, -0.5, 0) returns true.
        /// </summary>
        public static bool VectorIsZeroInt(Vector3 kVec)
        {
            if ((int)kVec.x == 0 && (int)kVec.y == 0 && (int)kVec.z == 0)
            {
                return true;
            }
            return false;
        }

        public static void ShowAllTweens(GameObject kObject, bool bIncludeChild)
        {
            
            if (!bIncludeChild)
            {
                UITweener[] kTween = kObject.GetComponents<UITweener>();
                if (kTween == null) return;
                for (int i = 0; i < kTween.Length; i++)
                {
                    kTween[i].Reset();
                    kTween[i].Play(true);
                }
            }
        }

        public enum BattleTextType
        {
            PLAYER_DAMAGE,
            ZOMBIE_DAMAGE,
            EXP
        }
 
       
        /// <summary>
        /// Local time as 17 digits from year to milliseconds, so stamps from one machine sort as
        /// text in time order.
        /// </summary>
        public static string GetNowTimestamp()
        {
            return System.DateTime.Now.ToString("yyyyMMddHHmmssfff");
        }

        /// <summary>
        /// Fisher–Yates in place: Range with ints excludes its upper bound, so slot i swaps with an
        /// index from i to Count-1; SetRandomSeed also seeds UnityEngine.Random, so a fixed seed
        /// repeats the order.
        /// </summary>
        public static void Shuffle<T>(this List<T> list)
        {
            for (int i = 0; i < list.Count; i++)
            {
                T tmp = list[i];
                int randomIndex = UnityEngine.Random.Range(i, list.Count);
                list[i] = list[randomIndex];
                list[randomIndex] = tmp;
            }
        }

		/// <summary>
		/// Falls back to the default clip when kClip is null, then plays from the end backward
		/// (speed -1, time at length); returns the length in seconds, or 0 when nothing can play.
		/// </summary>
		public static float PlayAnimaionReverse(Animation kAnimation, AnimationClip kClip)
		{
			if (kAnimation == null) return 0.0f;
			if (kClip == null)
			{
				kClip = kAnimation.clip;
			}
            if (kClip == null) return 0.0f;

			// The state is looked up by clip name, so the clip must already be added to kAnimation
			// under that name.
			float fLength = kAnimation[kClip.name].length;
			kAnimation[kClip.name].speed = -1.0f;
			kAnimation[kClip.name].time = fLength;
			kAnimation.Play(kClip.name);
			return fLength;
		}

		/// <summary>
		/// Reports only the first playing state in enumeration order; an empty string means none is
		/// playing.
		/// </summary>
		public static string GetCurrentPlayingAnimationClip(Animation kAniParent)
		{
			foreach (AnimationState animationState in kAniParent)
			{
				if (kAniParent.IsPlaying(animationState.name))
				{
					return animationState.clip.name;
				}
			}
			return string.Empty;
		}

		public static AnimationClip GetCurrentPlayingAnimation(Animation kAniParent)
		{
			foreach (AnimationState animationState in kAniParent)
			{
				if (kAniParent.IsPlaying(animationState.name))
				{
					return animationState.clip;
				}
			}
			return null;
		}

		/// <summary>
		/// Renderer.material gives each renderer its own material instance, so only these renderers
		/// change; inactive children are skipped.
		/// </summary>
		public static void SetAlpha(GameObject go, float newAlpha)
		{
			Renderer[] renderers = go.GetComponentsInChildren<Renderer>();

			foreach (Renderer ren in renderers)
			{
				Color newCol = ren.material.color;
				newCol.a = newAlpha;
				ren.material.color = newCol;
			}

		}

        /// <summary>
        /// True only when Content-Length parses to a positive number; a request failure, a missing
        /// header or zero gives false, since a failed TryParse sets contentLength to 0.
        /// </summary>
        public static bool WebFileExists(string uri)
        {
            long contentLength = -1;

            WebRequest request = WebRequest.Create(uri);

            request.Method = "HEAD";
            WebResponse response = null;
            try
            {
                response = request.GetResponse();
            }
            catch
            {
                response = null;
            }

            if (response != null)
            {
                long.TryParse(response.Headers.Get("Content-Length"), out contentLength);
                response.Close();
            }

            return contentLength > 0;
        }
        
        
        private static int iCallCount = 0;
        private static bool randSeed = false;
        private static System.Random mNetRandom = null;
        private static int OriginThreadID = -1;
        /// <summary>
        /// Seeds both the System.Random behind RandomRange and UnityEngine.Random behind Shuffle,
        /// so one iValue reproduces both sequences from here on.
        /// </summary>
        public static void SetRandomSeed(int iValue)
        {
            mNetRandom = new System.Random(iValue);
            UnityEngine.Random.seed = iValue;

            randSeed = true;
            iCallCount = 0;
            OriginThreadID = System.Threading.Thread.CurrentThread.ManagedThreadId;
        }
        /// <summary>
        /// Newton's square-root iteration from 1: for 9 it gives 5, 3.4, 3.0235, 3.0001, settling
        /// on 3 well within 30 steps; input 0 halves each step and ends near 2^-30.
        /// </summary>
        public static double SimpleSqrt(double input, int iteratorCount = 30)
        {
            double result = 1.0;
            for (int i = 0; i < iteratorCount; i++)
                result = (result + input / result) / 2.0;
            return result;
        }
        public static float SimpleSqrtFloat(float input, int iteratorCount = 30)
        {
            float result = 1.0f;
            for (int i = 0; i < iteratorCount; i++)
                result = (result + input / result) / 2.0f;
            return result;
        }
        /// <summary>
        /// Seeds lazily with 1024 when SetRandomSeed was never called. The result is in [a1, a2):
        /// with 2, 4 and NextDouble 0.25 it is 2.5; the lock serialises access because
        /// System.Random is not thread-safe.
        /// </summary>
        public static float RandomRange(float a1, float a2)
        {
            float ret = 0.0f;
            if (randSeed == false)
            {
                SetRandomSeed(1024);
            }
            {
                lock (mNetRandom)
                {
                    ret = a1 + (float)mNetRandom.NextDouble() * (a2 - a1);
                }
            }

            return ret;
        }
        /// <summary>
        /// HttpWebResponse.ContentLength is -1 when the header is absent, and any failure returns
        /// 0, so failure and an empty file look alike.
        /// </summary>
        public static long GetWWWFileSize(string szURL)
        {
            try
            {
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(szURL);
                if (req == null) return 0;
                req.Method = "HEAD";
                HttpWebResponse response = (HttpWebResponse)req.GetResponse();

                long ContentLength = response.ContentLength;
                response.Close();

                return ContentLength;
            }
            catch(Exception)
            {
                return 0;
            }
        }
        public static long GetLocalFileSize(string szURL)
        {
            if (!File.Exists(szURL))
            {
                return -1;
            }

            FileInfo fi = new FileInfo(szURL);
            if (fi == null) return -1;
            else return fi.Length;

        }
        /// <summary>
        /// Next excludes a2, so RandomRange(1, 7) yields 1 to 6; a1 greater than a2 throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static int RandomRange(int a1, int a2)
        {
            int ret = 0;
            if (randSeed == false)
            {
                SetRandomSeed(1024);
            }
            {
                lock (mNetRandom)
                {
                    ret = mNetRandom.Next(a1, a2);
                }
            }

            return ret;
        }

        /// <summary>
        /// Atlas layout in pixels: one digit cell spans 38/512 of U and 42/256 of V.
        /// </summary>
        static Vector2 _texSize = new Vector2(512, 256);
        static Vector2 _numberSize = new Vector2(38, 42);
        /// <summary>
        /// Indexed by BattleTextType; only the third type draws an extra 94 by 46 word image before
        /// the digits.
        /// </summary>
        static float[] _additionWordsWidth = new float[] { 0, 0, 94 };
        static float[] _additionWordsHeight = new float[] { 0, 0, 46 };
        static bool[] _additionWords = new bool[] { false, false, true };

        /// <summary>
        /// Builds one quad per character plus one for the extra word, taking the digit's column and
        /// the type's row from the atlas; non-digits parse to 0. 123 as PLAYER_DAMAGE gives 3
        /// quads, 12 vertices and 18 indices.
        /// </summary>
        public static void GeneratorText(BattleTextType type, GameObject go, string text, float textSize)
        {
            // Keeps quads at the cell aspect, 38/42 ≈ 0.905, so textSize 1 gives quads 0.905 wide
            // and 1 high.
            float numberRatio = _numberSize.x / _numberSize.y;
            Vector2 letterSize = new Vector2(textSize * numberRatio, textSize);

            int additionWords = _additionWords[(int)type] ? 1 : 0;

            int numberOfPlane = text.Length + additionWords;

            Vector2[] uv = new Vector2[4 * numberOfPlane];
            Vector3[] vecs = new Vector3[4 * numberOfPlane];
            int[] triangle = new int[6 * numberOfPlane];

            Vector2 grid = new Vector2(_numberSize.x / _texSize.x, _numberSize.y / _texSize.y);


            Vector3 offset = new Vector3(letterSize.x * numberOfPlane, letterSize.y, 0f) * 0.5f;
            Quaternion rotate = Quaternion.identity;

            if (_additionWords[(int)type])
            {
                float addtionWordsRatio = _additionWordsWidth[(int)type] / _additionWordsHeight[(int)type];
                
                Vector2 addtionWordsSize = new Vector2(addtionWordsRatio * textSize, textSize);
                Vector2 offsetUV = new Vector2(_additionWordsWidth[(int)type] / _texSize.x, _additionWordsHeight[(int)type] / _texSize.y);

                // The word image starts at atlas column 10, after the ten digit cells, in row 2,
                // and spans its own pixel size.
                Vector2 addtionWordsPictureOffsetUV = new Vector2(grid.x * 10f, grid.y * 2f);
                Vector2 addtionWordsPictureEndUV = new Vector2(grid.x * 10f + offsetUV.x, grid.y * 2f + offsetUV.y);

                // The word quad sits one word width left of the current offset, then the offset is
                // restored so the digits start where they would without it.
                offset.x -= addtionWordsSize.x;
                CreateSequencePlane(vecs, uv, triangle, 0, rotate, offset, addtionWordsSize, addtionWordsPictureOffsetUV, addtionWordsPictureEndUV);
                offset.x += addtionWordsSize.x;
            }

            for (int i = 0; i < text.Length; ++i)
            {
                int num = 0; 
                int.TryParse(text[i].ToString(), out num);

                // Digit 2 in row 0 spans U 0.148 to 0.223 and V 0 to 0.164 before
                // CreateSequencePlane flips V.
                Vector2 offsetUV = new Vector2(num * grid.x, grid.y * (int)type);
                Vector2 endUV = new Vector2((num + 1) * grid.x, grid.y * ((int)type + 1.0f));

                CreateSequencePlane(vecs, uv, triangle, additionWords + i, rotate, offset, letterSize, offsetUV, endUV);
				offset.x += letterSize.x;
            }

            // Adds a new MeshFilter, MeshRenderer and Mesh each call; normals and bounds are
            // recalculated after the data is set.
            var meshFilter = go.AddComponent<MeshFilter>();
            go.AddComponent<MeshRenderer>();
            var newMesh = new Mesh();
            newMesh.vertices = vecs;
            newMesh.triangles = triangle;
            newMesh.uv = uv;
            meshFilter.sharedMesh = newMesh;

            newMesh.RecalculateNormals();
            newMesh.RecalculateBounds();
        }


     

        public enum PlaneAxis
        {
            XY,
            XZ,
        }
        public enum Align
        {
            MIN,
            CENTER,
            MAX,
        }
      
        /// <summary>
        /// Builds one quad with full 0–1 UVs. MIN puts its left edge at the origin, MAX its right
        /// edge and CENTER its centre; XZ rotates it 90 degrees about X to lie flat.
        /// </summary>
        public static void GeneratorPlane(GameObject go, Vector2 size, PlaneAxis axis, Align align)
        {
            Vector2[] uv = new Vector2[1 * 4];
            Vector3[] vecs = new Vector3[1 * 4];
            int[] triangle = new int[6];

            Vector3 offset = Vector3.zero;
            Quaternion rotate = Quaternion.identity;

            switch (align)
            {
                case Align.CENTER: break;
                case Align.MIN: offset = new Vector3(size.x * 0.5f, 0f, 0f); break;
                case Align.MAX: offset = new Vector3(-size.x * 0.5f, 0f, 0f); break;
            }

            switch (axis)
            {
                case PlaneAxis.XZ:
                    rotate = Quaternion.AngleAxis(90, new Vector3(1f, 0f, 0f));
                    break;
                case PlaneAxis.XY:
                default:
                    break;
            }
            CreatePlane(vecs, uv, triangle, rotate, offset, size);

            var meshFilter = go.AddComponent<MeshFilter>();
            go.AddComponent<MeshRenderer>();
            var newMesh = new Mesh();
            newMesh.vertices = vecs;
            newMesh.triangles = triangle;
            newMesh.uv = uv;
            meshFilter.sharedMesh = newMesh;

            newMesh.RecalculateNormals();
            newMesh.RecalculateBounds();
        }


        /// <summary>
        /// Writes slot iPlane of shared buffers: vertices and UVs at iPlane*4 to +3 and indices at
        /// iPlane*6 to +5, so the caller sizes the arrays for every plane. Corners run bottom-left,
        /// bottom-right, top-right, top-left around anchorPosition.
        /// </summary>
        private static void CreateSequencePlane(Vector3[] vecs, Vector2[] uvs, int[] triangleBuffer, int iPlane, Quaternion rotate, Vector3 anchorPosition, Vector2 planeSize,  Vector2 offsetUV, Vector2 tilingUV)
        {
            // Triangles 2-1-0 and 2-0-3 over that corner order; reversing them flips the facing
            // side.
            int[] vertexSequence = { 2, 1, 0, 2, 0, 3 };

            float width = planeSize.x * 0.5f;
            float height = planeSize.y * 0.5f;

            vecs[iPlane * 4 + 0] = new Vector3(-width, -height, 0f);
            vecs[iPlane * 4 + 1] = new Vector3(width, -height, 0f);
            vecs[iPlane * 4 + 2] = new Vector3(width, height, 0f);
            vecs[iPlane * 4 + 3] = new Vector3(-width, height, 0f);

            for (int i = 0; i < 4; i++)
            {
                vecs[i] = rotate * vecs[i];
                vecs[iPlane * 4 + i] = vecs[iPlane * 4 + i] + anchorPosition;
            }

            // Atlas V is measured down from the top, so both values are taken from 1; offsetUV is
            // the cell's top-left and tilingUV its bottom-right.
            uvs[iPlane * 4 + 0] = new Vector2(offsetUV.x, 1.0f - tilingUV.y);
            uvs[iPlane * 4 + 1] = new Vector2(tilingUV.x, 1.0f - tilingUV.y);
            uvs[iPlane * 4 + 2] = new Vector2(tilingUV.x, 1.0f - offsetUV.y);
            uvs[iPlane * 4 + 3] = new Vector2(offsetUV.x, 1.0f - offsetUV.y);

            for (int i = 0; i < 6; i++)
            {
                triangleBuffer[iPlane * 6 + i] = iPlane * 4 + vertexSequence[i];
            }
        }

        private static void CreatePlane(Vector3[] vecs, Vector2[] uvs, int[] triangleBuffer, Quaternion rotate, Vector3 anchorPosition, Vector2 planeSize)
        {
            CreateSequencePlane(vecs, uvs, triangleBuffer, 0, rotate, anchorPosition, planeSize, new Vector2(0f, 0f), new Vector2(1f, 1f));
        }

        /// <summary>
        /// Depth-first: checks target, then each child subtree in order, returning the first exact
        /// name match or null.
        /// </summary>
        public static Transform FindTransform(this Transform target, string name)
        {
            if (target.name == name)
            {
                return target;
            }

            for (int i = 0;i < target.childCount;i++)
            {
                Transform finded = FindTransform(target.GetChild(i), name);
                if (finded != null)
                {
                    return finded;
                }
            }

            return null;

        }

        /// <summary>
        /// With t = currentTime/totalTime - 1, returns endValue*(t^3+1) + startValue: 1 of 2 gives
        /// t -0.5, factor 0.875, so 0.875*endValue + startValue; totalTime 0 divides by zero.
        /// </summary>
        public static float EaseOutCubic(float currentTime, float startValue, float endValue, float totalTime)
        {
            float targetValue = endValue;
            float navVal = currentTime /= totalTime;
            currentTime = navVal - 1;

            return targetValue * ((currentTime) * currentTime * currentTime + 1) + startValue;
        }

        /// <summary>
        /// The viewport z, the distance from fromCamera, is reused as the distance in front of
        /// toCamera.
        /// </summary>
        public static Vector3 CameraToCamera(Camera fromCamera, Camera toCamera, Vector3 pos)
        {
            Vector3 fromPoint = fromCamera.WorldToViewportPoint(pos);
            Vector3 toPoint = toCamera.ViewportToWorldPoint(fromPoint);
            return toPoint;
        }

        /// <summary>
        /// Returns the first T on go or its nearest ancestor up to the root, or null when go is
        /// null or none has T.
        /// </summary>
        public static T FindInParents<T>(GameObject go) where T : Component
        {
            if (go == null) return null;

            object comp = go.GetComponent<T>();

            if (comp == null)
            {
                Transform t = go.transform.parent;

                while (t != null && comp == null)
                {
                    comp = t.gameObject.GetComponent<T>();
                    t = t.parent;
                }
            }
            return (T)comp;
        }

        /// <summary>
        /// Finds the first file in the slash-separated parent folder whose name without extension
        /// matches the last segment, returning its extension with the dot. It returns null on no
        /// slash, an empty folder or name part, a missing folder or no match. bIgnoreMeta false
        /// skips .meta files.
        /// </summary>
        public static string GetFileExtFromPath(string szPath, bool bIgnoreMeta = true)
        {
            if (!szPath.Contains("/")) return null;
            string szParentFolder = szPath.Substring(0, szPath.LastIndexOf("/"));

            if (szParentFolder == null || szParentFolder.Length <= 0) return null;
            string szName = szPath.Substring(szPath.LastIndexOf("/") + 1);
            if (szName == null || szName.Length <= 0) return null;

            DirectoryInfo kDirectory = new DirectoryInfo(szParentFolder);
            if (kDirectory == null || !kDirectory.Exists)
            {
                return null;
            }

            // GetFiles promises no order, so with several matches the returned extension is not
            // fixed.
            FileInfo[] kFiles = kDirectory.GetFiles("*.*");
            foreach (FileInfo kInfo in kFiles)
            {
                string szNameWithoutExt = Path.GetFileNameWithoutExtension(kInfo.FullName);
                if (szNameWithoutExt != null && szNameWithoutExt.CompareTo(szName) == 0)
                {
                    if (!bIgnoreMeta)
                    {
                        if (Path.GetExtension(kInfo.FullName).CompareTo(".meta") == 0) continue;
                    }

                    return Path.GetExtension(kInfo.FullName);
                }
            }

            return null;
        }

		/// <summary>
		/// Uppercase RRGGBB with alpha dropped: (255, 128, 0) gives FF8000.
		/// </summary>
		public static string ColorToHex(Color32 c)
		{
			return c.r.ToString("X2") + c.g.ToString("X2") + c.b.ToString("X2");
		}
    }
    /// <summary>
    /// Once accumulated time exceeds IntervalTime, Method runs on every Update until Reset zeroes
    /// it. As a struct, it must be updated through its stored field; a copy accumulates separately.
    /// </summary>
    public struct InvokeIntervalRepeating
    {
        public delegate void InvokeDelegate();

        public InvokeDelegate Method;
        public float IntervalTime;

        private float _elapseTime;
        public void Update(float DeltaTime)
        {
            _elapseTime += DeltaTime;

            if (_elapseTime > IntervalTime)
            {
                if (Method != null)
                {
                    Method();
                }
            }
        }

        public void Reset()
        {
            _elapseTime = 0f;
        }
    }
}
