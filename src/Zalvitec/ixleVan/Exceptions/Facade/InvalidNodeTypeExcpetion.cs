/*
 * Signals an invalid node type, with the four standard constructors that forward an optional
 * message, inner exception or serialized state to Exception unchanged.
 */
using System;
using System.Runtime.Serialization;

namespace Zalvitec.ixleVan.Exceptions.Facade
{
 
    [Serializable]
    public class InvalidNodeTypeExcpetion : System.Exception
    {
        public InvalidNodeTypeExcpetion(){ }

        public InvalidNodeTypeExcpetion(string message) : base(message){}

        public InvalidNodeTypeExcpetion(string message, Exception inner) : base(message, inner){}

        protected InvalidNodeTypeExcpetion(SerializationInfo info, StreamingContext context):base(info, context){}
    }
}
