/*
 * Turns scrambled string constants back into text and checks signed authorization codes.
 * Unscramble undoes a base64 variant and a fixed byte shift, and Decode checks a code: it loads an
 * RSA key from an embedded resource, cuts the base64 text between a begin marker and an end
 * marker, decodes it as strict UTF-8 XML, reads the name, number and an extra field from it, and
 * verifies the XML signature with the key. Every alias name and one-line wrapper here forwards to
 * one of these two methods.
 */
global using zz558z = PelneLin.Code_Decoder;
global using zz553z = PelneLin.Code_Decoder;
global using zz237z = PelneLin.Code_Decoder;
global using StringDecoder = PelneLin.Code_Decoder;
global using Strings = PelneLin.Code_Decoder;
global using StringProtection = PelneLin.Code_Decoder;
global using StringCipher = PelneLin.Code_Decoder;
global using Utilities = PelneLin.Code_Decoder;
global using ProtectedStrings = PelneLin.Code_Decoder;
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography.Xml;
using System.Xml;
using System.Security.Cryptography;
namespace PelneLin
{
	/////////////////////////////////////////////////////////////////////////////////////////
	// Code_Decoder
	//
	// Description:
	//   Decodes and checks authorization codes.
	/////////////////////////////////////////////////////////////////////////////////////////
	internal class Code_Decoder
	{
		/////////////////////////////////////////////////////////////////////////////////////////
		// Unscramble
		//
		// Description:
		//   Turns a scrambled string constant back into its text.
		/////////////////////////////////////////////////////////////////////////////////////////
		public static string zz1af4zz(string s) { return Unscramble(s); }
		/// <summary>
		/// Each of these string aliases returns exactly what Unscramble returns.
		/// </summary>
		public static string Decode(string s) { return Unscramble(s); }
		public static string decode(string s) { return Unscramble(s); }
		public static string MungeString(string s) { return Unscramble(s); }
		/// <summary>
		/// Each of these three aliases forwards to the four-argument Decode, with the same outputs
		/// and result.
		/// </summary>
		public static bool zz559z(string orig, out string name, out string num, out string error) { return Decode(orig, out name, out num, out error); }
		public static bool zz238z(string orig, out string name, out string num, out string error) { return Decode(orig, out name, out num, out error); }
		public static bool CheckKey(string orig, out string name, out string num, out string error) { return Decode(orig, out name, out num, out error); }

		public static string Unscramble(string s)
		{
			// Spaces are removed first, so constants may hold stray spaces, and '-', ',' and '.'
			// are mapped back to the '/', '+' and '=' of standard base64.
			s = s.Replace(" ", "").Replace('-', '/').Replace(',', '+').Replace('.', '=');
			// Text that is not valid base64 after the mapping throws a FormatException here, which
			// is not caught in this method.
			byte[] bytes = Convert.FromBase64String(s);
			// Each byte is raised by 7 (for example 90 becomes 97), and in the default unchecked
			// context a byte of 250 wraps around to 1.
			for (int i = 0; i < bytes.Length; i++) bytes[i] += 7;
			// ASCII decoding turns any byte above 127 into '?'.
			return Encoding.ASCII.GetString(bytes);
		}

