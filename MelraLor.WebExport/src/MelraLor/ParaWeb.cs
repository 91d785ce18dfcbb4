/*
 * Loads the web-export settings from INI files into one lazily created, shared ParaWeb instance.
 * Current builds it on first use through Read. Read resolves three file paths from TheCADdy's
 * directories, maps the product language code to a two-letter code, and turns each section of the
 * chosen WebExport.ini into an Application record. Invalidate drops the cached instance, so the
 * next Current call reads the files again and picks up any edits.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using static MelraLor.CADdy;
using Newtonsoft.Json.Linq;

namespace MelraLor
{
    class ParaWeb
    {
        /// <summary>
        /// These paths are static and stay null until InitFiles runs, so Read has to call it before
        /// either read step.
        /// </summary>
        private static string _dataFile = null;
        private static string _userFile = null;
        private static string _caddySysFile = null;
        private static ParaWeb _current = null;
        
        private string _Language;
        private List<Application> _Applications;

        internal string Language
        {
            get { return _Language; }
            set { _Language = value; }
        }

        internal List<Application> Applications
        {
            get { return _Applications; }
            set { _Applications = value; }
        }

        /// <summary>
        /// The files are read only when nothing is cached; otherwise the same object comes back, so
        /// later edits to the INI files show only after Invalidate.
        /// </summary>
        internal static ParaWeb Current()
        {
            if (_current == null) Read();
            return _current;
        }

        internal static void Invalidate()
        {
            _current = null;
        }

        private void InitFiles()
        {
            // The same file name is looked for in two directories, and ReadApplications prefers
            // the home-directory copy over the data-directory copy.
            _dataFile = TheCADdy.DataDirectory + @"\WebExport.ini";
            _userFile = TheCADdy.HomeDirectory + @"\WebExport.ini";
            _caddySysFile = TheCADdy.ExeDirectory + @"\CADdySystem.ini";
        }

        private void ReadLanguage()
        {
             // Lower-casing makes the match case-insensitive, so "GER" gives "de"; "eng" is passed
             // as the default, and any unlisted code such as "fra" reaches the default branch and
             // gives "en".
             string Lang = IniFile.GetIniFileString(_caddySysFile, "Product information", "Language", "eng").ToLower();

            switch (Lang)
            {
                case "ger":
                    this.Language = "de";
                    break;
                case "eng":
                    this.Language = "en";
                    break;
                case "ita":
                    this.Language = "it";
                    break;
                case "spa":
                    this.Language = "es";
                    break;
                default:
                    this.Language = "en";
                    break;
            }
        }

        private void ReadApplications()
        {
            string mainFile;
            // The list is created before the file checks, so when neither INI file exists
            // Applications is empty rather than null.
            this.Applications = new List<Application>();

            if (File.Exists(_userFile)) mainFile = _userFile;
            else if (File.Exists(_dataFile)) mainFile = _dataFile;
            else return;

            string[] examples;
            string example;
            List<string> examplelist;
            string script;
            string[] scripts;
            List<string> scriptlist;
            string height;
            int intheight = 0;

             // Each section of the chosen file becomes one Application, added in the order
             // GetCategories returns the sections.
             foreach (string Name in IniFile.GetCategories(mainFile))
             {
                  string Index = IniFile.GetIniFileString(mainFile, Name, "Index", "");

                  example = IniFile.GetIniFileString(mainFile, Name, "Beispiele", "");
                  examples = example.Split(';');
                  // Dropping empty entries removes the gaps left by doubled or trailing
                  // separators, so "a;;b;" gives ["a","b"].
                  examples = examples.Where(x => !string.IsNullOrEmpty(x)).ToArray();
                  examplelist = new List<string>(examples);

                  string UseCase = IniFile.GetIniFileString(mainFile, Name, "Anwendung", "");

                  script = IniFile.GetIniFileString(mainFile, Name, "Skripte", "");
                  scripts = script.Split(';');
                  scripts = scripts.Where(x => !string.IsNullOrEmpty(x)).ToArray();
                  scriptlist = new List<string>(scripts);

                  string Settings = IniFile.GetIniFileString(mainFile, Name, "Einstellungen", "");

                  height = IniFile.GetIniFileString(mainFile, Name, "Hoehe", "");
                  // TryParse writes 0 when the text is empty or not an integer, so a bad "Hoehe"
                  // value gives a height of 0 and never keeps the previous section's number.
                  int.TryParse(height, out intheight);


                  Application app = new Application(Name, Index, examplelist, UseCase, scriptlist, Settings, intheight);
                  
                  this.Applications.Add(app);
              }
        }

        internal static void Read()
        {
            // A fresh instance replaces the cached one before loading. The calls must keep this
            // order because both read methods use the paths that InitFiles sets.
            _current = new ParaWeb();

            _current.InitFiles();
            _current.ReadLanguage();
            _current.ReadApplications();
        }

        /// <summary>
        /// Holds the values of one INI section; the constructor stores the given lists as they are.
        /// </summary>
        public class Application
        {
            private string _Name;
            private string _Index;
            private List<string> _Examples;
            private string _Usecase;
            private List<string> _Scripts;
            private string _Settings;
            private int _Height;

            public string Name
            {
                get { return _Name; }
                set { _Name = value; }
            }

            public string Index
            {
                get { return _Index; }
                set { _Index = value; }
            }

            public List<string> Examples
            {
                get { return _Examples; }
                set { _Examples = value; }
            }

            public string Usecase
            {
                get { return _Usecase; }
                set { _Usecase = value; }
            }

            public List<string> Scripts
            {
                get { return _Scripts; }
                set { _Scripts = value; }
            }
            public string Settings
            {
                get { return _Settings; }
                set { _Settings = value; }
            }

            public int Height
            {
                get { return _Height; }
                set { _Height = value; }
            }

            public Application(string Name, string Index, List<string> Examples, string Usecase, List<string> Scripts, string Settings, int Height)
            {
                this.Name = Name;
                this.Index = Index;
                this.Examples = Examples;
                this.Usecase = Usecase;
                this.Scripts = Scripts;
                this.Settings = Settings;
                this.Height = Height;
            }
        }
    }
}
