/*
 * Signals that a connection info object has no usable type; the parameterless constructor supplies
 * a fixed default message, the others forward a caller message, an inner exception or serialized
 * state.
 */
using System;
using System.Runtime.Serialization;

namespace Zalvitec.ixleVan.Exceptions.Facade
{
   [Serializable]
    public class InvalidConnectionInfoTypeException : Exception
    {
       private const string DEFAULT_MESSAGE = "WebServiceConnectionDTO Invalid - Unable to determine a valid type.";

       public InvalidConnectionInfoTypeException():base(DEFAULT_MESSAGE){}

       public InvalidConnectionInfoTypeException(string message) : base(message){}

       public InvalidConnectionInfoTypeException(string message, Exception inner) : base(message, inner){}

       protected InvalidConnectionInfoTypeException(SerializationInfo info, StreamingContext context):base(info, context){}
    }
}
