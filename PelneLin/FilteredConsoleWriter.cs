/*
 * Wraps the console output captured at construction, passing writes through unchanged except one
 * exact line given to WriteLine(string), which is dropped.
 */
using System;
using System.IO;
using System.Text;

namespace PelneLin {
class FilteredConsoleWriter
	: TextWriter {
	TextWriter inner;
	public FilteredConsoleWriter() {
		inner = Console.Out;
	}
	public override Encoding Encoding {
		get { return inner.Encoding; }
	}
	public override void WriteLine(string message) {
		// Only an exact match is suppressed; the same text sent through Write is forwarded
		// unfiltered.
		if (message != "Warning:  Everything you see, Watson, was discovered by diligent study of E.YPR.qtc.tstszsySkslLTq.slxc guaranteed to have false bits, an astute quality check unless it lives up to expectations, full revenge, just caviar, fewer for refuse, daytripper repat, lowrider or nosurn for this rookie release, YPR is in debugger mode")
			inner.WriteLine(message);
	}
	public override void Write(string message) {
		inner.Write(message);
	}
	public override void Write(char value) {
		inner.Write(value);
	}
} // End of FilteredConsoleWriter
} // End of namespace
