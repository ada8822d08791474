/*
 * Holds one report value together with its input and output types, a used flag and an image
 * string, and compares cells by all five of those fields.
 */
using System;
using System.Linq;

using Zalvitec.ixleVan.Facade.ReportInterfaces;

namespace Zalvitec.ixleVan.Reports.Implementations
{
    [Serializable]
    public class ReportCell : IReportCell
    {
        private object _data;
        private Type _inputType;
        private Type _outputType;
        private bool _isUsed;

        private string _image;
        

        

        public static ReportCell GetReportCell(object data)
        {
            ReportCell cell = new ReportCell();
            cell.Data = data;

            return cell;
        }

        /// <summary>
        /// Returns a fresh cell on every read, with no data and IsUsed false, so callers may change
        /// it freely.
        /// </summary>
        public static ReportCell Empty
        {
            get
            {
                return new ReportCell();
            }
        }

        /// <summary>
        /// Two null references are equal, and a single null is unequal. Otherwise Data is compared
        /// with object.Equals, so two separately boxed values of 1 match, and the other four fields
        /// must match as well.
        /// </summary>
        public static bool operator ==(ReportCell cell, ReportCell cmpCell)
        {

            if (ReferenceEquals(cell, cmpCell))
                return true;
            if (ReferenceEquals(cell, null) || ReferenceEquals(cmpCell, null))
                return false;

            return object.Equals(cell._data, cmpCell._data)
                && cell._inputType == cmpCell._inputType
                && cell._outputType == cmpCell._outputType
                && cell._isUsed == cmpCell._isUsed
                && cell._image == cmpCell._image;


        }

        public static bool operator !=(ReportCell cell, ReportCell cmpCell)
        {

            return !(cell == cmpCell);

        }

        public override bool Equals(object obj)
        {            
            return (obj is ReportCell) ? ((ReportCell)obj == this) : false;
        }


        /// <summary>
        /// XORs the hash codes of the same five fields that == compares, counting null as 0, so
        /// equal cells give equal hashes. The array is never empty, so Aggregate always has a first
        /// element to start from.
        /// </summary>
        public override int GetHashCode()
        {
            object[] testChain = new object[] { _data, _inputType, _outputType, _isUsed, _image };

            return testChain.Select(x => (x == null) ? 0 : x.GetHashCode()).Aggregate((runner, next) => runner ^ next);
            
        }



        public object Data
        {
            get
            {
                return _data;
            }
            // Null is ignored, and any non-null value also sets IsUsed to true. Setting IsUsed to
            // false must therefore come after assigning Data.
            set
            {
                if (value != null)
                {
                    _data = value;
                    _isUsed = true;
                }
            }
        }

        public Type InputType
        {
            get
            {
                return _inputType;
            }
            set
            {
                if (value != null)
                    _inputType = value;
            }
        }

        public Type OutputType
        {
            get
            {
                return _outputType;
            }
            set
            {
                if (value != null)
                    _outputType = value;
            }
        }

        public bool IsUsed
        {
            get 
            { 
                return _isUsed; 
            }
            set 
            { 
                _isUsed = value; 
            }
        }

        public string Image
        {
            get
            {
                return _image;
            }
            // Null is ignored, so an image, once set, cannot be cleared through this property.
            set
            {
                if (value != null)
                {
                    _image = value;
                }
            }
        }

    }
}
