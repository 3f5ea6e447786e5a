/*
 * Encrypts a string with an RSA public key held in the code and returns the ciphertext as Base64.
 * RSAEncrypt parses the key XML through StringToKey, loads it into one static provider, then
 * encrypts the input's UTF-16 bytes.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;


namespace CytaRex.Helpers
{
    class CryptoSystemsHelpers
    {
        /// <summary>
        /// Shared by all calls; RSAEncrypt imports the key into it again on every call.
        /// </summary>
        private static readonly RSACryptoServiceProvider publickey = new RSACryptoServiceProvider();

        /// <summary>
        /// The XML holds only Exponent and Modulus, so this yields a public-only key.
        /// </summary>
        private static RSAParameters StringToKey(string _key)
        {

            var sr = new StringReader(_key);

            var xs = new XmlSerializer(typeof(RSAParameters));

            return (RSAParameters)xs.Deserialize(sr);

        }
        

        public static string RSAEncrypt(string DataToBeEncrypted)
        {
            try
            {
                var _public_key ="<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n" +
                            "                            <RSAParameters xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r\n" +
                            "                              <Exponent>AQAB</Exponent> " +
                            "<Modulus>ssYr26MHujwd2PGXlNdDNWxboYmOrKyH1IZ84r3Oa+1Xs65qg4skRAxKbGaYb33McIWbtdCym3hpof2Hm4+A5DuGyksy1O1PZmfQCEIRWp9Yx/CpjXap+YsF/H5pozzbkKcTL7fNme6eM/Nn7HFh5PcN01M3DNg+2pvA+c0kzzVe76exwmAOB9HyqbNsMXXxfMSExV4cRahfpHB6PkB131lckpgyU4W1MUbn/09VpGiikeq5DsnyHacTFjf8N/iwR/MELazHOLtJQBpn558DS7Mvp8sGhRIRuztVYHU89JhsnQhSoKFKF8MnGShqRs2SjRHwUNAOWpWgXszxhFyOaQ==</Modulus> " +
                            " </RSAParameters>";
                RSAParameters publicKeyParm = StringToKey(_public_key);
                publickey.ImportParameters(publicKeyParm);
                // UTF-16 uses two bytes per character, which counts against the RSA block size.
                var bytesPlainTextData = System.Text.Encoding.Unicode.GetBytes(DataToBeEncrypted);
                // false selects PKCS#1 v1.5 padding, not OAEP.
                return Convert.ToBase64String(publickey.Encrypt(bytesPlainTextData, false));
                
            }
            catch (CryptographicException e)
            {
                Console.WriteLine(e.StackTrace);
                // Null signals failure, such as input too long for one block; other exception
                // types propagate.
                return null;
            }
        }
    }
}
