/*
 * Turns any object into XML with XmlSerializer and encrypts the bytes with AES, and reverses both
 * steps for a given type. Both directions go through Crypt with the same fixed key and IV, so
 * bytes written by ObjectToByteArray read back with ByteArrayToObject of the same type. The type
 * must meet XmlSerializer's needs: public members and a parameterless constructor.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;

public static class EncryptedXmlSerializer
{
    private static readonly byte[] key = Encoding.UTF8.GetBytes("OBROTRA.save.key");
    private static readonly byte[] iv = Encoding.UTF8.GetBytes("OBROTRA.save.iv.");

    public static byte[] ObjectToByteArray(object o)
    {
        using (MemoryStream stream = new MemoryStream())
        {
            new XmlSerializer(o.GetType()).Serialize(stream, o);
            return Crypt(stream.ToArray(), true);
        }
    }

    public static T ByteArrayToObject<T>(byte[] bytes)
    {
        using (MemoryStream stream = new MemoryStream(Crypt(bytes, false)))
        {
            return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
        }
    }

    private static byte[] Crypt(byte[] data, bool encrypt)
    {
        using (Aes aes = Aes.Create())
        {
            aes.Key = key;
            aes.IV = iv;
            using (ICryptoTransform transform = encrypt ? aes.CreateEncryptor() : aes.CreateDecryptor())
            {
                // Aes.Create defaults to CBC with PKCS7 padding, so damaged bytes usually throw
                // here; MobileSaveLoadManager catches that.
                return transform.TransformFinalBlock(data, 0, data.Length);
            }
        }
    }
}
