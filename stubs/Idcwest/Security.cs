// Stand-in for the Idcwest framework library (not to be had): the password hash.
using System.Security.Cryptography;
using System.Text;

namespace Idcwest.Security
{
    public static class Md5
    {
        /// <summary>The MD5 of the string's UTF-8 bytes, as lowercase hex.</summary>
        public static string getMd5Hash(string input)
        {
            using (MD5 md5 = MD5.Create())
            {
                StringBuilder hex = new StringBuilder();
                foreach (byte b in md5.ComputeHash(Encoding.UTF8.GetBytes(input)))
                    hex.Append(b.ToString("x2"));
                return hex.ToString();
            }
        }
    }
}
