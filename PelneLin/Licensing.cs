/*
 * Turns stored text into strings and checks licence keys. Decode strips spaces, maps '-', ',' and
 * '.' back to the Base64 characters '/', '+' and '=', decodes the Base64, and adds 7 to each byte
 * before reading the result as ASCII. CheckKey cuts the Base64 body out from between two marker
 * strings, decodes it as strict UTF-8, and parses it as XML. It then verifies the XML signature
 * against an RSA public key held in an embedded resource.
 */
namespace PelneLin {
    using System;
    using System.Runtime.CompilerServices;
    using System.IO;
    using System.Reflection;
    using System.Security.Cryptography;
    using System.Security.Cryptography.Xml;
    using System.Text;
    using System.Xml;
    using ZetaLongPaths;

    internal class Licensing {

        /// <summary>
        /// Example: a decoded byte of 58 becomes 65, the ASCII letter A; byte addition wraps, so
        /// 250 becomes 1.
        /// </summary>
        public static string Decode(string s) {
            s = s.Replace(" ", "").Replace('-', '/').Replace(',', '+').Replace('.', '=');
            byte[] bytes = Convert.FromBase64String(s);
            for (int i = 0; i < bytes.Length; ++i) bytes[i] += 7;
            return Encoding.ASCII.GetString(bytes);
        }

        /// <summary>
        /// Returns true only when the signature checks, and error explains any failure. name and
        /// num are filled from the XML before that check, so they can hold values even when false
        /// is returned.
        /// </summary>
        public static bool CheckKey(string orig, out string name, out string num, out string error) {
            name = "";
            num = "";
            error = "";
            Stream resStream = typeof(Licensing).Assembly.GetManifestResourceStream(Decode("Pmdt a2Ja Z0x obmtcX kx eWmtcYSdCZ19oJ2BiXw.."));
            StreamReader sr = new StreamReader(resStream);
            string pubKeyXml = sr.ReadToEnd();
            sr.Close();
            RSACryptoServiceProvider rsaProvider = new RSACryptoServiceProvider();
            rsaProvider.FromXmlString(pubKeyXml);
            string beginToken = Decode("JiYmGT5nbWtiWmc Z TGhua1xeGUx eWmtc YRl FYl xeZ2xeG Tt la FxkGSYmJg..");
            string endToken = Decode("JiYmGT5nXRlo Xx k,Z21rY lp nGUxob mtcXhlMX l p rXGE Z R WJcXmdsXhk7ZWhcZBkmJiY.");
            int idx1 = orig.IndexOf(beginToken);
            int idx2 = orig.IndexOf(endToken);
            // Both markers have to be present, with the begin marker before the end marker.
            if (idx1 == -1 || idx2 == -1 || idx1 > idx2) {
                error = Decode("UmhuaxllYlxeZ 2xeGWR ec hlibBlnaG0Zb1pl Yl 0nGRlCbR lsYWhuZ V0 ZZW hoZBlsaGZ ebWFiZ2AZ ZWJkXh ltYWJsMwYDBgM.") + beginToken + Decode("BgM6 WjtbPFw 9 XT5eP19AY E Fh QmJDY0Rk RWVGZkdnSGhJa U pqS2tMbE1tT m5Pb1BwUX FS clNzBgM6Wj tbPF w9XT5eP 19A YEFhQ mJDY0RkR WVGZkdnSGhJ aUpq S2t Mb E1tTm5Pb1BwUXF SclNzBgM 6Wj tbPFw9XT5eP 19AYE FhQmJDY0Rk RWVGZ k dnSGhJaUpqS2tMbE1tTm5Pb1BwUXFSclNzBgM.") + endToken;
                return false;
            }
            // Exception fallbacks make invalid bytes throw instead of being replaced, so a damaged
            // key fails here rather than producing altered text.
            Encoding utf8 = Encoding.GetEncoding(65001, EncoderFallback.ExceptionFallback, DecoderFallback.ExceptionFallback);
            Encoding w1252 = Encoding.GetEncoding(1252, EncoderFallback.ExceptionFallback, DecoderFallback.ExceptionFallback);
            string sdoc;
            try {
                int begin = idx1 + beginToken.Length;
                orig = orig.Substring(begin, idx2 - begin).Trim();
                byte[] bytes = Convert.FromBase64String(orig);
                sdoc = utf8.GetString(bytes, 0, bytes.Length);
            } catch (Exception e) {
                error = Decode("RWJcXmd sX hlfWm JlXl0ZbWgZXV5caF1eMxk.") + e.Message;
                return false;
            }
            XmlDocument doc;
            try {
                doc = new XmlDocument();
                // With no resolver, loading can't pull in external DTDs or entities.
                doc.XmlResolver = null;
                doc.LoadXml(sdoc);
            } catch (Exception e) {
                error = Decode("RWJcXm dsXh ldXlxoXV5dGUh EJRlbbm0Z X1piZV5d G W1oGWla a2xeGVFGRTMZ") + e.Message;
                return false;
            }
            try {
                SignedXml signedXml = new SignedXml(doc);
                // The first element matching a decoded tag name and namespace is loaded into
                // SignedXml; if no such element exists, the exception goes to the catch below.
                XmlNode sig = doc.GetElementsByTagName(Decode("TGJgZ1pt bmte"), Decode("YW1t aTM oKHBwcC dwLCdoa2AoKyk pKSgpMihxZmVdbGJgHA.."))[0];
                signedXml.LoadXml((XmlElement)sig);
                name = doc.GetElementsByTagName(Decode("Z1pmXg.."))[0].InnerText;
                try {
                    // Repairs names stored as UTF-8 but read as Windows-1252: "Ã©" becomes the
                    // bytes C3 A9 and then "é". Text that can't make that round trip throws
                    // ArgumentException, and the name stays as read.
                    name = utf8.GetString(w1252.GetBytes(name.ToCharArray()));
                } catch (ArgumentException) {
                    // usual case, not exactly UTF8
                }
                num = doc.GetElementsByTagName(Decode("bF5rYlpl"))[0].InnerText;
                string sp = doc.GetElementsByTagName(Decode("X GhuZ20."))[0].InnerText;
                // When this field differs from one decoded value, it is appended to the name
                // between two decoded texts.
                if (sp != Decode("Kg..")) name = name + Decode("GSE.") + sp + Decode("GW5 sXmtsIg..");
                if (!signedXml.CheckSignature(rsaProvider)) {
                    error = Decode("RWJcXmdsXhlsYmB nWm1ua1 4Z b1 plYl1 a bWJoZ xlfWmJlXl0n");
                    return false;
                }
                return true;
            } catch (Exception e) {
                error = Decode("RW JcXmdsXhldXl xoX V5dGVpn X RlR RkUZaVprb F5dJRlbbm 0ZX1 piZV5dGW1oG W 9aZWJdWm1eMxk.") + e.Message;
                return false;
            }
        }

    }
}
