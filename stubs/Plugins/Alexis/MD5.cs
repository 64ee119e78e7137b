// Stand-in for the MD5 helper of the Alexis Windows Phone social library. A plain stand-in, not
// that library: it hands on to System.Security.Cryptography.
using System.Text;

namespace Alexis.WindowsPhone.Social.Helper
{
    public static class MD5
    {
        /// <summary>The MD5 digest of the UTF-8 bytes of text, as 32 lowercase hex digits.</summary>
        public static string GetMd5String(string text)
        {
            byte[] hash = System.Security.Cryptography.MD5.HashData(Encoding.UTF8.GetBytes(text ?? ""));
            StringBuilder sb = new StringBuilder(hash.Length * 2);
            foreach (byte b in hash)
            {
                sb.Append(b.ToString("x2"));
            }
            return sb.ToString();
        }
    }
}
