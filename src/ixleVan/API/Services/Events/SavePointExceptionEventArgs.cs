/*
 * Pairs a SavePoint with the Exception raised for it; the KnownType attribute lets the
 * delete-progress subclass be sent wherever this base type is declared.
 */
using System;
using System.Runtime.Serialization;

using ixleVan.API.Types.Storage;

namespace ixleVan.API.Services.Events
{
    [KnownType(typeof(SavePointDeleteExceptionEventArgs))]
    [DataContract]
    public class SavePointExceptionEventArgs:EventArgs
    {
        [DataMember]
        public SavePoint  SavePoint { get; set; }

        [DataMember]
        public Exception Exception { get; set; }
    }
}
