// Stand-in for the maker's crash-report server (not the real one): listens on this machine only, takes the
// crash report dialog's POST (dump, email and comments, form-encoded in code page 1252), appends the three
// fields to a file it names on the console, and answers "Crash report received".
//   mono CrashReportServer.exe [port [file]]
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace CrashReportServer
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			int port = args.Length > 0 ? int.Parse(args[0]) : 8471;
			string file = Path.GetFullPath(args.Length > 1 ? args[1] : "crash-reports.txt");
			HttpListener listener = new HttpListener();
			listener.Prefixes.Add("http://localhost:" + port + "/");
			listener.Start();
			Console.WriteLine("Listening on http://localhost:" + port + "/ and appending crash reports to " + file);
			Encoding encoding = Encoding.GetEncoding(1252);
			while (true)
			{
				HttpListenerContext context = listener.GetContext();
				Dictionary<string, string> fields = new Dictionary<string, string>();
				using (StreamReader reader = new StreamReader(context.Request.InputStream, encoding))
					foreach (string pair in reader.ReadToEnd().Split('&'))
					{
						int equals = pair.IndexOf('=');
						if (equals > 0) fields[pair.Substring(0, equals)] = WebUtility.UrlDecode(pair.Substring(equals + 1));
					}
				string value;
				StringBuilder report = new StringBuilder("=== " + DateTime.Now.ToString("u") + "\n");
				foreach (string name in new[] { "email", "comments", "dump" })
					report.Append(name).Append(": ").Append(fields.TryGetValue(name, out value) ? value : "(missing)").Append('\n');
				File.AppendAllText(file, report.ToString());
				Console.WriteLine("Crash report from " + report.ToString().Split('\n')[1]);
				byte[] bytes = encoding.GetBytes("Crash report received");
				context.Response.ContentType = "text/plain; charset=windows-1252";
				context.Response.ContentLength64 = bytes.Length;
				context.Response.OutputStream.Write(bytes, 0, bytes.Length);
				context.Response.Close();
			}
		}
	}
}
