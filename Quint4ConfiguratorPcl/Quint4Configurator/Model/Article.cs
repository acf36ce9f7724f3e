/*
 * Wraps an Info record and a slash-separated configuration string, and exposes both as typed
 * values. The constructor splits the string once into a Conf, whose accessors return trimmed raw
 * fields by fixed index. The typed properties in the second partial part then parse those fields
 * on every read. Booleans must be "Y" or "N", enums must parse by name, and numbers take the first
 * space-separated token. Any field that fails a bool or enum parse throws WrongDataException.
 * Configuration rebuilds a compact key from MaterialNum plus the unit-stripped fields.
 */
using System;

namespace Quint4Configurator.Model
{
    public partial class Article {
                                 
        Info inf;
        Conf cnf;

        /// <summary>
        /// Info is a class, so inf holds the caller's object and later changes to it show through
        /// the properties. The string is split here once, and a null string throws from Split.
        /// </summary>
        public Article(Info info, string conf) {

            inf = info;
            cnf = new Conf(conf); 
        }

        public string MaterialNum {
            get { return inf.MaterialNum; }
        }

        public string ArticleNum {
            get { return inf.ArticleNum; }
        }

        public int AC {
            get { return inf.AC; }
        }

        public int Voltage {
            get { return inf.Voltage; }
        }

        public int Current {
            get { return inf.Current; }
        }

        /// <summary>
        /// Voltage * Current is multiplied as int and only then widened to double, so Voltage 24
        /// and Current 5 give 120.0.
        /// </summary>
        public double Pnenn {
            get { return Voltage * Current; }
        }



        /// <summary>
        /// Returns true only for exactly 17 slash-separated pieces, that is 16 slashes: a leading
        /// piece plus the fields at indices 1 to 16 that Conf reads.
        /// </summary>
        public static bool IsConfiguration(string s) {
            bool result = false;
            int n = s.Split('/').Length;
            if (n == 17) result = true;
            return result;
        }

        /// <summary>
        /// Parses only the text before the first space, so "24 V" gives 24; failure is signalled by
        /// uint.MaxValue rather than an exception.
        /// </summary>
        static uint _uint(string s) {
            uint result;
            bool success = uint.TryParse(s.Split(' ')[0], out result);
            if (!success) result = uint.MaxValue;
            return result;
        }

        /// <summary>
        /// Same token rule as _uint, but failure gives NaN, so the double properties never throw on
        /// bad text. TryParse without a provider uses the current culture's decimal separator.
        /// </summary>
        static double _double(string s) {
            double result;
            bool success = double.TryParse(s.Split(' ')[0], out result);
            if (!success) result = double.NaN;
            return result;
        }


        /// <summary>
        /// Matching is exact and case-sensitive, so "y" or "" go to WrongValue, which throws; the
        /// false result is never returned for them.
        /// </summary>
        bool GetBool(string prop, string value) {

            bool result = false;
                   
            switch (value) {

                case "Y":
                    result = true;
                    break;

                case "N":
                    result = false;
                    break;
                    
                default:
                    WrongValue(prop, value);
                    break;    
            }                  

            return result;
        }

        /// <summary>
        /// WrongValue always throws, so e is never actually returned; the generic return type lets
        /// the enum getters call this inside a return statement.
        /// </summary>
        T WrongEnum<T>(string prop, string value, T e) {
           WrongValue(prop, value);
           return e;
        }                

        /// <summary>
        /// Formats the resource message with "prop = value", for example "SFB = X", and throws
        /// WrongDataException unconditionally.
        /// </summary>
        internal static void WrongValue(string prop, string value) {
            var s = prop + " = " + value;
            throw new WrongDataException(string.Format(
                Quint4Configurator.Properties.PCLRes.TXT_UnexpectedValueInOrderKey,
                s));
        }

        public class Info {
                                    
            public string MaterialNum; 
            public string ArticleNum; 
            public int AC; 
            public int Voltage; 
            public int Current; 
                       
        }

        public class Conf {
                                    
            string[] ss;
                       
            /// <summary>
            /// Every piece is trimmed, so " 24 V " is stored as "24 V". The accessors below read
            /// fixed indices 1 to 16, so reading a field beyond the pieces present throws
            /// IndexOutOfRangeException.
            /// </summary>
            public Conf(string conf) {
                ss = conf.Split('/');
                for (int i=0; i<ss.Length; i++) {
                    ss[i] = ss[i].Trim();
                }
            }