		/////////////////////////////////////////////////////////////////////////////////////////
		// Decode
		//
		// Description:
		//   Checks an authorization code.
		/////////////////////////////////////////////////////////////////////////////////////////
		public static bool Decode(string orig, out string name, out string num, out string error)
		{
			// The outputs are cleared first so that every return path leaves them assigned, but a
			// false result after the signature check can still carry a filled name and num.
			name = "";
			num = "";
			error = "";

			// This step and the key loading sit outside every try block, so a missing resource or
			// bad key XML throws to the caller instead of returning false.
			Stream s = typeof(Code_Decoder).Assembly.GetManifestResourceStream(Unscramble("Pmdt a2Ja Z 0xo bmtc XkxeWm tcYSdCZ19oJ2BiXw.."));
			StreamReader r = new StreamReader(s); 
			string xmlKey = r.ReadToEnd(); 
			r.Close();

			RSACryptoServiceProvider Key = new RSACryptoServiceProvider();
			// The key comes from XML text, and CheckSignature below only needs its public
			// parameters.
			Key.FromXmlString(xmlKey);

			string begin = Unscramble("JiYmGT5n b W t iWm cZTGhua1xeGUxeWmtc YRlFYl xeZ2xe G TtlaFxkGSYmJg..");
			string end = Unscramble("JiYmGT5nXRloXxk, Z21rYlpnGUxobmtcXhlMXlprXGEZRWJ cXm dsXhk7ZWh cZ BkmJiY.");
			int beginIndex = orig.IndexOf(begin);
			int endIndex = orig.IndexOf(end);
			// Only the first match of each marker counts, and the end marker must come after the
			// begin marker, otherwise the error text shows the expected layout.
			if (beginIndex == -1 || endIndex == -1 || beginIndex > endIndex) 
			{
				error = (
					Unscramble("U mhuaxl lYlxeZ2xeGWRechl i bB lna G0 Z b1plY l0nG RlCbRlsYWhu ZV 0ZZWhoZBlsaGZebWF iZ2 AZZWJkXhltYWJsMwYDBgM.") + begin 
					+ Unscramble("Bg M6 WjtbPFw9XT5e P19AY EFhQmJDY0R kR WVGZ kdnSGhJaUpqS2tMbE1 tT m 5Pb1Bw UXFSc lNzBgM6Wjtb PFw9XT5eP19AY EFhQ mJDY0RkRWVG Zkd n SGh JaU p qS 2 tMbE1tT m5Pb1BwUXFSclNzBg M6Wjt bPFw9XT5 eP19AYEFh QmJ DY0 Rk RW VGZkdnSGhJaUpqS2tMbE1tTm5Pb1BwUXFSclNzBgM.") 
					+ end
				);
				return false; 
			}
			string xml;
			// Both encodings throw instead of substituting characters, so bytes that are not valid
			// UTF-8 end up in the catch block below.
			Encoding utf8 = Encoding.GetEncoding(65001, EncoderFallback.ExceptionFallback, DecoderFallback.ExceptionFallback);
			Encoding windows1252 = Encoding.GetEncoding(1252, EncoderFallback.ExceptionFallback, DecoderFallback.ExceptionFallback);
			try {
				// For example, with begin found at 10 and 20 characters long, start is 30, and an
				// end marker at 100 gives a 70-character body, which Trim then strips of
				// surrounding whitespace.
				int start = beginIndex + begin.Length;
				orig = orig.Substring(start, endIndex - start).Trim();
				byte[] bytes = Convert.FromBase64String(orig);
				xml = utf8.GetString(bytes, 0, bytes.Length);
			}
			catch (Exception codeProblem) 
			{
				error = Unscramble("RWJ cXmdsX hlfWmJlXl0Zb WgZXV5caF1eMxk.") + codeProblem.Message;
				return false;
			}
			XmlDocument XmlDoc = new XmlDocument();
			// A null resolver stops external entities and DTDs from being fetched while the code's
			// XML is parsed.
			XmlDoc.XmlResolver = null;
			try {
				XmlDoc.LoadXml(xml); 
			}
			catch (Exception xmlProblem) 
			{
				error = Unscramble("R WJcXmdsXhldXlxoXV5 dGUhEJR lbbm0ZX1piZV5 dGW1oG Wlaa2x eGVFGRTMZ") + xmlProblem.Message;
				return false;
			}

			// Verify signature
			try {
				SignedXml signedXml = new SignedXml(XmlDoc); 
				// The first signature element in the namespace is taken, and if none exists the
				// null element makes LoadXml throw into the catch below.
				XmlNode s1 = XmlDoc.GetElementsByTagName(Unscramble("TGJ g Z1ptbmte"), Unscramble("YW1taT MoK HBw c CdwL Cdo a2AoKykp K SgpM i hxZmVdbGJgHA.."))[0]; 
				signedXml.LoadXml((XmlElement)s1); 

				// A missing element makes the indexer return null, and the resulting exception is
				// reported through the outer catch.
				name = XmlDoc.GetElementsByTagName(Unscramble("Z1pmXg.."))[0].InnerText;
				try
				{
					// This repairs a name whose UTF-8 bytes were read as Windows-1252 characters
					// (for example "Ã©" becomes "é"). If the name can't round-trip, the fallback
					// exceptions, which are ArgumentExceptions, are ignored and the name is kept.
					name = utf8.GetString(windows1252.GetBytes(name.ToCharArray()));
				}
				catch (ArgumentException)
				{
				}
				num = XmlDoc.GetElementsByTagName(Unscramble("b F5r Ylpl"))[0].InnerText;
				string additional = XmlDoc.GetElementsByTagName(Unscramble("XGhuZ20."))[0].InnerText;
				// The extra field is appended to the name, between two fixed pieces of text,
				// unless it equals a fixed value.
				if (additional != Unscramble("Kg..")) name += Unscramble("GSE.") + additional + Unscramble("G W 5sXmtsIg..");

				// The fields are read before this check, so on failure name and num hold values
				// from a document that did not verify.
				if (signedXml.CheckSignature(Key))
				{
					return true;
				}
				else
				{
					error = Unscramble("RWJc X mds XhlsYmBnWm1ua14Zb 1 plYl1abW JoZxlfWmJlXl0n");
					return false;
				}
			}
			catch (Exception sigProblem) 
			{ 
				error = Unscramble("RWJcXmdsXh ldXlxoX V5 d GVpnXRlRRk U ZaVpr bF5dJRl bbm0 Z X 1 piZV5dGW1oGW9aZWJdWm1eMxk.") + sigProblem.Message;
				return false; 
			}
		}
	}
}
