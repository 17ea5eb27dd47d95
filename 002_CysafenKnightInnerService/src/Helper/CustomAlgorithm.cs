/*
 * Hides text by inserting a filler character every ten positions, and recovers it by deleting
 * those positions. No key is involved; Encrypt and Decrypt share only the fixed spacing.
 */
using System;
namespace Cysafen.Knight.InnerService.Helper
{
    /// <summary>
    /// 自定义的加密算法
    /// </summary>
    public class CustomAlgorithm
    {
        public static string Decrypt(string cipherText)
        {
            if (!string.IsNullOrEmpty(cipherText))
            {
                string result = string.Empty;
                string temp = cipherText;

                // Example: 22 characters become 25, with filler at 0, 10 and 20. Here (25+10)/11 =
                // 3 passes remove at 0, 9 and 18, since each earlier removal shifts the rest back
                // by one.
                for (int i = 0; i < (cipherText.Length + 10) / 11; i++)
                {
                    //10为间隔，由于上面的算法每隔10位加一位机密字符，所以每隔10位减一位机密字符，以获得原始字符。
                    temp = temp.Remove((i) * 10 - i, 1);
                }

                result = temp;
                return result;
            }

            return null;
        }

        public static string Encrypt(string text)
        {
            if (!string.IsNullOrEmpty(text))
            {
                string result = text;

                string temp = result;

                string guid = System.Guid.NewGuid().ToString();
                for (int i = 0; i < temp.Length; i++)
                {
                    if (i % 10 == 0)
                    {
                        //每隔10个，加一个字符，这个字符是从guid内随机获取的
                        Random rd = new Random((int)(DateTime.Now.Ticks >> (i / 10)));
                        // Next(0, 15) returns 0 to 14, so the filler is one of the first 15
                        // characters of the new GUID string.
                        int next = rd.Next(0, 15);
                        string insert = guid.Substring(next, 1);
                        result = result.Insert(i, insert);
                    }
                }

                return result;
            }

            return null;
        }
    }
}