            /// <summary>
            /// Index 0, the leading piece, has no accessor here; Article.Configuration puts
            /// MaterialNum in its place.
            /// </summary>
            public string V_OUT {get {return ss[1];}}
            public string P_USE {get {return ss[2];}}
            public string SW_BLOCK {get {return ss[3];}}
            public string REM_CON {get {return ss[4];}}
            public string SOUT1 {get {return ss[5];}}
            public string TOUT1 {get {return ss[6];}}
            public string SOUT2 {get {return ss[7];}}
            public string TOUT2 {get {return ss[8];}}
            public string SOUT1314 {get {return ss[9];}}
            public string TOUT1314 {get {return ss[10];}}
            public string OUT_CHAR {get {return ss[11];}}
            public string SFB {get {return ss[12];}}
            public string D_BOOST {get {return ss[13];}}
            public string S_BOOST {get {return ss[14];}}
            public string FM_CURR {get {return ss[15];}}
            public string FM_TIME {get {return ss[16];}}

            /// <summary>
            /// Keeps only the first space-separated token of each field from index 1 onward, each
            /// prefixed with "/". For example, pieces "X", "24 V" and "Y" give "/24/Y".
            /// </summary>
            public string Configuration {
                get {
                    string s = "";
                    for (int i=1; i<ss.Length; i++) {
                        string a = ss[i].Split(' ')[0];
                        s = s + "/" + a ;
                    }
                    return s;
                }
            }
                    
        }

        public class WrongDataException : System.Exception {
            public WrongDataException(string message) : base(message) {}
        }  
           
    }


    public partial class Article{

        public Conf conf {get {return cnf;}}

        public double V_OUT {get {return _double(cnf.V_OUT);}}
        public bool P_USE {get {return GetBool("P_USE", cnf.P_USE);}}
        public bool SW_BLOCK {get {return GetBool("SW_BLOCK", cnf.SW_BLOCK);}}
        /// <summary>
        /// Enum.TryParse also accepts numeric text such as "2" and the name "None", so those return
        /// a value without an exception. Only other text, including a name in a different case,
        /// reaches WrongEnum and throws.
        /// </summary>
        public RemCon REM_CON {get {RemCon e; if (!Enum.TryParse<RemCon>(cnf.REM_CON, out e)) return WrongEnum<RemCon>("REM_CON", cnf.REM_CON, RemCon.None); return e;}}    
        public SOut1 SOUT1 {get {SOut1 e; if (!Enum.TryParse<SOut1>(cnf.SOUT1, out e)) return WrongEnum<SOut1>("SOUT1", cnf.SOUT1, SOut1.None); return e;}}
        public double TOUT1 {get {return _double(cnf.TOUT1);}}
        public SOut2 SOUT2 {get {SOut2 e; if (!Enum.TryParse<SOut2>(cnf.SOUT2, out e)) return WrongEnum<SOut2>("SOUT2", cnf.SOUT2, SOut2.None); return e;}}
        public double TOUT2 {get {return _double(cnf.TOUT2);}}
        public SOut1314 SOUT1314 {get {SOut1314 e; if (!Enum.TryParse<SOut1314>(cnf.SOUT1314, out e)) return WrongEnum<SOut1314>("SOUT1314", cnf.SOUT1314, SOut1314.None); return e;}}
        public double TOUT1314 {get {return _double(cnf.TOUT1314);}}
        public OutChar OUT_CHAR {get {OutChar e; if (!Enum.TryParse<OutChar>(cnf.OUT_CHAR, out e)) return WrongEnum<OutChar>("OUT_CHAR", cnf.OUT_CHAR, OutChar.None); return e;}}
        public bool S_BOOST {get {return GetBool("S_BOOST", cnf.S_BOOST);}}
        public bool D_BOOST {get {return GetBool("D_BOOST", cnf.D_BOOST);}}
        public bool SFB {get {return GetBool("SFB", cnf.SFB);}}
        public double FM_CURR {get {return _double(cnf.FM_CURR);}}
        public double FM_TIME {get {return _double(cnf.FM_TIME);}}


    }

    public partial class Article{

        /// <summary>
        /// MaterialNum replaces the original leading piece. With MaterialNum "M" and fields "24 V"
        /// and "Y" the result is "M/24/Y".
        /// </summary>
        public string Configuration {
            get {
                return MaterialNum + conf.Configuration;
            }
        }  

    }

    public partial class Article {

        public enum RemCon : int {
            None, D, C, O
        }

        public enum SOut1 : int {
            None, UH, UL, IH, IL, PH, PL, CH, CL, AC, OH, OL, TH, TL, LH, LL
        }

        /// <summary>
        /// Shares the first sixteen members and their numeric values with SOut1 and SOut1314, and
        /// adds IA, UA and PA at the end.
        /// </summary>
        public enum SOut2 : int {
            None, UH, UL, IH, IL, PH, PL, CH, CL, AC, OH, OL, TH, TL, LH, LL, IA, UA, PA
        }

        public enum SOut1314 : int {
            None, UH, UL, IH, IL, PH, PL, CH, CL, AC, OH, OL, TH, TL, LH, LL
        }

        /// <summary>
        /// Values are explicit and not in declaration order, so the numeric text "2" parses to F
        /// and "4" parses to S.
        /// </summary>
        public enum OutChar : int {
            None = 0, U = 1, S = 4, F = 2
        }

    }
}
