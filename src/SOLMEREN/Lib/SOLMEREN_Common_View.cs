/*
 * Shared helpers for the UI and network code. NetUtil runs WWW GET and POST requests as coroutines
 * that return text through a callback. It also loads images into UITextures through a per-URL
 * texture cache with limited retries. SetAlign and SetScale fit UI transforms to the screen's
 * aspect ratio against a 16:9 layout. The remaining classes convert versions, geometry, hashes,
 * base-36 text, ID numbers, hex colours and timestamps.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Security.Cryptography;
using System;
using UnityEngine;
using SOLMEREN.Lib;

namespace SOLMEREN.Lib
{
    public class NetUtil
    {
        /// <summary>
        /// The cache is keyed by URL and shared by every LoadImage call; nothing in this class
        /// removes entries from it.
        /// </summary>
        private static Dictionary<string, Texture> textureMap = new Dictionary<string, Texture>();
        public void Awake()
        {
        }
        /// <summary>
        /// Counts failed attempts per URL. An entry is removed only on success, so a URL that
        /// reached 3 failures makes later LoadImage calls for it do nothing.
        /// </summary>
        private static Dictionary<string, int> DownLoadImagereTryTimes = new Dictionary<string, int>();

        public delegate void HttpCallBack(string text);

        /// <summary>
        /// GET方式请求数据
        /// </summary>
        /// <returns>The get.</returns>
        /// <param name="url">URL.</param>
        public static IEnumerator HttpGet(string url, HttpCallBack callback)
        {
            // Start this with StartCoroutine. The callback gets the body, or "error=" plus the
            // message on failure, so callers can tell the two apart only by that prefix. HttpPost
            // reports results the same way and sends an empty form when dic is null.
            WWW w = new WWW(url);
            yield return w;
            if (w.error != null)
            {
                callback("error=" + w.error);
            }
            else
            {
                callback(w.text);
            }
        }


        /// <summary>
        /// POST 方式提交数据
        /// </summary>
        /// <returns>The post.</returns>
        /// <param name="url">URL.</param>
        /// <param name="dic">Dic.</param>
        public static IEnumerator HttpPost(string url, Dictionary<string, string> dic, HttpCallBack callback)
        {
            WWWForm form = new WWWForm();//表单类对象
            if (dic != null)
            {
                foreach (var key in dic.Keys)
                {
                    form.AddField(key, dic[key]);
                }
            }
            WWW w = new WWW(url, form);
            yield return w;
            if (w.error != null)
            {
                callback("error=" + w.error);
            }
            else
            {
                callback(w.text);
            }
        }


        /// <summary>
        /// 从网络加载图片
        /// </summary>
        /// <returns>The image.</returns>
        /// <param name="url">图片网址.</param>
        /// <param name="target">Image.</param>
        public static IEnumerator LoadImage(string url, UITexture target, bool isForceLoad = false)
        {
            // A cached URL skips the download unless isForceLoad is set; a forced load downloads
            // again and replaces the cached texture.
            if (!textureMap.ContainsKey(url) || isForceLoad)
            {
                if (!DownLoadImagereTryTimes.ContainsKey(url))
                {
                    DownLoadImagereTryTimes[url] = 0;
                }


                // Each call makes at most one attempt, and retries come from the scheduled call
                // below. The count goes up before the retry runs: three failures schedule a fourth
                // call, which finds the count at 3 and does nothing.
                if (DownLoadImagereTryTimes[url] < 3)
                {
                    WWW w = new WWW(url);
                    yield return w;

                    if (w.error != null)
                    {
                        Debug.LogError(w.error);

                        // The retry runs a second later as a new coroutine on DelayedTask's object.
                        DelayedTask.Instance.AddDelayedTask(() =>
                        {
                            DelayedTask.Instance.StartCoroutine(LoadImage(url, target, isForceLoad));
                        }, 1);

                        DownLoadImagereTryTimes[url] = DownLoadImagereTryTimes[url] + 1;

                    }
                    else
                    {
                        // Success clears the failure count, so a later forced load gets three
                        // attempts again. A null target still fills the cache.
                        DownLoadImagereTryTimes.Remove(url);
                        textureMap[url] = w.texture;
                        if (target != null)
                        {
                            target.mainTexture = textureMap[url];
                        }
                        w.Dispose();
                    }
                }
            }
            else
            {
                if (target != null)
                {
                    target.mainTexture = textureMap[url];
                }
            }
        }
    }

}

namespace SOLMEREN.Lib
{
    /// <summary>
    /// Moves a UI object toward a screen edge or corner by the extra width or height the screen has
    /// beyond 16:9. Awake applies the shift once, to localPosition and to the from and to of any
    /// TweenPosition.
    /// </summary>
    internal class SetAlign : MonoBehaviour
    {
        /// <summary>
        /// The scales and offsets are computed once per run by the first SetAlign to wake, and all
        /// instances share them; a later change of screen size is not picked up.
        /// </summary>
        static bool scaleClaced = false;
        static float scaleV = 1.0f; // 纵向缩放的比例  height/9*16/width   平衡公式 height/9*16/width*width=height

        static float scaleH = 1.0f; // 横向缩放的比例  width/16*9/height

        public Mode m_mode = Mode.None;

        public static float offsetV = 0;
        public static float offsetH = 0;

        void Awake()
        {
            if (!scaleClaced)
            {
                // Example: 2400x1080 gives 1.25, so scaleH is 1.25 and offsetH = (2400-1920)/2 =
                // 240. 1440x1080 gives 0.75, so scaleV ≈ 1.333 and offsetV = 180. Only one scale
                // ever leaves 1, so the other offset stays 0.
                if (Screen.width / 16.0f * 9.0f / Screen.height > 1.0f)     // 判断是否缩放宽度适应
                {
                    scaleH = Screen.width / 16.0f * 9.0f / Screen.height;
                }
                else
                {
                    scaleV = Screen.height / 9.0f * 16.0f / Screen.width;  // 缩放高度适应
                }

                offsetV = (1080.0f * scaleV - 1080.0f) / 2.0f;
                offsetH = (1920.0f * scaleH - 1920.0f) / 2.0f;

                scaleClaced = true;
            }

            Vector3 offset = Vector3.zero;

            switch (m_mode)
            {
                case Mode.None:
                    break;
                case Mode.Left:
                    offset.x = -offsetH;
                    break;
                case Mode.Right:
                    offset.x = offsetH;
                    break;
                case Mode.Top:
                    offset.y = offsetV;
                    break;
                case Mode.Bottom:
                    offset.y = -offsetV;
                    break;
                case Mode.Left_Top:
                    offset.x = -offsetH;
                    offset.y = offsetV;
                    break;
                case Mode.Right_Top:
                    offset.x = offsetH;
                    offset.y = offsetV;
                    break;
                case Mode.Left_Bottom:
                    offset.x = -offsetH;
                    offset.y = -offsetV;
                    break;
                case Mode.Right_Bottom:
                    offset.x = offsetH;
                    offset.y = -offsetV;
                    break;
                default:
                    break;
            }

            transform.localPosition += offset;

            // Both tween ends get the same offset as the position, so a tween played later still
            // ends at the shifted place.
            var tweenPos = this.GetComponent<TweenPosition>();
            if (tweenPos != null)
            {
                tweenPos.from += offset;
                tweenPos.to += offset;
            }


        }

        public enum Mode
        {
            None,
            Left,
            Right,
            Top,
            Bottom,
            Left_Top,
            Right_Top,
            Left_Bottom,
            Right_Bottom
        }
    }


    /// <summary>
    /// Scales its object from the screen's aspect ratio. The test value r = width/9*16/height picks
    /// the branch: at 1920x1080 r is about 3.16, and at 1080x1920 it is exactly 1, which takes the
    /// else branch with a y scale of 1.
    /// </summary>
    internal class SetScale : MonoBehaviour
    {
        public enum mode
        {
            fullScreenAllContent,
            fullScreenKeepScale,
            fullForizontalKeepScale
        }

        public mode m_mode = mode.fullScreenKeepScale;

        /// <summary>
        /// Runs every frame, so a resolution change takes effect at once, and any localScale set
        /// elsewhere is overwritten whenever a branch assigns it.
        /// </summary>
        void Update()
        {
            switch (m_mode)
            {
                case mode.fullScreenAllContent:
                    // fullScreenAllContent stretches only x when r > 1 and only y otherwise;
                    // fullScreenKeepScale puts the same number on x and y.
                    if (Screen.width / 9.0f * 16.0f / Screen.height > 1.0f)     // 判断是否缩放宽度适应
                    {
                        gameObject.transform.localScale = new Vector3(Screen.width / 9.0f * 16.0f / Screen.height, 1, 1);
                    }
                    else
                    {
                        gameObject.transform.localScale = new Vector3(1, Screen.height / 16.0f * 9.0f / Screen.width, 1);
                    }
                    break;

                case mode.fullScreenKeepScale:
                    if (Screen.width / 9.0f * 16.0f / Screen.height > 1.0f)     // 判断是否缩放宽度适应
                    {
                        gameObject.transform.localScale = new Vector3(Screen.width / 9.0f * 16.0f / Screen.height, Screen.width / 9.0f * 16.0f / Screen.height, 1);
                    }
                    else
                    {
                        gameObject.transform.localScale = new Vector3(Screen.height / 16.0f * 9.0f / Screen.width, Screen.height / 16.0f * 9.0f / Screen.width, 1);  // 缩放高度适应
                    }
                    break;

                case mode.fullForizontalKeepScale:
                    // This mode sets x only when r > 1; otherwise localScale is left as it was.
                    if (Screen.width / 9.0f * 16.0f / Screen.height > 1.0f)     // 判断是否缩放宽度适应
                    {
                        gameObject.transform.localScale = new Vector3(Screen.width / 9.0f * 16.0f / Screen.height, 1, 1);
                    }
                    break;
                default:
                    break;
            }
        }
    }
}



namespace SOLMEREN.Lib
{
    public class CalcUtil
    {
        /// <summary>
        /// Turns a decimal version string into thousandths: "1.234" gives 1234. It parses with the
        /// invariant culture, so the separator must be a dot. Values above 32.767 do not fit in a
        /// short.
        /// </summary>
        public static short GetServerVersion()
        {
            return (short)(Math.Round(float.Parse(Res.VersionStr, CultureInfo.InvariantCulture), 3) * 1000);
        }

        public static short GetServerVersionLittle()
        {
            return short.Parse(Res.VerNumber);
        }

        /// <summary>
        /// Adds the small number to the thousandths: "1.2" and "5" give 1205.
        /// </summary>
        public static int GetClientVersionFull()
        {
            return GetServerVersion() + GetServerVersionLittle();
        }

        /// <summary>
        /// 两点之间的距离根据勾股定理计算是否点在圆的半径内
        /// </summary>
        /// <param name="p">比较的第一个点</param>
        /// <param name="basePoint">计算基准点</param>
        /// <param name="deviation">误差量(默认点长度正负5为误差)</param>
        /// <returns></returns>
        public static bool NearByPoint(Vector3 p, Vector3 basePoint, float deviation = 5)
        {
            // Only x and y are compared; z is ignored. Squared values are compared, so a point
            // exactly deviation away counts as near: (3,4) from the origin with deviation 5 gives
            // 25 <= 25.
            double xz = Math.Pow((basePoint.x - p.x), 2);
            double yz = Math.Pow((basePoint.y - p.y), 2);
            double qxz = Math.Pow(deviation, 2);
            return ((xz + yz) <= qxz);
        }


        /// <summary>
        /// Returns 32 lowercase hex digits of the MD5 of the UTF-8 bytes. FileUtil.GetFileMd5
        /// returns uppercase, so comparisons across the two must ignore case.
        /// </summary>
        public static string StrToMD5(string str)
        {
            Byte[] result = System.Text.Encoding.GetEncoding("utf-8")
                       .GetBytes(str);
            MD5 md5 = new MD5CryptoServiceProvider();
            Byte[] output = md5.ComputeHash(result);
            string ret = "";
            for (int i = 0; i < output.Length; i++)
            {
                ret += output[i].ToString("x2");
            }
            return ret.ToLower();
        }

        /// <summary>
        /// 注: 该md5字段要和登录器提供的字段对应
        /// </summary>
        public static string CalcSign(params string[] args)
        {
            // Arguments are joined with no separator, so only the joined text counts: ("ab","c")
            // and ("a","bc") give the same sign.
            string finalStr = "";
            for (int i = 0; i < args.Length; i++)
            {
                finalStr = finalStr + args[i];
            }
            return StrToMD5(finalStr);
        }

        /// <summary>
        /// 根据角色距离大小反比原理，进行物体缩放计算
        /// </summary>
        public static float ScaleSizeByZDeep(float z, float max = 1.0f, float min = 0.5f, float MaxZ = 700f)
        {
            // A straight line from max at z = 0 to min at z = MaxZ; with the defaults, z = 350
            // gives 0.75. The result is not clamped, so z = 1400 gives 0.
            return (min - max) / MaxZ * z + max;
        }


        /// <summary>
        /// 获取随机碰撞几率
        /// </summary>
        /// <param name="gailv"></param>
        /// <returns></returns>
        public static bool isRandomDo(int gailv)
        {
            // Range(0,100) returns 0 through 99, so the chance is gailv%. Example: gailv 0 never
            // gives true, and 100 or more always does.
            return UnityEngine.Random.Range(0, 100) < gailv ? true : false;
        }

        private static float minFloat(float a, float b)
        {
            return a < b ? a : b;
        }

        private static float maxFloat(float a, float b)
        {
            return a > b ? a : b;
        }

        /// <summary>
        /// Tests a circle against a rotated rectangle centred on the fish. The bullet centre is
        /// rotated by -fishRotation (radians) into the fish's frame and clamped to the half extents
        /// to find the nearest box point. The squared distance to that point is then compared with
        /// the squared radius. Example: a 10x4 fish at (0,0) with rotation 0 and a bullet at (7,0)
        /// with radius 2 give nearest point (5,0) and 4 &lt;= 4, which is a hit.
        /// </summary>
        public static bool ComputeCollision(float fishX, float fishY, float fhisWidth, float fishHeight, float fishRotation, float bulletX, float bulletY, float bulletRadius)
        {
            float fishRotationCos = Mathf.Cos(fishRotation);
            float fishRotationSin = Mathf.Sin(fishRotation);
            float fishCollisionWidth = fhisWidth;
            float fishCollisionHeight = fishHeight;


            float bulletRelativeX = (bulletX - fishX) * fishRotationCos + (bulletY - fishY) * fishRotationSin;
            float bulletRelativeY = -(bulletX - fishX) * fishRotationSin + (bulletY - fishY) * fishRotationCos;
            float closestX = minFloat(bulletRelativeX, fishCollisionWidth * 0.5f);
            closestX = maxFloat(closestX, -fishCollisionWidth * 0.5f);
            float closestY = minFloat(bulletRelativeY, fishCollisionHeight * 0.5f);
            closestY = maxFloat(closestY, -fishCollisionHeight * 0.5f);
            return (bulletRelativeX - closestX) * (bulletRelativeX - closestX) + (bulletRelativeY - closestY) * (bulletRelativeY - closestY) <= bulletRadius * bulletRadius;
        }

        const string X36 = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";

        /// <summary>
        /// 十进制数字转化为36进制
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        public static string ConvertTo36(long val)
        {

            // Digits are built from the least significant up: 71 gives 35 ('Z'), then 1, so "1Z".
            // 0 gives "0", and a negative value gives an empty string.
            string s = "";

            while (val >= 36)
            {
                s = X36[(int)(val % 36)] + s;
                val = val / 36;
            }

            if (val >= 0)
            {
                s = X36[(int)val] + s;
            }

            return s;
        }

        /// <summary>
        /// 36进制转化为十进制
        /// </summary>
        /// <param name="str">36进制表示字符串</param>
        /// <returns></returns>
        public static long ConvertTo10(string str)
        {

            // Characters not in X36 count as -1.
            long s = 0;
            // Adds each character's index times a power of 36, counting from the right: "1Z" gives
            // 35 + 1*36 = 71. An empty string gives 0.
            int len = str.Length;

            for (int i = len; i > 0; i--)
            {

                s += X36.IndexOf(str[i - 1]) * Convert.ToInt64(Math.Pow(36, len - i));
            }

            return s;
        }

        /// <summary>
        /// 18 位身份证验证
        /// </summary>
        /// <param name="idNumber"></param>
        /// <returns></returns>
        public static bool CheckIDCard(string idNumber)
        {
            //Not 18 chars
            if (idNumber.Length != 18)
            {
                return false;
            }
            //first 17 chars num
            long val = 0;
            // In order, the checks are: length 18; the first 17 characters parse to at least
            // 10^16, which rules out a leading zero or a sign; the whole string parses once x or X
            // becomes 0, so only the last character may be x; the first two characters appear in
            // the code list; characters 7 to 14 read as a date; and the last character matches the
            // check table.
            if (!long.TryParse(idNumber.Remove(17), out val) || val < Math.Pow(10, 16) || !long.TryParse(idNumber.Replace('x', '0').Replace('X', '0'), out val))
            {
                return false;
            }

            if (("11x22x35x44x53x12x23x36x45x54x13x31x37x46x61x14x32x41x50x62x15x33x42x51x63x21x34x43x52x64x65x71x81x82x91").IndexOf(idNumber.Remove(2)) == -1)
            {
                return false;
            }

            // The insert at 6 comes first so that index 4 still points into the original text:
            // YYYYMMDD becomes YYYYMM-DD, then YYYY-MM-DD. TryParse reads it with the current
            // culture.
            string birth = idNumber.Substring(6, 8).Insert(6, "-").Insert(4, "-");

            DateTime tim = DateTime.MinValue;
            if (!DateTime.TryParse(birth, out tim))
            {
                return false;
            }

            string[] str;
            string[] Ai;
            str = "1,0,x,9,8,7,6,5,4,3,2".Split(',');
            Ai = "7,9,10,5,8,4,2,1,6,3,7,9,10,5,8,4,2".Split(',');
            char[] ch = idNumber.Remove(17).ToCharArray();
            int sum = 0;
            // Each of the first 17 digits is multiplied by its weight. The remainder of the sum
            // divided by 11 picks the expected last character from str, compared in lowercase so
            // that X and x both pass.
            for (int i = 0; i < 17; i++)
            {
                sum += int.Parse(Ai[i]) * int.Parse(ch[i].ToString());
            }
            int y = -1;
            Math.DivRem(sum, 11, out y);
            if (str[y] != idNumber.Substring(17, 1).ToLower())
            {
                return false; //校验码验证
            }

            return true; //符合GB11643-1999标准
        }

        //检查是否是18岁以上的身份证
        public static bool CheckIDCard18(string idNumber)
        {
            // Reads only the birth date, so strings shorter than 14 characters throw from
            // Substring. The limit is 18 * 365.25 = 6574.5 days, so on the 18th birthday itself
            // the result depends on how many leap days fell in between.
            string birth = idNumber.Substring(6, 8).Insert(6, "-").Insert(4, "-");
            DateTime tim = DateTime.MinValue;
            if (!DateTime.TryParse(birth, out tim))
            {
                return false;
            }
            if ((DateTime.Now - tim).TotalDays < 18 * 365.25)
            {
                return false;
            }
            return true;
        }

        public static T GetJsonData<T>(string text) where T : class
        {
            return JsonUtility.FromJson<T>(text);
        }

    }
}

namespace SOLMEREN.Lib
{
    public class ColorUtil
    {
        /// <summary>
        /// 字符串转换为颜色对象
        /// </summary>
        /// <param name="s">6位或者8位16进制表示颜色</param>
        /// <returns></returns>
        public static Color GetColorByString(string s)
        {
            // Reads RRGGBB or RRGGBBAA hex, with alpha opaque by default: "FF8000" gives (1,
            // 0.502, 0, 1). Any other length, including "#FF8000" with its 7 characters, gives
            // opaque black. Non-hex characters throw FormatException.
            int r = 0, g = 0, b = 0, a = 255;
            if (s.Length == 8)
            {
                r = int.Parse(s.Substring(0, 2), NumberStyles.HexNumber);
                g = int.Parse(s.Substring(2, 2), NumberStyles.HexNumber);
                b = int.Parse(s.Substring(4, 2), NumberStyles.HexNumber);
                a = int.Parse(s.Substring(6, 2), NumberStyles.HexNumber);
            }
            else if (s.Length == 6)
            {
                r = int.Parse(s.Substring(0, 2), NumberStyles.HexNumber);
                g = int.Parse(s.Substring(2, 2), NumberStyles.HexNumber);
                b = int.Parse(s.Substring(4, 2), NumberStyles.HexNumber);
            }
            return new Color((r / 255.0f), (g / 255.0f), (b / 255.0f), (a / 255.0f));
        }
    }

    public class FileUtil
    {
        /// <summary>
        /// Streams the file through MD5 and returns 32 uppercase hex digits; a missing file throws
        /// from the FileStream constructor.
        /// </summary>
        public static string GetFileMd5(string filePath)
        {
            MD5 md5Hash = MD5.Create();
            System.IO.FileStream fs = new System.IO.FileStream(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
            byte[] hash = md5Hash.ComputeHash(fs);
            fs.Close();
            return ByteArrayToHexString(hash);
        }

        public static string ByteArrayToHexString(byte[] buf)
        {
            string returnStr = "";
            if (buf != null)
            {
                for (int i = 0; i < buf.Length; i++)
                {
                    string szHexNumber = buf[i].ToString("X2");
                    returnStr += szHexNumber;
                }
            }
            return returnStr;
        }
    }

    public class TimeUtil
    {
        /// <summary>
        /// 获取时间戳
        /// </summary>
        /// <returns></returns>
        public static long GetTimeStamp()
        {
            // Whole seconds since the Unix epoch in UTC. Convert.ToInt64 rounds to the nearest
            // second, with halves going to even, instead of truncating.
            return Convert.ToInt64((DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds);
        }

        /// <summary>
        /// 根据DateTime获取时间戳
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static long GetTimeStampByDateTime(DateTime dt)
        {
            // Treats dt as UTC+8 wall time: subtracting 8 hours gives UTC before the seconds are
            // counted, which makes this the inverse of Timestamp2Datetime. dt.Kind is ignored.
            dt = dt.AddHours(-8);
            return Convert.ToInt64((dt - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds);
        }

        /// <summary>
        /// 时间戳转Datetime格式(北京时间)加8小时.
        /// </summary>
        /// <param name="timestamp"></param>
        /// <returns></returns>
        public static DateTime Timestamp2Datetime(long timestamp)
        {
            // Returns UTC+8 wall time whatever the device's zone, with Kind Unspecified.
            System.DateTime dt = new System.DateTime(1970, 1, 1);
            return dt.AddSeconds(timestamp).AddHours(8);
        }

        /// <summary>
        /// 时间戳转成时间格式(我的，有修改)
        /// </summary>
        /// <param name="timestamp">时间戳</param>
        /// <returns></returns>
        public static string Timestamp2ExpireTime1(long timestamp)
        {
            // Timestamps at or past the fixed cutoff show the fixed text instead of a date; others
            // show year-month-day without leading zeros.
            DateTime dtmax = new DateTime(2050, 1, 1);
            DateTime dtNow = Timestamp2Datetime(timestamp);
            if (dtNow >= dtmax)
            {
                return "永久";
            }
            return dtNow.ToString("yyyy-M-d");
        }

        /// <summary>
        /// 时间戳转成时间格式 月/日 时:分:秒
        /// </summary>
        /// <param name="timestamp">时间戳</param>
        /// <returns></returns>
        public static string Timestamp2ExpireTime2(long timestamp)
        {
            DateTime dtNow = Timestamp2Datetime(timestamp);
            return dtNow.ToString("MM/dd HH:mm:ss");
        }

        //判断是否是当天
        public static bool IsToday(long timestamp)
        {
            // The timestamp's UTC+8 date is compared with DateTime.Today, the device's local date,
            // so on a device in another zone the day changes at a different moment.
            DateTime dt = Timestamp2Datetime(timestamp);
            DateTime dtNow = DateTime.Today;
            return (dt.Year == dtNow.Year) && (dt.Month == dtNow.Month) && (dt.Day == dtNow.Day);
        }
        /// <summary>
        /// Only m and s are placed in the text ({1} and {2}); 3725 seconds gives "02:05".
        /// </summary>
        public static string seconds2FormatStr(long remainSeconds)
        {
            long h = remainSeconds / 3600;
            long m = (remainSeconds % 3600) / 60;
            long s = remainSeconds % 60;
            return string.Format("{1,2:D2}:{2,2:D2}", h, m, s);
        }
        /// <summary>
        /// Minutes are not capped at 60: 3725 gives "62:05".
        /// </summary>
        public static string seconds2FormatStr1(long remainSeconds)
        {
            long m = remainSeconds / 60;
            long s = remainSeconds % 60;

            return string.Format("{0,2:D2}:{1,2:D2}", m, s);
        }
        /// <summary>
        /// 3725 gives "01:02:05", and the hours keep counting past 24.
        /// </summary>
        public static string seconds2FormatStr2(long remainSeconds)
        {
            long hour = remainSeconds / 3600;
            long minute = (remainSeconds % 3600) / 60;
            long second = remainSeconds % 60;

            return string.Format("{0,2:D2}:{1,2:D2}:{2,2:D2}", hour, minute, second);
        }
        /// <summary>
        /// Two days or more show the day count followed by 天. Otherwise the text shows hours and
        /// minutes, with hours counted in total: 90000 seconds is one day and gives "25:00".
        /// </summary>
        public static string seconds2FormatStr3(long remainSeconds)
        {
            long day = remainSeconds / 86400;
            long hour = remainSeconds / 3600;
            long minute = (remainSeconds % 3600) / 60;
            long second = remainSeconds % 60;

            if (day > 1)
            {
                return string.Format("{0}", day) + "天";
            }
            else
            {
                return string.Format("{0,2:D2}:{1,2:D2}", hour, minute);
            }
        }
    }
}
