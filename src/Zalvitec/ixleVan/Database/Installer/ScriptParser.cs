/*
 * Splits T-SQL script text into separate batches at lines that consist only of GO. LoadScriptFile
 * or LoadScriptString passes each input line to AddLine, which drops blank lines, counts lines
 * read and GO lines, and appends the rest to Lines. Parse must then be called to turn Lines into
 * Scripts. Nothing here clears Lines or Scripts, so loading several inputs joins them, and the
 * parsed batches are added after any already present.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace Zalvitec.ixleVan.Database.Installer
{
    /// <summary>
    /// Class to parse database tsql scripts from text Files
    /// </summary>
    class ScriptParser
    {
        #region ScriptLine
        /// <summary>
        /// Holds one stored non-blank line and its position among the stored lines. The number
        /// counts only kept lines, so it differs from the source line number once blank lines have
        /// been skipped.
        /// </summary>
        internal class ScriptLine
        {
            private int _lineNo;
            private string _lineText = string.Empty;
               
            internal ScriptLine(int lineNo, string lineText)
            {
                _lineNo = lineNo;
                _lineText = lineText;

            }

            internal int LineNo
            {
                get { return _lineNo; }
            }

            internal string LineText
            {
                get { return _lineText; }
            }
        }
        #endregion

        #region Constants
        private const string _DELIMITER = "GO";
        #endregion

        #region Member
        private List<ScriptLine> _lines;
        private List<string> _scripts;
        private int _golines;
        private int _readlines;
        private bool _removeGO = true;
        #endregion

        #region Constructors
        internal ScriptParser()
        {
            _lines = new List<ScriptLine>();
            _scripts = new List<string>();
        }
        
        private void AddScript(string scriptText)
        {
            _scripts.Add(scriptText);
        }

        /// <summary>
        /// The trimmed text is used only for the tests. A GO line is stored trimmed so Parse can
        /// match it exactly, while other lines keep their original indentation. For the input "  go
        /// ", the trimmed "go" matches without regard to case, so the GO count rises and "go" is
        /// stored. An empty or whitespace-only line only raises the read count.
        /// </summary>
        private void AddLine(string lineText)
        {
            string buildLine = lineText.Trim();
            _readlines++;
            if (buildLine != string.Empty)
            {

                if (string.Compare(buildLine, _DELIMITER, true) == 0)
                {
                    _golines++;
                    _lines.Add(new ScriptLine(_lines.Count+1, buildLine));
                }
                else
                    _lines.Add(new ScriptLine(_lines.Count + 1, lineText));
            }
                
        }

        #endregion

        #region Methods
        /// <summary>
        /// Builds one batch per run of non-GO lines, appending each line followed by
        /// Environment.NewLine. For example, the stored lines "CREATE TABLE t (a int)", "go",
        /// "SELECT 1" give two scripts. Consecutive GO lines or a leading GO add nothing, because
        /// build is null at that point. With RemoveGO false, GO lines are copied into the text and
        /// all lines become one script. Nothing happens when no lines are loaded.
        /// </summary>
        public void Parse()
        {
            if (IsLoaded)
            { 
                StringBuilder build = null;
                foreach(ScriptLine line in _lines)
                {
                    if (_removeGO && string.Compare(line.LineText, _DELIMITER, true) == 0)
                    {
                        if (build != null)
                        {
                            if (build.Length > 0)
                                AddScript(build.ToString());
                            build = null;
                        }
                    }
                    else
                    {
                        if (build == null)
                        {
                            build = new StringBuilder();
                        }
                        build.Append(line.LineText);
                        build.Append(Environment.NewLine);
                    }
                }

                // Flushes the final batch, which has no GO after it.
                if (build != null && build.Length > 0)
                {
                    AddScript(build.ToString());
                    build = null;
                }
            }
        }
        
        /// <summary>
        /// Reads the file line by line into AddLine and closes the reader on both success and
        /// failure. Any I/O exception reaches the caller, and lines read before it stay in Lines.
        /// </summary>
        public void LoadScriptFile(string filePath)
        {
            StreamReader reader = null;
            try
            {
                reader = new StreamReader(filePath);
                while (true)
                {
                    string read = reader.ReadLine();
                    if (read == null)
                        break;
                    AddLine(read);

                }
            }
            catch
            {
                throw;
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
        }

        public void LoadScriptString(string scripts)
        {
            StringReader reader = null;
            try
            {
                reader = new StringReader(scripts);
                while (true)
                {
                    string read = reader.ReadLine();
                    if (read == null)
                        break;
                    AddLine(read);
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
        }

        #endregion

        #region Properties

        private bool IsLoaded
        {
            get { return (_lines.Count > 0); }
        }

        private bool IsParsed
        {
            get { return (_scripts.Count >= 0); }
        }

        public List<string> Scripts
        {
            get { return _scripts; }
        }

        public List<ScriptLine> Lines
        {
            get { return _lines; }
        }

        public int CountGoLines
        {
            get { return _golines; }
        }

        public int CountReadLines
        {
            get { return _readlines; }
        }

        public bool RemoveGO
        {
            get { return _removeGO; }
            set { _removeGO = value; }
        }
        #endregion
    }
}
