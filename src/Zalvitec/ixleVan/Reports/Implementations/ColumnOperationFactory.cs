using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlTypes;
using Zalvitec.ixleVan.Facade.ReportInterfaces;

namespace Zalvitec.ixleVan.Reports.Implementations
{
    /// <summary>Factory for generating basic IColumnOperations given there In and Out types.</summary>
    public static class ColumnOperationFactory
    {
        // key = GetHashCode({inputDataType}, {outputDataType}) (order sensitive), value = Operation
        public static Dictionary<int, ColumnOperation> OperationsByType = new Dictionary<int, ColumnOperation>();

        /// <summary>Get the operation key from the hashcodes (gotten from Type.GetHashCode()) of the Type's input and output</summary>
        public static int GetHashCode(Type inType, Type outType)
        {
            int hash = unchecked(inType.GetHashCode() * 397 + outType.GetHashCode());

            return hash;
        }

        /// <summary>Find a column operation in the Type keyed dictionary</summary>
        public static ColumnOperation GetColumnOperation(Type inType, Type outType, Formatter formatter)
        {
            ColumnOperation operation = null;

            if (inType != null && outType != null && formatter != null)
            {
                int hash = GetHashCode(inType, outType);
                                                
                if (hash != 0 && OperationsByType.Keys.Contains(hash))
                {
                    // just pick the operation
                    operation = OperationsByType[hash];
                }            
            }

            return operation;
        }

        public static ColumnOperation GetPassThroughOperation<T>()
        {
            // dataIn = 'SqlInt16 1', dataMid = '1', dataOut = 'SqlInt16 1'
            ColumnOperation op = new ColumnOperation(delegate(object dataIn)
                                    {
                                        ReportCell rc;
                                        rc = new ReportCell();
                                        rc.IsUsed = true;
                                        rc.Data = dataIn;
                                        rc.OutputType = typeof(T);

                                        return rc;
                                    });

            return op;
        }
    }    
}
