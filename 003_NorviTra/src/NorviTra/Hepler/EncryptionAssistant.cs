/*
 * Encrypts a file with AES in CBC mode with PKCS7 padding, writing it as a small header plus
 * ciphertext, and turns such a file back into a decrypted XML copy. GetEncryptFile hashes the
 * current Unix time in milliseconds with SHA-1 to get a seed text, then hashes that seed with MD5
 * to get the key text. It takes the key text's first and last eight characters as the IV and
 * stores only the seed in the header, so GetDecryptFile can repeat the same MD5 and IV steps. The
 * output layout is one marker byte, one header-length byte, the seed bytes, then the ciphertext.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using System.Xml;

namespace NorviTra.Hepler
{
    /// <summary>
    /// Encrypts and decrypts files with AES, keeping the key seed in a short file header.
    /// </summary>
    public class EncryptionAssistant
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool GetDecryptFile(ref string filepath)
        {
            var guid = Guid.NewGuid().ToString();
            var datetimestring = DateTime.Now.ToString(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(27238));
            byte[] filebytes = ReadFileBytes(filepath);
            if (filebytes == null)
                return true; 
            // Byte 1 holds the seed length written by GetEncryptFile; the seed starts at offset 2
            // and the ciphertext at 2 + headerlen, so a 20-byte seed puts the ciphertext at offset
            // 22.
            int headerlen = filebytes[1];
            byte[] header = new byte[headerlen];

            Array.Copy(filebytes, 2, header, 0, headerlen);
            // The seed bytes are turned back into text and hashed the same way GetEncryptFile
            // hashed its seed. GetHexString must reproduce the exact text GetHex packed, or the
            // key and IV differ and decryption fails.
            string headtext = GetHexString(header);
            string password = GetDecryptPassword(headtext);
            string iv = GetIV(password);

            byte[] cipher = new byte[filebytes.Length - headerlen - 2];
            Array.Copy(filebytes, 2 + headerlen, cipher, 0, cipher.Length);

            string value = DecryptAESString(cipher, password, iv);
            byte[] array2 = DecryptAES(cipher, password, iv);
            // The plaintext copy goes into a folder under the application base directory, created
            // if absent, and keeps the original file name. The ref parameter is then pointed at
            // that copy.
            string text = AppDomain.CurrentDomain.BaseDirectory + vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(28878);
            Directory.CreateDirectory(text);
            string text2 = text + Path.GetFileName(filepath);
            EncryptionAssistant.WriteXml(text2, array2);
            filepath = text2;

            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool GetEncryptFile(string filePath, string outfilePath, bool isDelete = true)
        {
            byte[] HexData;
            int headdatalen;
            string EKeyPassword;
            string DKeyPassword;
            string iv;
            byte[] Cipher;
            byte[] filebytes = ReadFileBytes(filePath);

            if (filebytes == null)
                return false;

            // Key material comes only from the current time; the derived key text and IV are never
            // stored, since the decrypting side rebuilds them from the seed.
            EKeyPassword = GetPassword();
            DKeyPassword = GetDecryptPassword(EKeyPassword);
            iv = GetIV(DKeyPassword);
            Cipher = EncryptAES(filebytes, DKeyPassword, iv);
            // GetHex packs two hex digits per byte, so the header is half the seed text length and
            // has to fit in the single length byte written below.
            headdatalen = (EKeyPassword.Length / 2);
            HexData = GetHex(EKeyPassword);


            byte[] FileHexData = new byte[Cipher.Length + 2 + headdatalen];
            // Fixed first byte of the layout; GetDecryptFile reads the length from byte 1 and the
            // data after it.
            FileHexData[0] = 0x1A;
            FileHexData[1] = (byte)headdatalen;

            Array.Copy(HexData, 0, FileHexData, 2, HexData.Length);

            Array.Copy(Cipher, 0, FileHexData, 2 + HexData.Length, Cipher.Length);

            WriteBytes(outfilePath, FileHexData);

            // The source file is removed only after the encrypted output has been written.
            if (isDelete)
                File.Delete(filePath);

            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte[] EncryptAES(byte[] plain, string password, string iv)
        {
            byte[] encrypted;
            byte[] _plain = plain;
            byte[] _password = Encoding.UTF8.GetBytes(password);
            byte[] _iv = Encoding.UTF8.GetBytes(iv);

            using (Aes aesAlg = Aes.Create())
            {
                aesAlg.KeySize = 256;
                aesAlg.BlockSize = 128;
                aesAlg.Padding = PaddingMode.PKCS7;

                aesAlg.Mode = CipherMode.CBC;
                // The UTF-8 bytes of password and iv are used directly, so they must form a valid
                // AES key length (16, 24 or 32 bytes) and exactly 16 IV bytes, or setting Key or
                // IV throws.
                aesAlg.Key = _password;
                aesAlg.IV = _iv;
                ICryptoTransform encryptor = aesAlg.CreateEncryptor(aesAlg.Key, aesAlg.IV);
                encrypted = encryptor.TransformFinalBlock(_plain, 0, _plain.Length);
            }
            return encrypted;

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetPassword()
        {
            // Milliseconds since the Unix epoch in UTC, as a decimal string; 1000 ms after the
            // epoch gives "1000", which is then hashed.
            var t = (DateTime.UtcNow - new System.DateTime(1970, 1, 1, 0, 0, 0, 0));
            Int64 timestamp = Convert.ToInt64(t.TotalMilliseconds);
            string vString1 = timestamp.ToString();

            return Sha1Signature(vString1);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string Sha1Signature(string str)
        {
            return Sha1Encrypt(str, Encoding.UTF8);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string Sha1Encrypt(string source, Encoding encoding = null)
        {
            var algorithm = SHA1.Create();
            byte[] hash = algorithm.ComputeHash((encoding ?? Encoding.UTF8).GetBytes(source));
            StringBuilder sbuilder = new StringBuilder();
            for (int i = 0; i < hash.Length; i++)
                sbuilder.Append(hash[i].ToString(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(12496)));
            algorithm.Clear();
            return sbuilder.ToString();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string DecryptAESString(byte[] encryptedByte, string password, string iv)
        {
            var plainbyte = DecryptAES(encryptedByte, password, iv);
            return Encoding.UTF8.GetString(plainbyte);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte[] DecryptAES(byte[] encryptedByte, string password, string iv)
        {
            byte[] plain = null;
            byte[] _plain = encryptedByte;
            byte[] _password = Encoding.UTF8.GetBytes(password);
            byte[] _iv = Encoding.UTF8.GetBytes(iv);

            using (Aes aesAlg = Aes.Create())
            {
                aesAlg.KeySize = 256;
                aesAlg.BlockSize = 128;
                aesAlg.Padding = PaddingMode.PKCS7;

                aesAlg.Mode = CipherMode.CBC;
                aesAlg.Key = _password;
                aesAlg.IV = _iv;
                ICryptoTransform decryptor = aesAlg.CreateDecryptor(aesAlg.Key, aesAlg.IV);
                try
                {
                    // A wrong key, a wrong IV or damaged ciphertext usually fails the PKCS7
                    // padding check and throws, which is turned into a null result.
                    plain = decryptor.TransformFinalBlock(_plain, 0, _plain.Length);
                }
                catch (Exception)
                {
                    return null;
                }
            }
            return plain;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetIV(string input)
        {
            // Takes the first 8 and last 8 characters, 16 in all, giving a 16-byte IV for the
            // 128-bit block when the text is ASCII. For "0123456789abcdefXYZ" this yields
            // "01234567bcdefXYZ"; input shorter than 8 characters throws.
            return input.Substring(0, 8) + input.Substring(input.Length - 8);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetMD5HashByLower(string input)
        {
            using (MD5 md5Hash = MD5.Create())
            {
                byte[] data = md5Hash.ComputeHash(Encoding.UTF8.GetBytes(input));
                StringBuilder sBuilder = new StringBuilder();
                for (int i = 0; i < data.Length; i++)
                {
                    sBuilder.Append(data[i].ToString(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(12496)));
                }
                return sBuilder.ToString();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetDecryptPassword(string password)
        {
            // The same MD5 step serves both directions, so encryption and decryption derive
            // identical key text from a given seed.
            return GetMD5HashByLower(password);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte[] GetHex(string hexString)
        {
            // An odd-length string gets one leading '0' so the digits pair up: "abc" becomes
            // "0abc" and yields {0x0A, 0xBC}, and "1a2b" yields {0x1A, 0x2B}. A non-hex character
            // makes Convert.ToByte throw.
            hexString = hexString.PadLeft(hexString.Length + (hexString.Length % 2), '0');
            byte[] bytes = new byte[hexString.Length / 2];
            for (int i = 0; i < hexString.Length; i += 2)
            {
                bytes[i / 2] = Convert.ToByte(hexString.Substring(i, 2), 16);
            }
            return bytes;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetHexString(byte[] byteArray)
        {
            StringBuilder sb = new StringBuilder(byteArray.Length * 2);
            foreach (byte b in byteArray)
            {
                sb.Append(b.ToString(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(12496)));
            }
            return sb.ToString();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte[] ReadFileBytes(string filePath)
        {
            return File.ReadAllBytes(filePath);
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void WriteBytes(string filePath, byte[] byteArray)
        {
            // FileMode.Create replaces any existing file at filePath.
            using (FileStream fs = new FileStream(filePath, FileMode.Create))
            {
                using (BinaryWriter writer = new BinaryWriter(fs))
                {
                    writer.Write(byteArray);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void WriteXml(string filePath, byte[] byteArray)
        {
            try
            {
                // The bytes are parsed as XML and re-saved through XmlDocument, so content that
                // does not parse writes no file, and the error only reaches the console.
                using (MemoryStream stream = new MemoryStream(byteArray))
                {
                    using (XmlReader reader = XmlReader.Create(stream))
                    {
                        XmlDocument xmlDoc = new XmlDocument();
                        xmlDoc.Load(reader); // 加载 XML 内容
                        xmlDoc.Save(filePath); // 保存 XML 内容到文件
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
    }
}
