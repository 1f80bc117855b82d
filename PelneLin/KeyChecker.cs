/*
 * Decodes the fixed strings used throughout the program and checks licence keys. A key holds
 * Base64 text between two marker strings, which decodes to an XML document carrying an XML
 * signature. That signature is checked against an RSA public key read from an embedded resource.
 * Verify fills in the name and number outputs, or an error message, and returns whether the checks
 * passed.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Text;
using System.Reflection;
using System.Resources;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.XPath;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;

namespace PelneLin {
	class KeyChecker {
	// Convert pseudo-URL-64 to true Base64
	public static string Decode( string s ) {
		// After these replacements the text is standard Base64. Each decoded byte is then raised
		// by 7, wrapping past 255 (for example 0x41 becomes 0x48), and the bytes are read as
		// ASCII.
		s = s.Replace( " ", "" ).Replace( '-', '/' ).Replace( ',', '+' ).Replace( '.', '=' );
		byte[] bytes = Convert.FromBase64String( s );
		for( int i = 0; i < bytes.Length; i++ ) bytes[i] += 7;
		return ASCIIEncoding.ASCII.GetString( bytes );
	}
	public static bool Verify( string orig, out string name, out string num,
	out string error ) {
		name = "";
		num = "";
		error = "";
		Stream s = Assembly.GetExecutingAssembly().GetManifestResourceStream
			( Decode("Pmd t a2Ja Z0xobmtcXkxeWmt c YSdCZ 19oJ2BiXw..") );
		StreamReader sr = new StreamReader( s );
		string publicKey = sr.ReadToEnd();
		sr.Close();
		RSACryptoServiceProvider rsa = new RSACryptoServiceProvider();
		rsa.FromXmlString( publicKey );
		string startToken = Decode
			( "Ji YmGT5nb Wti Wm cZTGhua1 xeGUxeWmtcY Rl F Y l xe Z2xeGTtlaFxkGSYmJg.." );
		string endToken = Decode
			( "JiYm GT 5nXRloXxk, Z2 1rYlpnGUxob m tcXh lMXlprXGEZRWJcXmdsXhk 7ZWhcZBkmJiY." );
		int start = orig.IndexOf( startToken );
		int end = orig.IndexOf( endToken );
		// Both markers must be present, with the start marker before the end marker; otherwise the
		// error shows the expected layout.
		if( start == -1 || end == -1 || start > end ) {
			error = Decode( "U mhuaxllYl xeZ2xe GW RechlibBl n a " +
"G0Zb1plYl0n GRlCb Rl sY Whu ZV 0ZZWhoZ BlsaGZebWFiZ2AZZ WJkXhltYWJsMwYDBgM." ) +
startToken +
Decode( "Bg M 6" +
"Wj tbPFw9XT5eP19AYEFh " +
"QmJDY0R kRWVGZkdnSGh" +
"Ja U p qS 2t M bE1tTm 5" +
"P b1BwUXFSc lNz BgM6WjtbPFw9 XT 5eP19AYEFh " +
"QmJDY0RkR WVGZkd nSGhJa" +
"UpqS2tM bE1tTm5Pb" +
"1BwUXFSclNzBgM 6WjtbPFw9XT5eP19AYEFh" +
"QmJD Y0R kR W VGZkd nSGhJaUpqS2tMbE1tTm5Pb1BwUXFSclNzBgM." ) +
endToken;
			return false;
		}
		// Both encodings throw an exception instead of putting in replacement characters, so bad
		// input is rejected rather than silently changed.
		Encoding noFallback = Encoding.GetEncoding
			( 65001, EncoderFallback.ExceptionFallback, DecoderFallback.ExceptionFallback );
		Encoding latin1 = Encoding.GetEncoding
			( 1252, EncoderFallback.ExceptionFallback, DecoderFallback.ExceptionFallback );
		string xmlString;
		try {
			start += startToken.Length;
			// The text between the markers is trimmed, decoded from Base64 and read as strict
			// UTF-8; any failure becomes the error result.
			orig = orig.Substring( start, end - start).Trim();
			byte[] b64data = Convert.FromBase64String( orig );
			xmlString = noFallback.GetString( b64data, 0, b64data.Length );
		}
		catch( Exception ex ) {
			error = Decode
				( "RWJcXmdsXhlfWmJlXl 0Zb Wg ZXV5caF1eMxk." ) + ex.Message;
			return false;
		}
		XmlDocument doc;
		try {
			doc = new XmlDocument();
			// With no resolver, external DTDs and entities are never fetched while the document is
			// parsed.
			doc.XmlResolver = null;
			doc.LoadXml( xmlString );
		}
		catch( Exception ex ) {
			error = Decode("RWJ" +
		"cXmd sX hldXlxoXV5dGUhEJ R lbbm0Z " +
		"X1pi ZV5dGW1oGWl" +
		"aa2xeGVFGRTMZ" ) + ex.Message;
			return false;
		}
		try {
			SignedXml signedXml = new SignedXml( doc );
			// Only the first matching element is used. If none exists, the [0] index throws, and
			// the catch at 603 turns that into the error result.
			XmlNode sig = doc.GetElementsByTagName
				( Decode( "TGJgZ 1ptbmte" ),
				  Decode( "YW1taT M oKHBwcCdwLC doa2A oKykp " +
				"KSgp Mih xZ mVdbGJgHA.." ))[0];
			signedXml.LoadXml( (XmlElement)sig );
			name = doc.GetElementsByTagName( Decode( "Z1pmXg.." ))[0].InnerText;
				try {
					// Turns the name's characters back into code page 1252 bytes and reads those
					// bytes as UTF-8, which repairs UTF-8 text that was earlier read as 1252. If
					// that fails, the name is kept as it was.
					name = noFallback.GetString( latin1.GetBytes( name.ToCharArray() ));
				} catch( ArgumentException ) {}
			num = doc.GetElementsByTagName( Decode( "bF5rYlpl" ))[0].InnerText;
			string isVirtual = doc.GetElementsByTagName
				( Decode( "XGhuZ20." ))[0].InnerText;
			if( isVirtual != Decode( "Kg.." )) name += Decode( "GSE." ) + isVirtual + Decode( "GW5sXmtsIg.." );
			// name and num are already filled in before the signature is checked, so they can hold
			// values even when the method returns false.
			if( !signedXml.CheckSignature( rsa )) {
				error = Decode
					( "RWJcXmdsXhlsYmBnW m1 u a14Z b1pl Yl1abWJoZxlf WmJlXl0n" );
				return false;
			}
			return true;
		}
		catch( Exception ex ) {
			error = Decode( "RWJcX" +
		"md" +
		"sX" +
		"hld" +
		"Xlxo" +
		"XV5" +
		"dGVp" +
		"nX" +
		"RlR" +
		"RkUZ" +
		"aVp" +
		"rbF" +
		"5d" +
		"JRlb" +
		"b" +
		"m0Z" +
		"X1pi" +
		"ZV5" +
		"dGW1o" +
		"GW9a" +
		"ZWJ" +
		"dWm1eMxk." ) + ex.Message;
			return false;
		}
	}
}
}
