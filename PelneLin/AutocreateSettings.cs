/*
 * Plain settings holder: an index location, include and exclude lists, and flags for ignoring the
 * global lists.
 */
using System.Collections.Generic;
using System.Security;

namespace PelneLin {
    public class AutocreateSettings {

        public string indexLocation;
        public List<string> includeList;
        public List<string> excludeList;
        public bool ignoreGlobalInclusions;
        public bool ignoreGlobalExclusions;
    }
}
