/*
 * Decides whether one token matches an identifier pattern, with case handling that depends on the
 * language. The first constructor call fills a static dictionary of comma-delimited word lists,
 * and Matches later reads that dictionary by language. When the match string is "OR", Matches
 * tests whether the token is in that language's list; otherwise it compares the token with the
 * match string directly. The lists are shared by every instance, and an instance must be
 * constructed before its Matches can run, so the dictionary is filled before any lookup.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PelneLin
{
    class IdentifierMatcher : Matcher
    {
        /// <summary>
        /// Constructor: just calls the base class constructor after doing a little static
        /// initializing.
        /// </summary>
        /// <param name="_s">The string to search for (typically a single identifier name).</param>
        /// <param name="_state">
        /// The State that errors when compiling this Matcher should refer to.
        /// </param>
        public IdentifierMatcher(string _s, State _state) : this(_s, _state, 1)
        {
            // Nothing more to do.
        }
        /// <summary>
        /// Passes numTokens to the base class unchanged; the shorter constructor supplies 1. The
        /// static table is built here so that an instance made through either constructor sees a
        /// filled dictionary.
        /// </summary>
        public IdentifierMatcher(string _s, State _state, int numTokens) : base(_s, _state, numTokens)
        {
            // The flag limits the table fill to the first construction; later instances reuse the
            // same dictionary entries.
            if (!s_initialised)
            {
                s_exclusions[Language.C] = k_ExcludeCKeywords;
                s_exclusions[Language.CPlusPlus] = k_ExcludeCPPKeywords;
                s_exclusions[Language.CSharp] = k_ExcludeCSharpKeywords;
                s_exclusions[Language.JSharp] = k_ExcludeJSharpKeywords;
                s_exclusions[Language.JScript] = k_ExcludeJScriptKeywords;
                // The VB and VBScript lists are lowercased here because Matches lowercases tokens
                // for those languages, so an entry such as "NA" has to be stored as "na" to be
                // found.
                s_exclusions[Language.VB] = k_ExcludeVBKeywords.ToLower();
                s_exclusions[Language.VBScript] = k_ExcludeVBScriptKeywords.ToLower();
                s_exclusions[Language.Naughty] = k_ExcludeNaughty;
                s_exclusions[Language.FSharp] = k_ExcludeFSharpKeywords;
                s_exclusions[Language.Python] = k_ExcludePythonKeywords;
                s_exclusions[Language.PHP] = k_ExcludePHPKeywords;
                s_exclusions[Language.SQL] = k_ExcludeSQLKeywords;
                // CSS, HTML and XML still get entries so that the dictionary lookup in Matches
                // finds a key for them.
                s_exclusions[Language.CSS] = "";
                s_exclusions[Language.HTML] = "";
                s_exclusions[Language.XML] = "";
                s_initialised = true;
            }
        }

        /// <summary>
        /// Determine whether 'tokens'[firstToken] is a match for the supplied language
        /// according to the language's identifier rules, and case sensitivity.
        /// </summary>
        /// <param name="tokens">Tokens to match against.</param>
        /// <param name="firstToken">Index of the first token to match.</param>
        /// <param name="language">Language to compare using.</param>
        /// <returns>True if this is a match; false otherwise.</returns>
        public override bool Matches(SlidingArray<string> tokens, int firstToken, Language language)
        {
            String token1;
            // The languages listed here compare case-sensitively, so "Int" stays "Int". Every
            // other language, including VB, SQL and PHP, lowercases the token first, so "COUNT"
            // becomes "count".
            switch (language)
            {
                case Language.C:
                case Language.CPlusPlus:
                case Language.CSharp:
                case Language.JSharp:
                case Language.FSharp:
                case Language.Python:
                    token1 = tokens[firstToken];
                    break;
                default:
                    token1 = tokens[firstToken].ToLower();
                    break;
            }
            // "OR" is a special match string. Instead of testing equality, the token is wrapped in
            // commas and searched for in the language's list. A C# token "int" finds ",int," and
            // returns true, while "integer" needs ",integer," and so does not match inside
            // ",int,". For any other match string, the result is plain equality with the token,
            // which may have been lowercased.
            if (m_matchString == "OR")
                return s_exclusions[language].IndexOf("," + token1 + ",") >= 0;
            else
                return token1 == m_matchString;
        }

        /// <summary>
        /// Each list is one string of words separated by commas, beginning with a comma, so a word
        /// is found only when a comma sits on both sides of it. Repeated entries do no harm because
        /// only presence is tested.
        /// </summary>
        private static string k_ExcludeCKeywords = ",-," +
                                          ",_,a,abstract,add,and,array,as,ascending,asm,async,at,auto,bit,bits,bool,boolean,break,by,case,catch,char,class,continue,const,d,decimal,default,delegate,descending,distinct,do,double," +
                                          ",e,equal,equals,explicit,extern,false,field,finally,first,float,for,from,function,get,global,group,h,i,if,in,int,into,is,item,join,l,last,let,libstring,list,ll,lock,long,m,max,maxbit," +
                                          ",method,min,minbit,minint,minus,mod,module,new,not,null,number,object,of,off,on,operator,or,orderby,out,over,package,parts,plus,private,private_public,pascal,protected,public,public_private," +
                                          ",read,record,ref,remove,repeat,return,segment,select,segments,sequential,set,short,sizeof,stack,static,string,struct,sum,switch,system,this,then,throw,to,top,true,try,typeof,type,types,u,uint,ulong,unchecked,uns," +
                                          ",unsigned,using,val,var,virtual,void,volatile,where,while,with,word" +
                                          ",bool,byte,char,double,float,int,long,object,sbyte,short,string,uint,ulongvoid,"+
                                          ",auto,else,enum,extends,extern,goto,implements,import,instanceof,interface,native,package,register,private,protected,public,signature,unsigned," +
                                          ",text,title,this,var,void,while,with," +
                                          ",SValue,";

        /// <summary>
        /// Static field initialisers run in declaration order, so this alias receives the finished
        /// C list because it is declared after it. The same holds for the J# and VBScript aliases.
        /// </summary>
        private static string k_ExcludeCPPKeywords = k_ExcludeCKeywords;

        private static string k_ExcludeCSharpKeywords = ",-," +
                                          ",_,a,abstract,add,and,array,as,ascending,async,ArgumentNullException,at,bit,bits,bool,boolean,break,by,case,catch,char,class,continue,const,d,decimal,default,delegate,descending,distinct,do,double,Dictionary," +
                                          ",e,endfor,equal,equals,false,float,for,foreach,from,get,goto,global,group,i,if,in,int,into,is,item,join,j,k,l,last,let,list,m,max,min,mod,new,not,null,number,object,of,off,on,OrderBy,orderby,out,Over,Part," +
                                          ",private,ref,record,return,select,set,stack,string,sum,switch,then,throw,to,top,try,true,u,uint,unsigned,var,void,where" +
                                          ",bool,byte,char,double,float,int,long,object,sbyte,short,string,uint,ulong,ushort,void," +
                                          "Entry, Console, js, NA," +
                                          ");";

        private static string k_ExcludeJSharpKeywords = k_ExcludeCSharpKeywords;
        private static string k_ExcludeJScriptKeywords = ",-," +
                                          ",_,a,abstract,add,and,array,as,ascending,by,case,catch,char,class,continue,do,d,distinct,double,e,equal,equals," +
                                          ",extends,false,float,for,foreach,from,function,get,global,group,i,if,in,int,into,is,item,in,j,join,l,last,let,set,string," +
                                          ",max,min,mod,not,new,number,object,of,off,on,order,ordered,out,public,returns,return,then,to,while,true,try,throw,round," +
                                          ",uint,null,";

        private static string k_ExcludeFSharpKeywords = ",-," +
                                          ",strategy,discerning,lenient,refining,sameobject,samevalue,unattached,change,tidy,first,every,rec,fixed,hide,macro,return_wr,leave,instead," +
                                          ",C,cellstopcell,count,on,completed,begin,go,end,table,swap,recVar,result,neg,i," +
                                          ");";

        /// <summary>
        /// Kept in mixed case here; the constructor lowercases it before it goes into the
        /// dictionary.
        /// </summary>
        private static string k_ExcludeVBKeywords = ",NA,Addwithin,Math,i,i1,i2,i3,i4,x,x1,x2,x3,x4,y,y1,y3,y3,z,z1,z2,z3,rv,js,rN,";
        private static string k_ExcludeVBScriptKeywords = k_ExcludeVBKeywords;

        private static string k_ExcludeNaughty = ",clang,main,Shift,test,addrctr,add,P,number,break,case,printf,sizeof,tls_pc,welcome:";
        private static string k_ExcludePythonKeywords = ",includes,count,pass,";

        private static string k_ExcludePHPKeywords = ",in,long,of,item,number,off,on,if,include,require,";
        private static string k_ExcludeSQLKeywords = ",A,text,id,year,count,name,i,value,time,position,position_s,s1,s2,s3,";

        /// <summary>
        /// Together these form the shared table for all languages. s_exclusions stays empty until
        /// the first IdentifierMatcher is built, and a language with no key would make the lookup
        /// in Matches throw KeyNotFoundException.
        /// </summary>
        private static bool s_initialised = false;
        private static Dictionary<Language, string> s_exclusions = new Dictionary<Language, string>();
    }
}
