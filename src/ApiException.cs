/*
 * Exception types for API and model errors. ApiException passes message and inner exception on to
 * Exception. ApiInvalidException builds its message from the runtime type name of the failing
 * entity, as ModelBaseMercos.ToJson uses it.
 */
using System;

namespace ApiMercos
{
    public class ApiException : Exception
    {
        public ApiException() {}

        public ApiException(string message)
            : base(message) { }

        public ApiException(string message, Exception e)
            : base(message, e) { }
    }

    public class ApiInvalidException : ApiException
    {
        public ApiInvalidException(ModelBaseMercos entity)
            : base(entity.GetType().Name + " inválido.") { }

        public ApiInvalidException(ModelBaseMercos entity, Exception e)
            : base(entity.GetType().Name + " inválido.", e) { }
    }
}
