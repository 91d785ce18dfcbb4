using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using CADDYFRAMELib;
using CADDYUILib;

//
// helper class to parse command lines
// 

namespace XCADdy
{
    /// <summary>
    /// Parses a CADdy command line through FrameManager.ScanCmdLine. Results accumulate, so use one
    /// instance per Scan. A repeated option on one line throws ArgumentException from
    /// Dictionary.Add.
    /// </summary>
    public class CmdLineScanner
    {
        private string _errorString = "";

        private Dictionary<string, string> _optionsExpected = new Dictionary<string, string>(); // expected by scanner
        private static HashSet<string> _optionTypes = new HashSet<string>(new string[] { "int", "double", "string" });   // types that are supported by scanner

        private string _command = "";
        private Dictionary<string, string> _options = new Dictionary<string, string>();
        private List<string> _args = new List<string>();


        //
        // scanner initialization: options in optionString are just space seperated like "-opt1 -opt2 -opt3". To every option a type can
        // be associated (only strings, ints, and doubles are supported) by adding ':type', e.g. "-opt1:int -opt2:string -opt3:double".
        // 
        public CmdLineScanner(string optionsString)
        {
            // Options are split on spaces with empty entries dropped, so an empty string declares
            // no options.
            string[] options = optionsString.Split(new char[]  { ' ' },StringSplitOptions.RemoveEmptyEntries);
            foreach (var o in options)
            {
                string option; 
                string type;
                // check for ":type" suffix
                if (o.Contains(":"))
                {
                    // The first regex removes everything from the first colon and the second
                    // removes everything up to the last colon. For example, "-a:b:int" gives
                    // option "-a" and type "int".
                    option = Regex.Replace(o, ":.*", "");
                    type = Regex.Replace(o, ".*:", "");
                    // An unsupported type is recorded as an error, but the option is still
                    // registered and will expect a value.
                    if (!_optionTypes.Contains(type)) addError("illegal type " + type + " in option '" + option + "'");
                }
                else
                {
                    option = o;
                    type = null;
                }
                // A later declaration of the same option overwrites the earlier one.
                _optionsExpected[option] = type;
            }
        }

        //
        // scan a command line. Returns true if errors were found while scanning, false if not
        //
        public bool Scan(int data)
        {
            // Index 0 is the command itself, and options start at index 1.
            int cmdLineIndex = 1;
            _command = CmdLineScanString(data, cmdLineIndex - 1, null);
            

            // scan options: all scanned expression starting with '-' and matching one of the expected options
            while (true)
            {
                string s = CmdLineScanString(data, cmdLineIndex, "");
                // Options must come before arguments. The first token without a leading '-' ends
                // option scanning and becomes the first argument.
                if (s == null || s[0] != '-') break;
                // An unknown option still consumes its index, so in "-x 5" the "5" becomes an
                // argument.
                if (!_optionsExpected.ContainsKey(s)) addError("unknown option " + s + " ignored!"); 
                else
                {
                    // add option
                    if (_optionsExpected[s] == null) _options.Add(s, null);
                    else
                    {
                        // scan option value
                        string o = CmdLineScanString(data, cmdLineIndex + 1, "");
                        // A value that starts with '-' counts as missing, so "-n -3" reports an
                        // error and "-3" is then scanned as an option.
                        if (o == null || o[0] == '-') addError("option " + s + " ignored - missing value!");
                        else
                        {
                            _options.Add(s, o);
                            // This extra step skips the token just taken as the value.
                            cmdLineIndex++;
                        }
                    }
                }
                cmdLineIndex++;
            }
            


            // scan arguments / parameters: all remaining expressions
            while (true)
            {
                string s = CmdLineScanString(data, cmdLineIndex, "");
                if (s == null) break;
                _args.Add(s);
                cmdLineIndex++;
            }
            // Errors from the constructor count too, because they share the same error string.
            return _errorString != "";
        }

        // command string get function
        public string getCommand()
        {
            return _command;
        }

        // option string get function with default value
        public string getOption(string key, string defaultValue)
        {
            if (_options.ContainsKey(key)) return _options[key]; else return defaultValue;
        }

        // option int get function with default value
        public int getOptionInt(string key, int defaultValue)
        {
            if (_options.ContainsKey(key)) 
            {
                string o = _options[key];
                // Convert.ToInt32 uses the current culture and throws FormatException or
                // OverflowException on bad text. A flag option has a null value, so it yields
                // defaultValue.
                if (!string.IsNullOrEmpty(o)) return Convert.ToInt32(o);
            }
            return defaultValue;
        }

        // check for option flag
        public bool checkOption(string key)
        {
            return _options.ContainsKey(key);
        }

        // arguemnts count get function 
        public int getArgCount()
        {
            return _args.Count;
        }

        // argument string get function with default value
        public string getArg(int i, string defaultValue)
        {
            // A negative i throws ArgumentOutOfRangeException.
            if (i < _args.Count) return _args[i]; else return defaultValue;
        }

        // returns a string with error messages or "" if everything was o.k.
        public string getErrors()
        {
            return _errorString;
        }

        // add error message
        private void addError(string error)
        {
            if (_errorString != "") _errorString += "\n";
            _errorString += error;
        }

        // to string method (for debugging)
        public override string ToString()
        {
            string s = "";

            if (_errorString != "") s += "ERRORS:\n" + _errorString + "\n\n";

            s += "command:\n";
            s += "  " + _command;
            s += "\n";
            s += "options expexted:\n";
            foreach (KeyValuePair<string, string> opt in _optionsExpected)
            {
                s += "  " + opt.Key;
                if (opt.Value != null) s += " : <" + opt.Value + ">";
            }
            s += "\n";
            s += "options found:\n";
            foreach (KeyValuePair<string, string> opt in _options)
            {
                s += "  " + opt.Key;
                if (opt.Value != null) s += " : " + opt.Value;
            }
            s += "\n";
            s += "args:\n";
            foreach (var arg in _args) s += "  " + arg;
            
            return s;
        }

        //
        // helper for callig CADdy scanner, returning scan string or default value, or null if -1 (the CADdy error character)
        // was returned
        //
        private string CmdLineScanString(int data, int index, string defaultValue)
        {
            string ret = defaultValue;
            
            try
            {
                ret = CADdy.FrameManager.ScanCmdLine(data, index);
            }
            catch (Exception)
            {
                // Any exception ends scanning, and this null is what stops both loops in Scan.
                return null; // CADdy returns -1 if scanning was not possible
            }
            return ret;
        }
    }
}
