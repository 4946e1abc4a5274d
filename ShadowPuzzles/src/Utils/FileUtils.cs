/*
 * Joins path parts and computes a file's MD5 digest as lowercase hexadecimal text.
 */
using System.IO;
using System.Text;
using System.Security.Cryptography;

namespace Utils {
  public static class FileUtils {
    public static string CombinePath(params string[] names) {
      // An empty array throws IndexOutOfRangeException, and Path.Combine drops earlier parts when
      // a later one is rooted.
      string result = names[0];
      for (int i = 1; i < names.Length; i++) {
        result = System.IO.Path.Combine(result, names[i]);
      }
      return result;
    }

    public static string GetMd5HashFromFile(string fileName) {
      if (!File.Exists(fileName)) {
        // A missing file yields an empty string rather than an exception.
        return string.Empty;
      }

      byte[] hash;
      using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
      using (MD5 md5 = new MD5CryptoServiceProvider()) {
        hash = md5.ComputeHash(fs);
      }

      StringBuilder sb = new StringBuilder();
      for (int i = 0; i < hash.Length; i++) {
        // "x2" gives two lowercase hex digits per byte, so the 16-byte MD5 becomes 32 characters.
        sb.Append(hash[i].ToString("x2"));
      }
      return sb.ToString();
    }
  }
}
