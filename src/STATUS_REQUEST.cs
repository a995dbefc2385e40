/*
 * Names HTTP status codes, each member carrying a System.ComponentModel Description text; since
 * values equal the codes, an integer status such as 429 casts straight to its member.
 */
using System.ComponentModel;

namespace ApiMercos
{
    public enum STATUS_REQUEST
    {
        [Description("OK")]
        OK = 200,

        [Description("CREATED")]
        CREATE = 201,

        [Description("BAD REQUEST")]
        BAD_REQUEST = 400,

        [Description("PRECONDITIONFAILED")]
        PRECONDITION_FAILED = 412,

        [Description("429")]
        TOO_MANY_REQUEST = 429,

        [Description("NOT FOUND")]
        NOT_FOUND = 404,

        [Description("Unauthorized")]
        UNAUTHORIZED = 401,

        [Description("BADGATEWAY")]
        BADGATEWAY = 502,

        [Description("SERVICEUNAVAILABLE")]
        SERVICEUNAVAILABLE = 503,

        [Description("GATEWAYTIMEOUT")]
        GATEWAYTIMEOUT = 504
    };
}
