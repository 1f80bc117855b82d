/*
 * Console check of Searcher against a local "db" index: it calls Search until it returns false,
 * skips rounds with no texts, and prints the searched-document count and each result line's colour
 * followed by its bracketed text parts.
 */
using System;
using System.Collections.Generic;
using ZetaLongPaths;
using Lucene.Net.Documents;

namespace PelneLin {
    public class __Program {
        // Just for correctness checking.
        private static void main(string[] args) {
            System.Console.WriteLine("Тестирование...");
            var searcher = new Searcher(@"db\", "db");
            List<List<string>> texts;
            List<Colour> colours;
            string id;
            int docsSearched;
            // texts and colours are parallel lists, so index i in each describes the same output
            // line.
            while (searcher.Search(out texts, out colours, out docsSearched, out id)) {
                if (texts.Count == 0) continue;
                System.Console.WriteLine(docsSearched + " docs searched.");

                for (int i = 0; i < texts.Count; i++) {
                    System.Console.Write(". " + colours[i] + " ");
                    foreach (string part in texts[i])
                        System.Console.Write("[" + part + "] ");
                    System.Console.Write("\r\n");
                }
            }

            System.Console.WriteLine("Закончено!");
            System.Console.Read();
        }
    }
}
