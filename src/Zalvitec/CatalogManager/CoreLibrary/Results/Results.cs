/*
 * Result objects carrying an operation's integer return value and exception text, with subclasses
 * adding a row count, a path, a parent FRN, a catalog ID or a token. Success is computed on demand
 * from the return value and exception text rather than stored. The list types group results of one
 * kind and count successes or failures with LINQ. ActionResults, SavePathResults and
 * DeleteTokenResults also total the row counts of their elements. All are marked Serializable so
 * they can pass through runtime serialization.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zalvitec.CatalogManager.CoreLibrary.Results {
    public class BulkResults { 
        
    }

    [Serializable]
    public class Result {
        protected bool _success;
        protected int _returnValue;
        protected String _exceptionText;

        public Result(int returnValue, string exceptionText) {
            _returnValue = returnValue;
            _exceptionText = exceptionText;
        }

        /// <summary>
        /// If result is returned from PSF then it's Success is defined by the return value of the proc
        ///  and whether or not there was any exception text returned from the proc. 
        /// </summary>
        public virtual bool Success {
            get {
                // Both conditions must hold: (0, null) and (0, "") succeed, while (0, "timeout")
                // or (-1, null) fail. Subclasses may replace this rule because the property is
                // virtual.
                if ((_returnValue == 0) && (string.IsNullOrEmpty(_exceptionText)))
                    return true;

                return false;
            }
        }

        public int ReturnValue { 
            get {
                return _returnValue;                            
            }            
        }

        public string ExceptionText {
            get {
                return _exceptionText;
            }
        }
       
    }    
    
    [Serializable]    
    public class ActionResult : Result {
        protected int _numberOfRows;

        /// <summary>
        /// The row count is the only new state here; the return value and exception text are the
        /// same two values Result already stores.
        /// </summary>
        public ActionResult(int returnValue, int numberOfRows, string exceptionText)
            : base(returnValue, exceptionText) {
            _returnValue = returnValue;
            _numberOfRows = numberOfRows;
            _exceptionText = exceptionText;            
        }

        public int NumberOfRows {
            get {
                return _numberOfRows;
            }            
        }

    }

    [Serializable]
    public class ActionResults : List<ActionResult> {
        /// <summary>
        /// Evaluates Success on every element each time it is called. For elements whose Success is
        /// true, false, true, GetCount(true) is 2 and GetCount(false) is 1; an empty list gives 0
        /// either way.
        /// </summary>
        public int GetCount(bool success) {
            return this.Where(result => result.Success == success).Count();
        }

        public virtual int NumberOfRows {
            get {
                // Includes rows from failed results as well. Enumerable.Sum over int uses checked
                // arithmetic, so a total above int.MaxValue throws OverflowException; an empty
                // list sums to 0.
                return this.Select(result => result.NumberOfRows).Sum();
            }
        }
    }

    [Serializable]
    public class SavePathResults : List<SavePathResult> {
        /// <summary>
        /// Counts the same way as ActionResults; SavePathResult does not override Success, so it
        /// uses the rule from Result.
        /// </summary>
        public int GetCount(bool success) {
            return this.Where(result => result.Success == success).Count();
        }

        public virtual int NumberOfRows {
            get {
                // Checked sum as in ActionResults: an empty list gives 0, and a total past
                // int.MaxValue throws OverflowException.
                return this.Select(result => result.NumberOfRows).Sum();
            }
        }
    }

    [Serializable]
    public class SavePathResult : ActionResult {
        protected int _parentFRN;

        public SavePathResult(int parentFRN, int returnValue, int numberOfRows, string exceptionText)
            : base(returnValue, numberOfRows, exceptionText) {
            
            // Only the parent FRN is added; the return value, row count and exception text are
            // passed on to ActionResult.
            _parentFRN = parentFRN;
                
        }

        public int ParentFRN {
            get {
                return _parentFRN;
            }
        }
    }

    [Serializable]
    public class PathResult : Result {
        protected int _parentFRN;
        protected String _path;
        protected bool _filter;

        public PathResult(int parentFRN, string path, int returnValue, string exceptionText)
            : base( returnValue, exceptionText) {
            _parentFRN = parentFRN;
            _path = path;
            // Filter always starts false; only the public setter changes it, so any marking
            // happens after construction.
            _filter = false;            
        }
 
        public int ParentFRN { 
            get {
                return _parentFRN;
            }            
        }

        public string Path {
            get {
                return _path;
            }
        }

        public bool Filter {
            get {
                return _filter;
            }
            set {
                _filter = value;
            }
        }
    }

    [Serializable]
    public class PathResults : List<PathResult> {
        /// <summary>
        /// There is no NumberOfRows here because PathResult derives from Result, which has no row
        /// count.
        /// </summary>
        public int GetCount(bool success) {
            return this.Where(result => result.Success == success).Count();
        }
    }

    [Serializable]
    public class CreatePathResult : ActionResult {
        protected string _path;

        public CreatePathResult(string path, int returnValue, int numberOfRows, string exceptionText)
            :base(returnValue, numberOfRows, exceptionText) {
            _path = path;
        }

        public string Path { 
            get {
                return _path;
            }            
        }
    }

    [Serializable]
    public class CreateCatalogResult : ActionResult {
        protected int _catalogID;

        public CreateCatalogResult(int catalogID, int returnValue, int numberOfRows, string exceptionText)
            : base(returnValue, numberOfRows, exceptionText) {
            _catalogID = catalogID;
        }

        public int CatalogID {
            get {
                return _catalogID;
            }
        }
    }

    [Serializable]    
    public class DeleteTokenResult : ActionResult {
        protected string _token;

        public DeleteTokenResult(string token, int returnValue, int numberOfRows, string exceptionText)
            : base(returnValue, numberOfRows, exceptionText) {
            _token = token;
        }

        public string Token {
            get {
                return _token;
            }
        }
    }

    [Serializable]
    public class DeleteTokenResults : List<DeleteTokenResult> {
        public int GetCount(bool success) {
            // Same success and failure counting as the other result lists, applied to the Success
            // rule that DeleteTokenResult inherits.
            return this.Where(result => result.Success == success).Count();
        }

        public virtual int NumberOfRows {
            get {
                return this.Select(result => result.NumberOfRows).Sum();
            }
        }
    }


    [Serializable]
    public class ParentFrnResults : Result {
        protected List<int> _parentFRNs;

        public ParentFrnResults(List<int> parentFRNs, int returnValue, string exceptionText)
            : base(returnValue, exceptionText) {
            // Keeps the caller's list reference rather than a copy, so changes made through the
            // caller's list or through ParentFileReferenceNumbers are seen by both.
            _parentFRNs = parentFRNs;
        }


        public List<int> ParentFileReferenceNumbers {
            get {
                return _parentFRNs;
            }
            set {
                _parentFRNs = value;
            }
        }

    }
}
