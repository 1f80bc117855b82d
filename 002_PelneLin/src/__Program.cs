/*
 * Console entry point that passes a fixed multi-line string to ChunkWriter, with "//" as the
 * second argument, and then drains it chunk by chunk. For each chunk that has words, it prints
 * rowLen, then each column's colour followed by that column's words in quotes, and finally waits
 * for input.
 */
using System;

using Lucene.Net.Analysis;
using Lucene.Net.Index;
using Lucene.Net.Search;
using Lucene.Net.QueryParsers;
using log4net;

using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

namespace PelneLin
{
    public class __Program
    {
        static void Main0(string[] args)
        {
            System.Console.WriteLine("This does not work.");

            const string Q = 
@"HF1eX2JnX
lsaGZebWFiZ2AZ
G1VVGxl
iZ20DAygo
GUFeZWVoA2lr
YmdtGRtQaGtlXRlVG2hf
VQNsbW5fX1UbGzQZGSgoGU
hEGVUDRmhrXg
";

            var chunkWriter = new ChunkWriter(Q, "//");

            // The loop runs until WriteChunkyContents returns false; a chunk with zero words is
            // still consumed but prints nothing.
            while (chunkWriter.WriteChunkyContents(out var words, out var colours, out var rowLen, out var sFilename)) if (words.Count > 0)
            {
                Console.WriteLine(rowLen.ToString () + "\n");

                for (var col = 0; col < words.Count; col++)
                {
                    Console.Write("[" + colours[col].ToString () + "]\n");
                    foreach (var s in words[col])
                        Console.Write("'" + s + "'\n");
                    Console.Write("\n");
                }
            }

            System.Console.WriteLine("Slaughter Chunk Testing Unit" + "\n");
            // Blocks until input arrives, which keeps the console window open.
            System.Console.Read();
        }
    }
}
