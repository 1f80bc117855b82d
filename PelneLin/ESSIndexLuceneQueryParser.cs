using System.Collections.Generic;

using Lucene.Net.QueryParsers;
using Lucene.Net.Analysis;
using Lucene.Net.Analysis.Standard;
using QP = Lucene.Net.QueryParsers.Classic.QueryParser;

namespace PelneLin
{
	/// <summary>
	/// One parsed piece of a query. startChar is an offset into the trimmed query text; each
	/// token's startChar is relative to the part's own text.
	/// </summary>
	public class ESSQueryPart
	{
		public ESSQueryPartType type = ESSQueryPartType.QP_QUERY;

		public int queryIndex; // 0=original,1=secondary
		public int startChar; // where did it start in the original query string?

		// these fields will be filled in only if not filtered
		// they can be out of order as well, for example if a field/colon filter preceded a token
		//
		public string field = null;
		public string text = null; // subject of the filter. could be a wildcard, or a field search.
		public List<ESSQueryPartToken> tokens = new List<ESSQueryPartToken>();
	}

	public class ESSQueryPartToken
	{
		public string text;
		public int startChar;

		public ESSQueryPartToken(string t, int sc)
		{
			text = t;
			startChar = sc;
		}
	}
}
